using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state of chefs, staff, food stock and buffs, read from the tables and the saved game. Sits on
/// the GameObject named "PlayGameController".
/// </summary>
public class csGameInfoController : MonoBehaviour
{
    public enum BuffType
    {
        BuffType_Speed ,
        BuffType_Guest ,
    }

    public static csGameInfoController GetGameInfoController ( )
    {
        GameObject _controller = GameObject.Find("PlayGameController");
        return _controller.GetComponent<csGameInfoController>();
    }

    //  레벨 
    /// <summary>
    /// A chef's or staff member's level; 0 until hired.
    /// </summary>
    public BigInteger GetCharLevel ( string _key )
    {
        return csCashItemInfoManager.GetInstance().GetItemCount( "CHAR_LEVEL_" + _key );
    }

    public void AddCharLevel ( string _key , BigInteger _add )
    {
        csCashItemInfoManager.GetInstance().AddItemCount( "CHAR_LEVEL_" + _key , _add );
    }

    //  음식 
    public BigInteger GetFoodCount ( string _chefKey )
    {
        return csCashItemInfoManager.GetInstance().GetItemCount( "FOOD_COUNT_" + _chefKey );
    }

    public void AddFoodCount ( string _chefKey , BigInteger _count )
    {
        csCashItemInfoManager.GetInstance().AddItemCount( "FOOD_COUNT_" + _chefKey , _count );
    }

    public void SubFoodCount ( string _chefKey , BigInteger _count )
    {
        csCashItemInfoManager.GetInstance().SubItemCount( "FOOD_COUNT_" + _chefKey , _count );
    }

    public BigInteger GetFoodTotalCount ( )
    {
        BigInteger _total = 0;
        for ( int i = 1 ; i <= csStringUtill.CURRENT_PLAYER_CHEF_MAX_COUNT ; i ++ )
            _total += this.GetFoodCount( "chef_" + i.ToString().PadLeft( 2 , '0' ) );
        return _total;
    }

    /// <summary>
    /// Starts at 1.
    /// </summary>
    public BigInteger GetChefSuperLevel ( string _chefKey )
    {
        BigInteger _level = csCashItemInfoManager.GetInstance().GetItemCount( "CHEF_SUPER_LEVEL_" + _chefKey );
        return ( _level == 0 ) ? 1 : _level;
    }

    /// <summary>
    /// "chef_03" at super level 1 gives "chef_03_01".
    /// </summary>
    public string GetFoodKeyFromChef ( string _chefKey )
    {
        return _chefKey + "_" + this.GetChefSuperLevel( _chefKey ).ToString().PadLeft( 2 , '0' );
    }

    public string GetFoodTotalPrice ( string _chefKey )
    {
        return csTableManager.GetInstance().GetDataFromTable( csTableManager.TableKey.TableKey_FoodInfo , this.GetFoodKeyFromChef( _chefKey ) , "price" );
    }

    /// <summary>
    /// The highest food price among the hired chefs.
    /// </summary>
    public BigInteger GetExpensiveFoodPrice ( )
    {
        BigInteger _max = 0;
        foreach ( string _chefKey in csChefController.GetChefController().GetEmpoloyeeChefList() )
        {
            BigInteger _price = new BigInteger( this.GetFoodTotalPrice( _chefKey ) , 10 );
            if ( _price > _max )
                _max = _price;
        }
        return _max;
    }

    /// <summary>
    /// Keeps the highest payment seen.
    /// </summary>
    public void CheckFoodPrice ( BigInteger _price )
    {
        if ( _price > csCashItemInfoManager.GetInstance().GetItemCount( "MAX_FOOD_PAYMENT" ) )
            csCashItemInfoManager.GetInstance().SetItemCount( "MAX_FOOD_PAYMENT" , _price );
    }

    //  셰프 능력치 : ChefInfo 에 보유한 코스튬의 능력치를 더한다 . 
    public string GetChefOriginalSpeed ( string _chefKey )
    {
        return csTableManager.GetInstance().GetDataFromTable( csTableManager.TableKey.TableKey_ChefInfo , _chefKey , "speed" );
    }

    public string GetChefADDSpeed ( string _chefKey )
    {
        return this.GetCostumeAbility( _chefKey , "speed" ).ToString();
    }

    public string GetChefOriginalProduct ( string _chefKey )
    {
        return csTableManager.GetInstance().GetDataFromTable( csTableManager.TableKey.TableKey_ChefInfo , _chefKey , "product" );
    }

    public string GetChefAddProduct ( string _chefKey )
    {
        return this.GetCostumeAbility( _chefKey , "product" ).ToString();
    }

    public string GetChefTotalCritacal ( string _chefKey )
    {
        float _cri = float.Parse( csTableManager.GetInstance().GetDataFromTable( csTableManager.TableKey.TableKey_ChefInfo , _chefKey , "cri" ) );
        return ( _cri + this.GetCostumeAbility( _chefKey , "cri" ) ).ToString();
    }

    public string GetChefTotalSuperCri ( string _chefKey )
    {
        float _super = float.Parse( csTableManager.GetInstance().GetDataFromTable( csTableManager.TableKey.TableKey_ChefInfo , _chefKey , "super_percent" ) );
        return ( _super + this.GetCostumeAbility( _chefKey , "super_percent" ) ).ToString();
    }

    /// <summary>
    /// The recipe of the chef's current food: mat1..mat4 and mat1_count..mat4_count.
    /// </summary>
    public Dictionary<string , string> GetChefMakeFoodMaterial ( string _chefKey )
    {
        return csTableManager.GetInstance().GetTableDictionary( csTableManager.TableKey.TableKey_FoodInfo , this.GetFoodKeyFromChef( _chefKey ) );
    }

    //  코스튬 
    public BigInteger GetCostumeItemCount ( string _charKey , string _type )
    {
        return csCashItemInfoManager.GetInstance().GetItemCount( "COSTUME_" + _charKey + "_" + _type );
    }

    /// <summary>
    /// Records a costume piece of chefs and staff alike.
    /// </summary>
    public void AddChefCostumeItem ( string _charKey , string _type )
    {
        csCashItemInfoManager.GetInstance().AddItemCount( "COSTUME_" + _charKey + "_" + _type , 1 );
    }

    /// <summary>
    /// The sum of the "ability" of the owned costume rows whose "stat" is _stat.
    /// </summary>
    private float GetCostumeAbility ( string _charKey , string _stat )
    {
        float _sum = 0f;
        for ( int i = 0 ; i < 4 ; i ++ )
        {
            Dictionary<string , string> _info = csTableManager.GetInstance().GetCostumeInfo( _charKey , i );
            if ( _info["stat"] == _stat && this.GetCostumeItemCount( _charKey , _info["type"] ) > 0 )
                _sum += float.Parse( _info["ability"] );
        }
        return _sum;
    }

    //  스태프 능력 : EmpoloyeeLevel 의 스태프 레벨 행 (LEV_00 은 고용 전) 
    public float GetFeverPercent ( )
    {
        return this.GetStaffAbility( "emp_04" );
    }

    public float GetDeleveryPercent ( )
    {
        return this.GetStaffAbility( "emp_05" );
    }

    public float GetLuckyBoxPercent ( )
    {
        return this.GetStaffAbility( "emp_06" );
    }

    private float GetStaffAbility ( string _empKey )
    {
        string _row = "LEV_" + this.GetCharLevel( _empKey ).ToString().PadLeft( 2 , '0' );
        return float.Parse( csTableManager.GetInstance().GetDataFromTable( csTableManager.TableKey.TableKey_EmpoloyeeLevel , _row , _empKey ) );
    }

    //  버프 
    /// <summary>
    /// A buff is on while its saved state is "Y".
    /// </summary>
    public bool IsBuffEnable ( BuffType _type )
    {
        return csPlayerSecure.GetInstance().GetString( "BUFF_STATE_" + _type.ToString() ) == "Y";
    }
}
