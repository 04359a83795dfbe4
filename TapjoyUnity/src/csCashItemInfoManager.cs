/*
 * Keeps gold, gems, honor and other item counts as base-10 strings in csPlayerSecure and reads
 * them back as BigInteger. Add and Sub read the stored count, apply the change and write the
 * result back. The cash variants first turn the enum into its saved key, and can ask the top bar
 * to redraw.
 */
using UnityEngine;

/// <summary>
/// Counts of cash and items (materials, chef keys, mission counters), saved through csPlayerSecure
/// under the item's own key. An unset count is 0.
/// </summary>
public class csCashItemInfoManager
{
    public enum CashStateType
    {
        CashStateType_GOLD ,
        CashStateType_GEM ,
        CashStateType_HONOR ,
    }

    private static csCashItemInfoManager _instance = null;

    public static csCashItemInfoManager GetInstance ( )
    {
        if ( _instance == null )
            _instance = new csCashItemInfoManager();
        return _instance;
    }

    public BigInteger GetItemCount ( string _key )
    {
        string _value = csPlayerSecure.GetInstance().GetString( _key );
        // csPlayerSecure returns an empty string for an unset key, so that case returns 0 rather
        // than being parsed.
        if ( _value == string.Empty )
            return 0;
        // Parsed as base 10, the same form that SetItemCount writes with ToString.
        return new BigInteger( _value , 10 );
    }

    public void SetItemCount ( string _key , BigInteger _count )
    {
        csPlayerSecure.GetInstance().SetString( _key , _count.ToString() );
    }

    public void AddItemCount ( string _key , BigInteger _count )
    {
        // Read, change, write: a stored "5" plus 3 is written back as "8".
        this.SetItemCount( _key , this.GetItemCount( _key ) + _count );
    }

    public void SubItemCount ( string _key , BigInteger _count )
    {
        // The result is written as is, so 5 minus 7 is saved as "-2".
        this.SetItemCount( _key , this.GetItemCount( _key ) - _count );
    }

    // "CashStateType_GOLD" is kept as "CASH_GOLD".
    private string GetCashKey ( CashStateType _type )
    {
        return _type.ToString().Replace( "CashStateType_" , "CASH_" );
    }

    public BigInteger GetItemCountCash ( CashStateType _type )
    {
        return this.GetItemCount( this.GetCashKey( _type ) );
    }

    /// <summary>
    /// _refresh asks the top bar to show the new amounts.
    /// </summary>
    public void AddItemCountCash ( CashStateType _type , BigInteger _count , bool _refresh = false )
    {
        this.AddItemCount( this.GetCashKey( _type ) , _count );
        if ( _refresh == true )
            csPlayGameController.GetPlayGameController().mTopUIController.RefreshCashState( csUITopController.RefreshState.RefreshState_All );
    }

    public void SubItemCountCash ( CashStateType _type , BigInteger _count , bool _refresh = false )
    {
        // Negating the amount sends a subtraction through the add path and its refresh: 10 gold
        // minus 3 adds -3, which leaves 7.
        this.AddItemCountCash( _type , new BigInteger( 0 ) - _count , _refresh );
    }
}
