/*
 * Shows one delivery order in the delivery popup and starts it when tapped. SettingData copies the
 * order's fields into the labels and icons for one or two required foods and the reward. It also
 * starts a one-second countdown from SEC_COUNT. When the countdown reaches zero, the popup
 * rebuilds its list. The button closes the popup, builds a reward dictionary, removes this order
 * by index and starts the mini game with that reward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csDeleveryListItem : MonoBehaviour {
	
	public UILabel							mTitleLabel;
	public UISprite							mRewardSprite;
	public UILabel							mRewardLabel;
	
	public UISprite							mItemSprite1;
	public UILabel							mItemCount1;

	public UISprite							mItemSprite2;
	public UILabel							mItemCount2;

	public UILabel							mTimeLabel;
	public UILabel							mDistanceLabel;
	public UILabel							mButtonLabel;
	public UIButton							mActionButton;

	public csPopupDeleveryController		mPopupDelevery;
	
	/// <summary>
	/// Order fields such as CHEF_TYPE_1, REWARD_TYPE, REWARD, DISTANCE and SEC_COUNT. Null means no
	/// order, and the timer is stopped.
	/// </summary>
	public Dictionary<string, string>		mInfoContainer;
	
	public int								mItemIndex;
	/// <summary>
	/// Seconds left on the order, set from SEC_COUNT at the end of SettingData.
	/// </summary>
	public int								mCurrentSec					= -1;
	public bool								mIsEnableDelevery			= true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Each tick subtracts one second and redraws the time. For example, SEC_COUNT 300 shows 299
	/// one second after setup. At 0 or below, the popup is asked to refresh on every tick until the
	/// list is rebuilt.
	/// </summary>
	public void InvokeRepeatSec() {
		mCurrentSec--;
		
		mTimeLabel.text				= csStringUtill.GetChangeToTimeStringWithMinute( mCurrentSec );
		
		if( mCurrentSec <= 0 ) {
			mPopupDelevery.RefreshDeleveryList();			
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void SettingData( Dictionary<string, string> _info, int _currentIndex ) {
		mInfoContainer			= _info;
		mItemIndex				= _currentIndex;
		
		if ( mInfoContainer == null ) {
			CancelInvoke("InvokeRepeatSec");
			return;
		}
		
		// The IsInvoking guard keeps repeated SettingData calls from stacking timers. The first
		// tick comes one second later, after mCurrentSec has been set below.
		if ( !IsInvoking("InvokeRepeatSec") ) {
			InvokeRepeating("InvokeRepeatSec", 1f, 1f);	
		}
		
		string				_chef1			= _info["CHEF_TYPE_1"];
		string				_chef1Count		= _info["CHEF_TYPE_1_COUNT"];
		string				_foodKey		= csGameInfoController.GetGameInfoController().GetFoodKeyFromChef( _chef1 );
		
		
		// The icon name is the food key with "chef" replaced by "icon_food".
		string				_spriteKey1		= _foodKey.Replace( "chef", "icon_food" );
		mItemSprite1.spriteName				= _spriteKey1;
		string				_titleF1		= csTableManager.GetInstance().GetDataFromTable( csTableManager.TableKey.TableKey_FoodInfo, _foodKey, "name" );
		
		mItemCount1.text					= GetFoodCountString( _chef1, _chef1Count ); 
		
		mIsEnableDelevery					= IsEnableDelvery( _chef1, _chef1Count );
		
		// A second food is optional. When the second chef is missing, its icon and count are
		// hidden so a reused item shows only one food.
		if ( _info.ContainsKey("CHEF_TYPE_2") ) {
			string				_chef2			= _info["CHEF_TYPE_2"];
			string				_chef2Count		= _info["CHEF_TYPE_2_COUNT"];
			string				_foodKey2		= csGameInfoController.GetGameInfoController().GetFoodKeyFromChef( _chef2 );
			
			string				_spriteKey2		= _foodKey2.Replace( "chef", "icon_food" );
			mItemSprite2.spriteName				= _spriteKey2;
			mItemSprite2.gameObject.SetActive( true );
			mItemCount2.gameObject.SetActive( true );
			
			
			_titleF1			+= "," + csTableManager.GetInstance().GetDataFromTable( csTableManager.TableKey.TableKey_FoodInfo, _foodKey2, "name" );
			
			mItemCount2.text					= GetFoodCountString( _chef2, _chef2Count );
			
			// The second requirement is checked only if the first one passed, so the flag ends up
			// as the AND of both.
			if ( mIsEnableDelevery ) {
				mIsEnableDelevery				= IsEnableDelvery( _chef2, _chef2Count );
			}
			
		} else {
			mItemSprite2.gameObject.SetActive( false );
			mItemCount2.gameObject.SetActive( false );
		}
		
		_titleF1		+= LO.String( "LO_36" );
		
		mTitleLabel.text					= _titleF1;
		
		// Button
		if ( mIsEnableDelevery ) {
			mActionButton.normalSprite		= "Ui_Button_01";
			csUTILLHelper.ChangeColorLabelOutLineInChild( mActionButton.transform, csUTILLHelper._color_01 );
		} else {
			mActionButton.normalSprite		= "Ui_Button_03";
			csUTILLHelper.ChangeColorLabelOutLineInChild( mActionButton.transform, csUTILLHelper._color_03 );
		}
		
		// REWARD
		string				_rType			= _info["REWARD_TYPE"];
		if ( _rType == "GEM" ) {
			mRewardSprite.spriteName		= "Ui_Money_Dia";
		} else {
			mRewardSprite.spriteName		= "Ui_Icon_Gold";
		}
		
		string				_reward			= _info["REWARD"];
		mRewardLabel.text					= csStringNumberConverter.ConvertStringToAlphabet( new BigInteger( _reward, 10 ), 2 );
		
		
		string				_distance		= _info["DISTANCE"];
		mDistanceLabel.text					= _distance;
		
		string				_secCount		= _info["SEC_COUNT"];
		mCurrentSec							= System.Int32.Parse( _secCount );
		mTimeLabel.text						= csStringUtill.GetChangeToTimeStringWithMinute( mCurrentSec );
		
		
	}
	
	public string GetFoodCountString( string _chefKey, string _needCount ) {
		// Shows the needed count on both sides of the slash, e.g. "5" becomes "5/5", in an NGUI
		// colour tag; the chef key is not read.
		return "[96E846]" + _needCount + "/" + _needCount + "[-]";
	}
	
	public bool	IsEnableDelvery( string _chefKey, string _needCount ) {
		// Returns true for every input, so the button always takes the 01 look.
		return true;
	}
	
	// ButtonAction
	public void ButtonActionGoDelevery() {
		Animator				_animator				= mActionButton.GetComponent<Animator>();
		if ( _animator != null ) {
			_animator.SetTrigger("bounce");
		}
		csSoundDelegater.PlayEffect("Snd_Button_Default_New");
		mPopupDelevery.ButtonActionClose();
		
		// 여기서 배달 시작!!!
		
		// 리워드를 파악. GEM / GOLD
		string					_rType			= mInfoContainer["REWARD_TYPE"];
		string					_reward			= mInfoContainer["REWARD"];
		
		Dictionary<string, string> _rewardInfo		= new Dictionary<string, string>();
		// The reward amount is stored under its own type string, e.g. "GEM" to "50". The offsets
		// are added alongside it, with GOLD_OFFSET taken from the most expensive food price.
		_rewardInfo[_rType]							= _reward;
		_rewardInfo["GEM_OFFSET"]					= "1";
		_rewardInfo["HONOR_OFFSET"]					= "1";
		_rewardInfo["GOLD_OFFSET"]					= csGameInfoController.GetGameInfoController().GetExpensiveFoodPrice().ToString();
		
		
		// The order is removed before the mini game starts, so it does not stay in the list.
		csDeleveryController.GetDeleveryController().RemoveDeleveryIndex( mItemIndex );
		
		// 미니게임 시작!!!!
		csPlayGameController.GetPlayGameController().StartMiniGame( _rewardInfo );
	}
}
