/*
 * Draws the top bar from shared state: cash from csCashItemInfoManager, level and experience from
 * csStringUtill, and the mission badge from csUpdateController. Start draws everything once, and
 * other code calls the Refresh methods when values change.
 */
using UnityEngine;

/// <summary>
/// The top bar: cash, level, experience bar, the delivery button and the new-mission badge.
/// </summary>
public class csUITopController : MonoBehaviour
{
    public enum RefreshState
    {
        RefreshState_All ,
    }

    public UILabel mGoldLabel;
    public UILabel mGemLabel;
    public UILabel mHonorLabel;
    public UILabel mLevelLabel;
    public UISprite mExpSprite;
    public GameObject mDeleveryButton;
    public GameObject mMissionIconNew;

    void Start ( )
    {
        this.RefreshCashState( RefreshState.RefreshState_All );
        this.RefreshPlayerInfo();
        this.RefreshPlayerExpInfo();
        // The badge is set only here; nothing else in this class changes it later.
        this.mMissionIconNew.SetActive( csUpdateController.GetUpdateController().GetMissionNewBadgeState() );
    }

    /// <summary>
    /// The cash labels in short form; the new-staff badge follows the gems.
    /// </summary>
    public void RefreshCashState ( RefreshState _state )
    {
        csCashItemInfoManager _cash = csCashItemInfoManager.GetInstance();
        // _state is not read, so every label is redrawn. With two decimals, 5000 gold shows as
        // "5A".
        this.mGoldLabel.text = csStringNumberConverter.ConvertStringToAlphabet( _cash.GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GOLD ) , 2 );
        this.mGemLabel.text = csStringNumberConverter.ConvertStringToAlphabet( _cash.GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GEM ) , 2 );
        this.mHonorLabel.text = csStringNumberConverter.ConvertStringToAlphabet( _cash.GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_HONOR ) , 2 );
        csUpdateController.GetUpdateController().CheckEnablePurchaseStaff();
    }

    public void RefreshPlayerInfo ( )
    {
        this.mLevelLabel.text = csStringUtill.GetPlayerLevel();
    }

    public void RefreshPlayerExpInfo ( )
    {
        // Parses the stored fill: the starting "0" gives an empty bar and "0.5" gives a half-full
        // one.
        this.mExpSprite.fillAmount = float.Parse( csStringUtill.GetPlayerExp() );
    }

    public void RefreshDeleveryButton ( bool _isShow )
    {
        this.mDeleveryButton.SetActive( _isShow );
    }

    public void ButtonActionDelevery ( )
    {
        csSoundDelegater.PlayEffect( "Snd_Button_Default_New" );
        csPlayGameController.GetPlayGameController().mPopupController.ShowPopupDelevery();
    }
}
