/*
 * A pooled reward bubble that follows a staff member until it is collected. SettingData places it
 * under the effect UI, picks the icon by TYPE and shows the amount. It also schedules
 * ButtonActionData to run on its own after 20 seconds. ButtonActionData, whether tapped or timed,
 * shows the reward popup on the staff member, clears that member's reference to this bubble and
 * calls RestItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class csPopStaffGetReward : csPoolingObjectBase {
    public csEmpBase					mEmpBase;
	public Transform					mFollowPivot;
	public Dictionary<string, string>	mInfoContainer;
	
	public UISprite						mRewardSprite;
	public UILabel						mRewardLabel;
	
	public void	SettingData(csEmpBase _empBase, Transform _followPivot, Dictionary<string, string> _info) {
		mEmpBase					= _empBase;
		mFollowPivot				= _followPivot;
		mInfoContainer				= _info;
		transform.parent			= csPlayGameController.GetPlayGameController().mEffectUIBase.transform;
		transform.localScale		= Vector3.one;
		
		string _type				= mInfoContainer["TYPE"];
		string _reward				= mInfoContainer["REWARD"];
		
		if ( _type == "GEM" ) {			
			mRewardSprite.spriteName = "Ui_Money_Dia";
		} else if ( _type == "HONOR" ) {			
			mRewardSprite.spriteName = "Ui_Icon_Badge";
		} else if ( _type == "GOLD" ) {			
			// A TYPE other than GEM, HONOR or GOLD leaves the previous sprite in place.
			mRewardSprite.spriteName = "Ui_Money_Gold";
		}
				
		mRewardLabel.text			= csStringNumberConverter.ConvertStringToAlphabet( new BigInteger(_reward, 10), 1 );
		
		gameObject.SetActive(true);
		
        // Cancelling any pending call first means a reused bubble restarts its full 20-second
        // delay.
        if ( IsInvoking("ButtonActionData") ) { CancelInvoke("ButtonActionData"); }
        Invoke("ButtonActionData", 20f);
    }
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if ( mFollowPivot != null ) {
			// Tracks the pivot every frame while one is set.
			transform.position = mFollowPivot.position;	
		}
	}
	
	public void ButtonActionData() {
        // A tap cancels the pending timed call, so the reward is shown once.
        if ( IsInvoking("ButtonActionData") ) { CancelInvoke("ButtonActionData"); }
		string _type			= mInfoContainer["TYPE"];
		string _reward			= mInfoContainer["REWARD"];
		if ( _type == "GEM" ) {			
			mEmpBase.ShowPopReward( csPopGetGoldBase.CashType.CashType_Gem, _reward );
		} else if ( _type == "HONOR" ) {			
			mEmpBase.ShowPopReward( csPopGetGoldBase.CashType.CashType_Honor, _reward );
		} else if ( _type == "GOLD" ) {			
			mEmpBase.ShowPopReward( csPopGetGoldBase.CashType.CashType_Gold, _reward );
		}
		
		// The staff member no longer points at this bubble once it is collected.
		mEmpBase.mRewardInfoObject		= null;
		RestItem();
		
	}
}
