using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play scene's hub, on the GameObject named "PlayGameController": the scene's parts, fever, the
/// super-mode banner, the delivery mini-game, and touches in the hall.
/// </summary>
public class csPlayGameController : MonoBehaviour
{
    public csSpriteController mSpriteController;
    public csUITopController mTopUIController;
    public csUIBottomController mBottomController;
    public csStandFoodController mStandFoodController;
    public csGuestController mGuestController;
    public csStaffController mStaffController;
    public csPopupController mPopupController;
    public csSolrofenTutorialController mTutorialController;
    public GameObject mEffectUIBase;
    /// <summary>
    /// 0 the hall's camera, 1 the UI's, 2 the mini-game's.
    /// </summary>
    public List<Camera> mCamearaContainer = new List<Camera> ();

    public bool mIsTutorialMode = true;

    public GameObject mFeverEffect;
    public GameObject mSuperModeBanner;
    public csChefCharacterUIBase mSuperModeChefUI;

    public GameObject mMiniGameObject;

    private bool mIsFeverMode = false;

    void Awake ( )
    {
        this.mIsTutorialMode = csPlayerSecure.GetInstance().GetString( "Tutorial_Mode_Done" ) != "Y";
    }

    public static csPlayGameController GetPlayGameController ( )
    {
        GameObject _controller = GameObject.Find("PlayGameController");
        return _controller.GetComponent<csPlayGameController>();
    }

    /// <summary>
    /// A touch in the hall is sent to the nearest guest or lucky box under it as "InGameTouch", else to a
    /// staff member under it as "TouchAction", unless a popup or the mini-game covers the hall.
    /// </summary>
    void Update ( )
    {
        if ( this.mPopupController.mCurrentShowedObject != null || this.mMiniGameObject != null )
            return;

        for ( int i = 0 ; i < Input.touchCount ; i ++ )
        {
            Touch _touch = Input.GetTouch(i);
            if ( _touch.phase != TouchPhase.Began )
                continue;

            RaycastHit[] _hits = Physics.RaycastAll( this.mCamearaContainer[0].ScreenPointToRay( _touch.position ) );
            System.Array.Sort( _hits , ( _a , _b ) => _a.distance.CompareTo( _b.distance ) );
            csEmpBase _staff = null;
            csEventListener _target = null;
            foreach ( RaycastHit _hit in _hits )
            {
                csEventListener _listener = _hit.collider.gameObject.GetComponent<csEventListener>();
                if ( _listener is csEmpBase )
                {
                    if ( _staff == null )
                        _staff = (csEmpBase)_listener;
                }
                else if ( _listener != null && _target == null )
                    _target = _listener;
            }

            if ( _target != null )
                _target.Listener( "InGameTouch" );
            else if ( _staff != null )
                _staff.Listener( "TouchAction" );
        }
    }

    public bool GetIsFeverMode ( )
    {
        return this.mIsFeverMode;
    }

    /// <summary>
    /// Fever on or off for the chefs, the guests, the staff and the guest count.
    /// </summary>
    public void SettingFeverMove ( bool _isFever )
    {
        this.mIsFeverMode = _isFever;
        this.mFeverEffect.SetActive( _isFever );
        csChefController.GetChefController().RefreshChefFeverState();
        this.mGuestController.SettingFeverMode( _isFever );
        this.mStaffController.SettingFeverMode( _isFever );
        this.mGuestController.RefreshMemberCount();
    }

    /// <summary>
    /// The super-mode banner with the chef's portrait, for two seconds.
    /// </summary>
    public void ShowSuperModeChef ( string _chefKey )
    {
        this.mSuperModeBanner.SetActive( true );
        this.mSuperModeChefUI.RefreshImages( _chefKey );
        CancelInvoke( "HideSuperModeChef" );
        Invoke( "HideSuperModeChef" , 2f );
    }

    public void HideSuperModeChef ( )
    {
        this.mSuperModeBanner.SetActive( false );
    }

    public void StartMiniGame ( Dictionary<string , string> _info )
    {
        this.mMiniGameObject = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString( "MiniGameDelivery" , "etc" );
        this.mMiniGameObject.GetComponent<csMinigameDelivery>().StartMiniGame( _info );
    }

    /// <summary>
    /// Credits the run's GOLD, GEM and HONOR; null credits nothing.
    /// </summary>
    public void GetRewardFromMiniGame ( Dictionary<string , string> _info )
    {
        this.mMiniGameObject = null;
        if ( _info == null )
            return;

        if ( _info.ContainsKey( "GOLD" ) )
            csCashItemInfoManager.GetInstance().AddItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GOLD , new BigInteger( _info["GOLD"] , 10 ) , true );
        if ( _info.ContainsKey( "GEM" ) )
            csCashItemInfoManager.GetInstance().AddItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GEM , new BigInteger( _info["GEM"] , 10 ) , true );
        if ( _info.ContainsKey( "HONOR" ) )
            csCashItemInfoManager.GetInstance().AddItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_HONOR , new BigInteger( _info["HONOR"] , 10 ) , true );
    }
}
