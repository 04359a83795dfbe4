/*
 * Runs the recurring state checks of the play scene. Start asks a time service for the current
 * day, which resets the daily mission counters when the day changes, and it schedules lucky box
 * spawn attempts. It also recomputes player level progress, rebuilds the list of locked staff and
 * sets the new-staff badge from it. AddMissionCount stores mission progress, and CheckMission
 * compares that progress with table thresholds to switch on the mission icon. The total type 2
 * counter also serves as player experience for CheckPlayerExp. mDisableStaffList must be rebuilt
 * before CheckEnablePurchaseStaff reads it, and mUpdateInfoContainer caches level thresholds
 * between calls to CheckPlayerExp.
 */
using System ;
using System.Collections ;
using System.Collections.Generic ;
using Defective.JSON ;
using UnityEngine ;
using UnityEngine.UI ;

/// <summary>
/// Other code reaches this component through GetUpdateController, and every lucky box it spawns is
/// handed a reference to it.
/// </summary>
public class csUpdateController : MonoBehaviour 
{
    /// <summary>
    /// Selects what RefreshGameState refreshes. UpdateType_Default does nothing.
    /// </summary>
    public enum UpdateType 
    {
        UpdateType_Default ,
        UpdateType_TopCash ,
        UpdateType_EmpoloyeeState ,
        UpdateType_FoodItemList ,
    }

    /// <summary>
    /// Each value maps through GetStringKeyMissionType to a counter key, and its numeric suffix 1
    /// to 4 is the index passed to CheckMission. Day counters are zeroed by RefreshStateDay when
    /// the server day changes, while Total counters are not touched there.
    /// </summary>
    public enum UpdateMissionType 
    {
        UpdateMissionType_Day_1 ,
        UpdateMissionType_Day_2 ,
        UpdateMissionType_Day_3 , 
        UpdateMissionType_Day_4 , 

        UpdateMissionType_Total_1 , 
        UpdateMissionType_Total_2 , 
        UpdateMissionType_Total_3 , 
        UpdateMissionType_Total_4 , 
    }

    /// <summary>
    /// In BuffStateBegin and BuffStateFinish only BuffStateChangeGuest leads to a call; the other
    /// values pass through without action.
    /// </summary>
    public enum BuffStateChange 
    {
        BuffStateChangeDefault ,
        BuffStateChangeSpeed ,
        BuffStateChangeTaste ,
        BuffStateChangeGuest ,
    }
    //
    // Member Variables
	
    public GameObject mLuckyBoxParent ;
    /// <summary>
    /// Boxes currently on screen. TryToCreateLuckyBox stops spawning at 3 entries, the tutorial box
    /// also counts toward that cap, and DeleteLuckyBox removes entries.
    /// </summary>
    public List<GameObject> mLuckyBoxContainer = new List<GameObject> ();
    /// <summary>
    /// Cache of the four level threshold strings. CheckPlayerExp reloads all four whenever the
    /// NEXT_PLAYER_LEV_EXP key is missing, so they are added and removed together.
    /// </summary>
    public Dictionary<string , string> mUpdateInfoContainer = new Dictionary<string ,string > ();
    /// <summary>
    /// Table rows of the staff from emp_02 to emp_09 whose level is 0, rebuilt from scratch by
    /// RefreshdisableStaffList.
    /// </summary>
    public List<Dictionary<string , string>> mDisableStaffList = new List<Dictionary<string ,string>>();
    //
    // Methods

    void Start ()
	{
        // Only starts the request; the day reset happens later, when the coroutine finishes, so
        // the checks below run against the old day's counters.
        this.CheckPlayerDate();
        // First attempt after 20 seconds, then one every 30 seconds for as long as this component
        // runs.
        InvokeRepeating ( "TryToCreateLuckyBox" , 20f , 30f );
        this.CheckPlayerExp();
        // The refresh must come before CheckEnablePurchaseStaff, which only reads
        // mDisableStaffList.
        this.RefreshdisableStaffList();
        this.CheckEnablePurchaseStaff();
        // A single delayed call, 300 seconds after Start.
        Invoke("CheckUserBuffNotUSE" ,300f );
    }

    public void CheckUserBuffNotUSE ( )
    {
    }

    /// <summary>
    /// Collects the table rows of staff not yet unlocked, judged by a character level of 0.
    /// </summary>
    public void RefreshdisableStaffList ( )
    {
        csGameInfoController _gameInfo = csGameInfoController.GetGameInfoController();
        Dictionary<string , Dictionary<string , string>> _tableInfo = csTableManager.GetInstance().GetTableInfo(csTableManager.TableKey.TableKey_EmpoloyeeInfo);
        // Cleared first so that repeated calls do not add duplicate rows.
        this.mDisableStaffList.Clear ();

        // Covers indices 2 to 9 only; PadLeft turns 2 into "emp_02", so emp_01 is never listed.
        for ( int i = 2 ; i <= 9 ; i ++ )
        {
            string _empString = "emp_" + i.ToString().PadLeft(2 , '0');
            BigInteger _char = _gameInfo.GetCharLevel(_empString);
            if ( _char == 0 )
            {
                // The indexer throws KeyNotFoundException if the employee table has no row for
                // this key.
                Dictionary<string , string> _info = _tableInfo[_empString];
                this.mDisableStaffList.Add(_info);
            }
        }
    }
    //
	void Update () 
	{
	
	}

    /// <summary>
    /// Looks the object up by name on every call; if no object named "PlayGameController" exists,
    /// Find returns null and the GetComponent call throws.
    /// </summary>
    public static csUpdateController GetUpdateController ( )
    {
        GameObject _controller = GameObject.Find("PlayGameController");
        return _controller.GetComponent<csUpdateController>();
    }

    public void RefreshGameState ( csUpdateController.UpdateType _type)
    {
        switch ( _type )
        {
            case UpdateType.UpdateType_Default : break;
            case UpdateType.UpdateType_TopCash :
            {
                // Refreshes every cash display on the top UI, not just one currency.
                csPlayGameController.GetPlayGameController().mTopUIController.RefreshCashState(csUITopController.RefreshState.RefreshState_All);
            }
                break ;

            case UpdateType.UpdateType_EmpoloyeeState :
            {
                UpdateEmpState();
            }
                break;

            case UpdateType.UpdateType_FoodItemList : 
            {
                this.UpdateFoodCountRefresh();
            }
                break ;
        }
    }

    public void UpdateEmpState ( )
    {

    }

    /// <summary>
    /// Hands the work to the stand food controller; TryToPurchaseFood reaches it through
    /// RefreshGameState after a sale.
    /// </summary>
    public void UpdateFoodCountRefresh ( )
    {
        csStandFoodController _foodController = csPlayGameController.GetPlayGameController().mStandFoodController;
        _foodController.RefreshFoodList();
    }

    //////// 날짜 체크 기능  
    public void CheckPlayerDate ( )
    {
        // The URL is built from the shared server base constant plus the time path.
        string _api = csStringUtill.CURRENT_SOLROFEN_SERVER + "/util/time";
        // Constructing the WWW object starts the request, and the coroutine then waits for it.
        StartCoroutine ( this.CheckPlayerDateServer ( new WWW ( _api ) ) );
    }

    /// <summary>
    /// Waits for the request across frames, then parses the JSON reply and passes its day string to
    /// RefreshStateDay.
    /// </summary>
    public IEnumerator CheckPlayerDateServer ( WWW _www )
    {
        while( _www.isDone == false )
        {
            yield return _www;
        }

        string resultString = _www.text ;
        
        JSONObject _jsonMain = new JSONObject ( resultString );

        // Quotes are stripped so the status matches whether the server sends it as a number or a
        // string. A missing status, or any status other than "1", leaves the day unchanged.
        JSONObject _statusObject = _jsonMain.GetField ( "status" );
        string _status = ( _statusObject == null ) ? string.Empty : _statusObject.ToString().Replace ( "\"" , string.Empty );
        if ( _status == "1" )
        {
            JSONObject _dataObject = _jsonMain.GetField ( "data" );
            // Expects a data object with a DATE field; quotes are stripped so the stored value and
            // the comparison use the bare text.
            string _currentDate = _dataObject.GetField ( "DATE" ).ToString().Replace("\"" , string.Empty);
            this.RefreshStateDay(_currentDate);
        }
    }
    //
    public void RefreshStateDay ( string _currentDay )
    {
        string _serverDayString = csPlayerSecure.GetInstance().GetString("CURRENT_DAY_STRING");
        if ( _serverDayString != _currentDay )
        {
            //  이 조건이 참이면 날짜 갱신을 담당한다 . 
            csPlayerSecure.GetInstance().SetString("CURRENT_DAY_STRING" , _currentDay );            
            // Only the four daily counters go back to zero; the total counters keep their
            // progress.
            csCashItemInfoManager.GetInstance().SetItemCount("CURRENT_MISSION_DAY_TYPE_1" , 0 );
            csCashItemInfoManager.GetInstance().SetItemCount("CURRENT_MISSION_DAY_TYPE_2" , 0 );
            csCashItemInfoManager.GetInstance().SetItemCount("CURRENT_MISSION_DAY_TYPE_3" , 0 );
            csCashItemInfoManager.GetInstance().SetItemCount("CURRENT_MISSION_DAY_TYPE_4" , 0 );
            // CheckMission treats "Y" in these flags as an already claimed reward, so clearing
            // them makes each daily mission count again.
            csPlayerSecure.GetInstance().SetString("CURRENT_MISSION_DAY_TYPE_1_REWARD" , string.Empty );
            csPlayerSecure.GetInstance().SetString("CURRENT_MISSION_DAY_TYPE_2_REWARD" , string.Empty );
            csPlayerSecure.GetInstance().SetString("CURRENT_MISSION_DAY_TYPE_3_REWARD" , string.Empty );
            csPlayerSecure.GetInstance().SetString("CURRENT_MISSION_DAY_TYPE_4_REWARD" , string.Empty );

            // These per-day markers are cleared together with the missions on every day change.
            csPlayerSecure.GetInstance ().SetString ("Offerwall_reported_TNK" , string.Empty );
            csPlayerSecure.GetInstance ().SetString ("Offerwall_reported_POPCON" , string.Empty );
            csPlayerSecure.GetInstance ().SetString ("Offerwall_reported_TAPJOY" , string.Empty );
            csPlayerSecure.GetInstance ().SetString ("Offerwall_reported_NAS" , string.Empty );
        }
    }

    ////  미션 카운트 업그레이드   
    private string GetStringKeyMissionType ( UpdateMissionType _type )
    {
        switch ( _type )
        {
            case UpdateMissionType.UpdateMissionType_Day_1 : return "CURRENT_MISSION_DAY_TYPE_1";
            case UpdateMissionType.UpdateMissionType_Day_2 : return "CURRENT_MISSION_DAY_TYPE_2";
            case UpdateMissionType.UpdateMissionType_Day_3 : return "CURRENT_MISSION_DAY_TYPE_3";
            case UpdateMissionType.UpdateMissionType_Day_4 : return "CURRENT_MISSION_DAY_TYPE_4";

            case UpdateMissionType.UpdateMissionType_Total_1 : return "CURRENT_MISSION_TOTAL_TYPE_1";
            case UpdateMissionType.UpdateMissionType_Total_2 : return "CURRENT_MISSION_TOTAL_TYPE_2";
            case UpdateMissionType.UpdateMissionType_Total_3 : return "CURRENT_MISSION_TOTAL_TYPE_3";
            case UpdateMissionType.UpdateMissionType_Total_4 : return "CURRENT_MISSION_TOTAL_TYPE_4";
        }

        return string.Empty;
    }

    /// <summary>
    /// Adds the count to the stored counter and then checks only that mission. Each branch checks
    /// only while the mission icon is hidden, so once the icon is shown no more checks run until
    /// something hides it.
    /// </summary>
    public void AddMissionCount ( UpdateMissionType _type , BigInteger _count )
    {
        string _key = this.GetStringKeyMissionType(_type);
        csCashItemInfoManager.GetInstance().AddItemCount( _key , _count );

        if ( _type == UpdateMissionType.UpdateMissionType_Day_1 )
        {
            if ( csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.activeSelf == false )
            {
                // The index passed matches the enum suffix, and true selects the daily table.
                bool _complete = this.CheckMission ( _key , 1 , true );
                if ( _complete == true )
                    csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.SetActive(true);
            }
        }
        else if ( _type == UpdateMissionType.UpdateMissionType_Day_2 )
        {
            if ( csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.activeSelf == false )
            {
                bool _complete = this.CheckMission ( _key , 2 , true );
                if ( _complete == true )
                    csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.SetActive(true);
            }
        }
        else if ( _type == UpdateMissionType.UpdateMissionType_Day_3 )
        {
            if ( csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.activeSelf == false )
            {
                bool _complete = this.CheckMission ( _key , 3 , true );
                if ( _complete == true )
                    csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.SetActive(true);
            }
        }
        else if ( _type == UpdateMissionType.UpdateMissionType_Day_4 )
        {
            if ( csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.activeSelf == false )
            {
                bool _complete = this.CheckMission ( _key , 4 , true );
                if ( _complete == true )
                    csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.SetActive(true);
            }
        }

        else if ( _type == UpdateMissionType.UpdateMissionType_Total_1 )
        {
            if ( csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.activeSelf == false )
            {
                // False selects the level-based total table, with this index picking the value
                // column.
                bool _complete = this.CheckMission ( _key , 1 , false );
                if ( _complete == true )
                    csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.SetActive(true);
            }
        }
        else if ( _type == UpdateMissionType.UpdateMissionType_Total_2 )
        {
            if ( csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.activeSelf == false )
            {
                bool _complete = this.CheckMission ( _key , 2 , false );
                if ( _complete == true )
                    csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.SetActive(true);
            }
            // Runs whether or not the icon was already shown, because CheckPlayerExp reads this
            // same counter as player experience.
            this.CheckPlayerExp();
        }
        else if ( _type == UpdateMissionType.UpdateMissionType_Total_3 )
        {
            if ( csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.activeSelf == false )
            {
                bool _complete = this.CheckMission ( _key , 3 , false );
                if ( _complete == true )
                    csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.SetActive(true);
            }
        }
        else if ( _type == UpdateMissionType.UpdateMissionType_Total_4 )
        {
            if ( csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.activeSelf == false )
            {
                bool _complete = this.CheckMission ( _key , 4 , false );
                if ( _complete == true )
                    csPlayGameController.GetPlayGameController().mTopUIController.mMissionIconNew.SetActive(true);
            }
        }
    }

    ////  버프 상태 반영 업데이트 
    public void BuffStateBegin ( BuffStateChange _state )
    {
        if ( _state == BuffStateChange.BuffStateChangeDefault )
        {

        }
        else if ( _state == BuffStateChange.BuffStateChangeSpeed )
        { 

        }
        else if ( _state == BuffStateChange.BuffStateChangeTaste )
        {

        }
        else if ( _state == BuffStateChange.BuffStateChangeGuest )
        {
            // Starting a guest buff makes the guest controller recount its members.
            csGuestController _guestController = csPlayGameController.GetPlayGameController().mGuestController ;
            _guestController.RefreshMemberCount();
        }
    }

    public void BuffStateFinish ( BuffStateChange _state )
    {
        if ( _state == BuffStateChange.BuffStateChangeDefault )
        {

        }
        else if ( _state == BuffStateChange.BuffStateChangeSpeed )
        {
            
        }
        else if ( _state == BuffStateChange.BuffStateChangeTaste )
        {
            
        }
        else if ( _state == BuffStateChange.BuffStateChangeGuest )
        {
            // The end of a guest buff triggers the same recount, so the count returns to its
            // unbuffed state.
            csGuestController _guestController = csPlayGameController.GetPlayGameController().mGuestController ;
            _guestController.RefreshMemberCount();
        }
    }

    //  럭키 박스 업데이트 
    public void TryToCreateLuckyBox ( )
    {
        // No random boxes appear in tutorial mode; the tutorial places its own box through
        // CreateLuckyBoxTutorial.
        if ( csPlayGameController.GetPlayGameController().mIsTutorialMode == true )
            return;

        if ( this.mLuckyBoxContainer.Count >= 3 )
            return;

        float _pt = csGameInfoController.GetGameInfoController().GetLuckyBoxPercent();
        float _value = UnityEngine.Random.Range( 0f , 100f );
        // The float Random.Range includes both ends, so a percent of 25 spawns for a roll of 24.3
        // but not for 80. A percent of 100 or more always spawns, and 0 spawns only on a roll of
        // exactly 0.
        if ( _value <= _pt )
        {
            // CreateLuckyBox does not add the box to the list itself, so the caller adds it here
            // to keep the cap count right.
            GameObject _boxObject = this.CreateLuckyBox();
            this.mLuckyBoxContainer.Add( _boxObject );
            _boxObject.SetActive( true );
        }
    }

    /// <summary>
    /// Places one box at a fixed spot and adds it to the list itself, skipping the tutorial and cap
    /// checks that TryToCreateLuckyBox applies.
    /// </summary>
    public void CreateLuckyBoxTutorial ( )
    {
        csSoundDelegater.PlayEffect("Snd_BoxShowed");
        GameObject _newObject = csPoolingController.GetPoolingController().GetPoolingObject(csPoolingController.PoolingTag.PoolingTag_Lucky_Box_Object);
        
        // The parent is set before the position so that the local coordinates below are relative
        // to mLuckyBoxParent.
        _newObject.transform.parent = this.mLuckyBoxParent.transform;
        _newObject.transform.localPosition = new Vector3 ( 200 , 30 , 0f );
        _newObject.transform.localScale = new Vector3 ( 100f , 100f , 0f );
        // The box receives this controller instance as its reference back.
        _newObject.GetComponent<csLuckyBoxBase>().mUpdateController = this ;
        
        this.mLuckyBoxContainer.Add( _newObject );
        _newObject.SetActive( true );
    }

    /// <summary>
    /// Takes a box from the pool and places it at random, but does not add it to
    /// mLuckyBoxContainer; the caller must do that.
    /// </summary>
    public GameObject CreateLuckyBox ( )
    {
        csSoundDelegater.PlayEffect("Snd_BoxShowed");
        GameObject _newObject = csPoolingController.GetPoolingController().GetPoolingObject(csPoolingController.PoolingTag.PoolingTag_Lucky_Box_Object);

        _newObject.transform.parent = this.mLuckyBoxParent.transform;
        // X lies between -320 and 320, and Y between -160 and 80, in the parent's local space.
        float _x = UnityEngine.Random.Range ( -320f , 320.0f );
        float _y = UnityEngine.Random.Range ( -160f , 80.0f );
        // Z is set equal to Y, so boxes placed lower also get a smaller Z.
        _newObject.transform.localPosition = new Vector3 ( _x , _y , _y);
        _newObject.transform.localScale = new Vector3 ( 100f , 100f , 0f );
        _newObject.GetComponent<csLuckyBoxBase>().mUpdateController = this ;

        return _newObject;
    }

    /// <summary>
    /// List.Remove simply returns false for a box that is not listed, and the box is handed back to
    /// the pool either way.
    /// </summary>
    public void DeleteLuckyBox ( GameObject _boxObject )
    {
        this.mLuckyBoxContainer.Remove ( _boxObject );
        csPoolingController.GetPoolingController().ObjectRestState(_boxObject);
    }

    //  레벨 업뎃하기 
    public void CheckPlayerExp ( )
    {
        // The level is kept as a decimal string and parsed in base 10.
        BigInteger _playerLevel = new BigInteger ( csStringUtill.GetPlayerLevel() , 10 );
        if ( _playerLevel < 1000 )
        {
            //  맥스 레벨이 아니면 플레이어 레벨을 올린다.   
            Dictionary<string , Dictionary<string , string>> _tableInfo = csTableManager.GetInstance().GetTableInfo(csTableManager.TableKey.TableKey_PlayerLevelInfo);
            
            if ( this.mUpdateInfoContainer.ContainsKey("NEXT_PLAYER_LEV_EXP") == false )
            {
                // Requires table rows keyed by the decimal level and the next level: at level 5 it
                // reads rows "5" and "6". A missing row throws KeyNotFoundException.
                Dictionary<string , string> _useInfo = _tableInfo[_playerLevel.ToString()];
                this.mUpdateInfoContainer["CURRENT_PLAYER_LEV_EXP"] = _useInfo["exp"];
                this.mUpdateInfoContainer["CURRENT_PLAYER_LEV_REWARD"] = _useInfo["reward"];

                Dictionary<string , string> _nextUseInfo = _tableInfo[( _playerLevel + 1 ).ToString()];
                this.mUpdateInfoContainer["NEXT_PLAYER_LEV_EXP"] = _nextUseInfo["exp"];
                this.mUpdateInfoContainer["NEXT_PLAYER_LEV_REWARD"] = _nextUseInfo["reward"];
            }

            string _nextExp = mUpdateInfoContainer["NEXT_PLAYER_LEV_EXP"];
            BigInteger _comparePlayerLevel = new BigInteger (_nextExp,10);
            BigInteger _playerCurrentExp = csCashItemInfoManager.GetInstance().GetItemCount("CURRENT_MISSION_TOTAL_TYPE_2");
            
            // With a current threshold of 100, a next threshold of 250 and a counter of 175, need
            // is 150 and my is 75, so the bar value comes from 75 divided by 150 with the
            // precision argument 2. At 250 or more, my reaches need and the bar is set to "1".
            BigInteger _need = new BigInteger (mUpdateInfoContainer["NEXT_PLAYER_LEV_EXP"],10) -  new BigInteger (mUpdateInfoContainer["CURRENT_PLAYER_LEV_EXP"],10);
            BigInteger _my = _playerCurrentExp - new BigInteger (mUpdateInfoContainer["CURRENT_PLAYER_LEV_EXP"],10);
            
            if ( _my >= _need )
            {
                csStringUtill.UpdatePlayerExp("1");
            }
            else
            {
                csStringUtill.UpdatePlayerExp (csStringNumberConverter.GetDevideBigInteger(_my, _need, 2).ToString());
            }
        
            // Only one level is added per call, even if the counter passes several thresholds;
            // later calls move up the remaining levels one at a time.
            if ( _playerCurrentExp >= _comparePlayerLevel )
            {   
                csStringUtill.AddPlayerLevel("1");
                
                BigInteger _level = new BigInteger (csStringUtill.GetPlayerLevel() , 10 );
                BigInteger _next = _level + 1 ;

                // Every level up grants a fixed amount of 10.
                this.GetPlayerLevelUpReward("10");
                // Clearing the cache makes the next call reload the thresholds for the new level.
                // The cache is kept once the new level reaches 1000.
                if ( _next <= 1000 )
                {
                    this.mUpdateInfoContainer.Remove("NEXT_PLAYER_LEV_EXP");
                    this.mUpdateInfoContainer.Remove("NEXT_PLAYER_LEV_REWARD");
                    this.mUpdateInfoContainer.Remove("CURRENT_PLAYER_LEV_EXP");
                    this.mUpdateInfoContainer.Remove("CURRENT_PLAYER_LEV_REWARD");
                }

                // Refreshes the player info display so it shows the new level.
                csPlayGameController.GetPlayGameController().mTopUIController.RefreshPlayerInfo ( );
            }
        }
        else
        {
            // At level 1000 or higher the bar is held full and no level is added.
            csStringUtill.UpdatePlayerExp("1");
        } 
        
        // Runs on every path, so the experience display always reflects this call.
        csPlayGameController.GetPlayGameController().mTopUIController.RefreshPlayerExpInfo ( );
    }


    /// <summary>
    /// Fills the [VALUE] placeholder of the localized template, adds the parsed amount as honor and
    /// shows the text as a toast for 0.1f*20, which is 2.
    /// </summary>
    private void GetPlayerLevelUpReward ( string _reward )
    {
        string _useReward = LO.String("LO_13");
        _useReward = _useReward.Replace("[VALUE]" , _reward );
        csCashItemInfoManager.GetInstance().AddItemCountCash(csCashItemInfoManager.CashStateType.CashStateType_HONOR , new BigInteger ( _reward , 10 ) , true );
        csPlayGameController.GetPlayGameController().mPopupController.ShowToastMessage( _useReward , 0.1f*20);
    }

    /// <summary>
    /// For daily missions, returns false once the reward flag is "Y"; otherwise it compares the
    /// counter with the "value" column of row "achieve" plus the index. For total missions, the
    /// stored stage picks the row and the index picks the column: index 3 at stage 4 compares
    /// CURRENT_MISSION_TOTAL_TYPE_3 with column "value3" of row "achieve4".
    /// </summary>
    public bool CheckMission ( string _missionKey , int _index , bool _typeDay )
    {
        if ( _typeDay == true )
        {
            Dictionary<string , Dictionary<string , string>> _tableInfo = csTableManager.GetInstance().GetTableInfo(csTableManager.TableKey.TableKey_AchieveDay);
            Dictionary<string , string> _memberInfo = _tableInfo["achieve" + _index.ToString()];

            string _state = csPlayerSecure.GetInstance().GetString("CURRENT_MISSION_DAY_TYPE_" + _index.ToString() + "_REWARD" );
            if ( _state == "Y" )
            {
                return false;
            }

            string _useInfo = _memberInfo["value"];
            // Table values are parsed in base 10, and reaching the threshold exactly counts as
            // complete.
            BigInteger _needCount = new BigInteger ( _useInfo , 10 );
            BigInteger _myCount = csCashItemInfoManager.GetInstance().GetItemCount ( "CURRENT_MISSION_DAY_TYPE_" + _index.ToString() );
            if ( _needCount <= _myCount )
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            //  토탈은 레벨이있다 .
            BigInteger _index2 = this.GetTotalMissionLevel ( _index);
            // Stages above 30 have no table row here, so the mission reports incomplete.
            if ( _index2 > 30 )
                return false;

            Dictionary<string , Dictionary<string , string>> _tableInfo = csTableManager.GetInstance().GetTableInfo(csTableManager.TableKey.TableKey_AchieveTotal);
            Dictionary<string , string> _memberInfo = _tableInfo["achieve" + _index2.ToString()];

            string _useInfo = _memberInfo["value" + _index.ToString() ];
            BigInteger _needCount = new BigInteger ( _useInfo , 10 );
            BigInteger _myCount = csCashItemInfoManager.GetInstance().GetItemCount ( "CURRENT_MISSION_TOTAL_TYPE_" + _index.ToString() );
            if ( _needCount <= _myCount )
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Reads the stored stage of a total mission, treating a count of 0 as stage 1 so that a player
    /// with no record starts at the first row.
    /// </summary>
    public BigInteger GetTotalMissionLevel ( int _index )
    {
        BigInteger _mLev = 0; 
        string _missionKey = "MissionTotalTypeTotalLevel_" + _index.ToString();
        _mLev = csCashItemInfoManager.GetInstance().GetItemCount( _missionKey );
        if ( _mLev == 0 )
            _mLev = 1 ;

        return _mLev ;
    }

    /// <summary>
    /// Checks the daily missions 1 to 4, then the totals 1 to 4, and returns true at the first one
    /// that is complete.
    /// </summary>
    public bool GetMissionNewBadgeState ( )
    {
        if ( this.CheckMission("CURRENT_MISSION_DAY_TYPE_1" , 1, true ) )
        {
            return true;
        }

        if ( this.CheckMission("CURRENT_MISSION_DAY_TYPE_2" , 2, true ) )
        {
            return true;
        }

        if ( this.CheckMission("CURRENT_MISSION_DAY_TYPE_3" , 3, true ) )
        {
            return true;
        }

        if ( this.CheckMission("CURRENT_MISSION_DAY_TYPE_4" , 4, true ) )
        {
            return true;
        }

        if ( this.CheckMission("CURRENT_MISSION_TOTAL_TYPE_1" , 1, false ) )
        {
            return true;
        }
        
        if ( this.CheckMission("CURRENT_MISSION_TOTAL_TYPE_2" , 2, false ) )
        {
            return true;
        }
         
        if ( this.CheckMission("CURRENT_MISSION_TOTAL_TYPE_3" , 3, false ) )
        {
            return true;
        }
        
        if ( this.CheckMission("CURRENT_MISSION_TOTAL_TYPE_4" , 4, false ) )
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Turns the new-staff badge on if the gem balance covers the purchase price of any locked
    /// staff member, and off otherwise, including when the list is empty.
    /// </summary>
    public void CheckEnablePurchaseStaff ( )
    {
        //  지금 구매가 가능한 STAFF 　있는지 체크한다 . 
        //  가능안하면 돌아간다 . 

        //  잠겨진 스태프 리스트 판단 
        
        BigInteger _cash = csCashItemInfoManager.GetInstance().GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GEM );
        
        for ( int i = 0 ; i < this.mDisableStaffList.Count ; i ++ )
        {
            Dictionary<string , string> _staff = this.mDisableStaffList[i];
            string _needString = _staff["purchase_price"];
            BigInteger _need = new BigInteger ( _needString , 10 );
            if ( _cash >= _need )
            {
                //  구매 항목이 맞을떄 . 
                csPlayGameController.GetPlayGameController().mBottomController.mBadgeNewStaff.SetActive ( true );
                // The first affordable staff member is enough to decide, so the loop stops there.
                return;
            }
        }
        csPlayGameController.GetPlayGameController().mBottomController.mBadgeNewStaff.SetActive ( false ); 
    }

    public void CheckItemSell ( int _offset )
    {
    }

    /// <summary>
    /// Sells the requested number of items from each chef in turn, starting at chef_01, taking the
    /// smaller of the remaining request and that chef's stock. A request of 5 with chef_01 holding
    /// 3 at price 10 and chef_02 holding 4 at price 20 earns 30 plus 40, which is 70. If stock runs
    /// out first, only the items in stock are sold.
    /// </summary>
    public void TryToPurchaseFood ( int _itemCount )
    {
        BigInteger _sellItemCount = _itemCount;
        BigInteger _sellPrice = 0 ;
        
        for ( int _memberCount = 1 ; _memberCount <= csStringUtill.CURRENT_PLAYER_CHEF_MAX_COUNT ; _memberCount ++ )
        {
            string _chefKey = "chef_" + _memberCount.ToString().PadLeft(2 , '0' );
            
            BigInteger _foodCount = csGameInfoController.GetGameInfoController().GetFoodCount( _chefKey );
            string _strPrice = csGameInfoController.GetGameInfoController().GetFoodTotalPrice(_chefKey);
            
            // Strictly less: when the stock equals the remaining request, the else branch empties
            // that chef and the loop moves to the next chef with nothing left to sell.
            if ( _sellItemCount < _foodCount )
            {
                BigInteger _used = new BigInteger ( _strPrice , 10 ) * _sellItemCount ; 
                _sellPrice += _used ;
                
                csGameInfoController.GetGameInfoController().SubFoodCount ( _chefKey , _sellItemCount ); 
                _sellItemCount  = 0 ;
                break;  
            }
            else 
            {
                BigInteger _used = new BigInteger ( _strPrice , 10 ) * _foodCount ; 
                _sellPrice += _used ;
                
                _sellItemCount -= _foodCount ;
                csGameInfoController.GetGameInfoController().SubFoodCount ( _chefKey , _foodCount ); 
            }
        }
        
        // Gold is added, and the food list refreshed, only when the sale earned something.
        if ( _sellPrice > 0 )
        {
            csCashItemInfoManager.GetInstance().AddItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GOLD , _sellPrice , true );
            RefreshGameState( UpdateType.UpdateType_FoodItemList );
        }
    }
}
