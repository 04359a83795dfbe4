/*
 * Shows one chef for hire in the scout popup and buys it with gold or gems. RefreshState fills the
 * name, stat text, food icon and price only while the player owns none of mItemKey. It picks the
 * currency from the row's price_type and tints the button by affordability. ButtonActionPurchase
 * deducts the price, marks the chef as owned and adds it to the slots. It then refreshes the
 * dependent systems, closes the popup and shows a hire message that reuses the name label text.
 * Tapping a skill button arrives through Listener and updates the skill title and description.
 */
using UnityEngine;
using System.Collections.Generic;

public class csChefScoutItem : csEventListener {
	
	public string			mItemKey				= string.Empty;
	
	public csPopupChefScout mPopupChefScout;

	/// <summary>
	/// Skill buttons addressed by the index carried in a "SkillInfo" event; the arrow is moved
	/// under the chosen one.
	/// </summary>
	public List<UIButton>	mSkillContainer			= new List<UIButton>();
	
	public UILabel			mCurrentLabel;
	public UISprite			mSelectedArrow;
	
	public UILabel			mNameLabel;
	
	public UILabel			mDescLabel;

	public UILabel			mDescRightTitle;
	public UILabel			mDescLabel2;
	
	public UISprite			mDefaultFoodIcon;
	public UILabel			mDescLabel3;
	
	public UILabel			mSkillTitleLabel;
	public UILabel			mSkillDescLabel;
	
	public UIButton			mPurchaseButton;
	public UILabel			mPriceLabel;
	public UISprite			mPriceIcon;
	public Animator			mButtonPurchaseAnim;
	public csChefCharacterUIBase mCosController;
	
	// Use this for initialization
	void Start () {
		RefreshState();
		// Draws the chef figure for this key after the texts are set.
		mCosController.RefreshImages( mItemKey );
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public override void Listener( string _tag, Dictionary<string, string> _info = null ) {
		base.Listener ( _tag, _info );
		if ( _tag == "REFRESH" ) {
			
		} else if ( _tag == "SkillInfo" ) {
			// INFO must parse as an int within mSkillContainer's range, since it is parsed three
			// times and used as a list index.
			string			_val	= _info["INFO"];
			Debug.Log ( "SkillInfo  " + _val );
			mSkillContainer[ System.Int32.Parse( _val ) ].gameObject.GetComponent<Animator>().SetTrigger("bounce");
			
			UIButton		_r		= mSkillContainer[ System.Int32.Parse( _val ) ];
			// Re-parenting and then zeroing the local position and resetting the scale puts the
			// arrow at the chosen button's origin at its normal size.
			mSelectedArrow.transform.parent			= _r.gameObject.transform;
			mSelectedArrow.transform.localPosition	= Vector3.zero;
			mSelectedArrow.transform.localScale		= Vector3.one;
			
			SettingSkillInfo( System.Int32.Parse( _val ) );
		}
	}
	
	public void SettingIndex( int _index ) {
		mCurrentLabel.text			= string.Empty;
		
	}
	
	public void RefreshState() {
		
		if ( mItemKey == string.Empty ) { return; }
		
		mCurrentLabel.text			= string.Empty;
		
		
		BigInteger					_cashItem			= csCashItemInfoManager.GetInstance().GetItemCount( mItemKey );
		// The info is filled only while the count of mItemKey is 0, meaning the chef is not yet
		// owned. In every case the method still reaches RefreshSkillInfo.
		if ( _cashItem == 0 ) {
			Dictionary< string, Dictionary<string, string> >	_infoDic	= csTableManager.GetInstance().GetTableInfo( csTableManager.TableKey.TableKey_ChefInfo );
			Dictionary<string, string>							_info		= _infoDic[ mItemKey ];
			mNameLabel.text				= LO.String( _info["name"] );
			mDescLabel.text				= LO.String( _info["desc"] );
			mDescLabel2.text			= CreateLeftInfo( _info );
			
			mDescLabel3.text			= CreateRightInfo( _info );
			
			string						_price				= _info["price"];
			string						_priceType			= _info["price_type"];
			// The icon name comes from the chef key, e.g. "chef_03" becomes "icon_food_03_01".
			string						_foodKey			= mItemKey.Replace("chef_", "icon_food_" ) + "_01";
			mDefaultFoodIcon.spriteName	= _foodKey;
			BigInteger					_priceValue			= new BigInteger( _price, 10 );
			
			// Gold prices are shown through ConvertStringToAlphabet, while gem prices show the raw
			// table string.
			if ( _priceType == "GOLD" ) {
				mPriceIcon.spriteName	= "Ui_Icon_Gold";
				BigInteger				_current		= csCashItemInfoManager.GetInstance().GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GOLD );
				// The button uses sprite 01 when the price is at most the balance and sprite 03
				// otherwise; for example, a price of 500 with 500 gold counts as affordable.
				if ( _priceValue <= _current ) {
					mPurchaseButton.normalSprite	= "Ui_Button_01";
					csUTILLHelper.ChangeColorLabelOutLineInChild( mPurchaseButton.transform, csUTILLHelper._color_01 );
				} else {
					mPurchaseButton.normalSprite	= "Ui_Button_03";
					csUTILLHelper.ChangeColorLabelOutLineInChild( mPurchaseButton.transform, csUTILLHelper._color_03 );
				}
				mPriceLabel.text		= csStringNumberConverter.ConvertStringToAlphabet( _priceValue, 2 );
			} else {
				mPriceLabel.text		= _price;
				mPriceIcon.spriteName	= "Ui_Money_Dia";
				BigInteger				_current		= csCashItemInfoManager.GetInstance().GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GEM );
				if ( _priceValue <= _current ) {
					mPurchaseButton.normalSprite			= "Ui_Button_01";
					csUTILLHelper.ChangeColorLabelOutLineInChild( mPurchaseButton.transform, csUTILLHelper._color_01 );
				} else {
					mPurchaseButton.normalSprite	= "Ui_Button_03";
					csUTILLHelper.ChangeColorLabelOutLineInChild( mPurchaseButton.transform, csUTILLHelper._color_03 );
				}
			}
			
			// Each refresh of an unowned chef resets the skill panel to index 0.
			SettingSkillInfo( 0 );
		}
		
		RefreshSkillInfo();
	}
	
	public void ButtonActionPurchase() {
		mButtonPurchaseAnim.SetTrigger("bounce");
		csSoundDelegater.PlayEffect("Snd_Button_Default_New");
		Dictionary<string, string>			_infoDataContainer			= csTableManager.GetInstance().GetTableDictionary( csTableManager.TableKey.TableKey_ChefInfo, mItemKey );
		
		string								_price				= _infoDataContainer["price"];
		string								_priceType			= _infoDataContainer["price_type"];
		if ( _priceType == "GOLD" ) {
			BigInteger							_cashGold			= csCashItemInfoManager.GetInstance().GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GOLD );
			// The price string is parsed again here rather than reused from RefreshState, so the
			// check uses the current table row and balance.
			if ( ( new BigInteger( _price, 10 ) ) <= _cashGold ) {
				csCashItemInfoManager.GetInstance().SubItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GOLD, new BigInteger( _price, 10 ), true );
			} else {
				 // Short on gold: return before anything is granted.
				 return;
			}
		} else if ( _priceType == "GEM" ) {
			
			BigInteger							_cashGem			= csCashItemInfoManager.GetInstance().GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GEM );
			if ( ( new BigInteger( _price, 10 ) ) <= _cashGem ) {
				csCashItemInfoManager.GetInstance().SubItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GEM, new BigInteger( _price, 10 ), true );
			} else {
				return;
			}
		}
		
		// DO PURCHASE.
		csCashItemInfoManager.GetInstance().SetItemCount( mItemKey, 1 );
		
		
		// Game Info 에 등록시켜줍시다.
		csGameInfoController.GetGameInfoController().AddCharLevel( mItemKey,	1 );
		
		// 슬롯에 추가시켜줍니다....
		csChefController.GetChefController().AddChefSlot( mItemKey );
		
		// Order after the grant: the list, the chef purchase state, the top cash bar and the guest
		// member count refresh before the popup closes.
		mPopupChefScout.RefreshChefList();
		
		csChefController.GetChefController().RefreshChefPurchaseState();
		
		Debug.Log ( "ButtonActionPurchase " + this.name );
		csUpdateController.GetUpdateController().RefreshGameState( csUpdateController.UpdateType.UpdateType_TopCash );

        // 통행 인원수 증가.
        csPlayGameController.GetPlayGameController().mGuestController.RefreshMemberCount();

		mPopupChefScout.ButtonActionClose();
		
		// LO_19 has its "[VALUE]" placeholder replaced by mNameLabel.text, so the name filled in
		// by RefreshState appears in the message.
		string								_message			= LO.String( "LO_19" ).Replace( "[VALUE]", mNameLabel.text );
		csPlayGameController.GetPlayGameController().mPopupController.ShowPopupMessage( _message, null, string.Empty );
		csPlayGameController.GetPlayGameController().mPopupController.ShowPopupStoryMessage( mItemKey, null, string.Empty );
	}
	
	// skill
	public void RefreshSkillInfo() {
	}
	
	/// <summary>
	/// Builds the stat block from the taste, product, cri and super_percent fields, one per line.
	/// NGUI's [623610FF] colour tag opens the block and [-] closes it. The cri and super_percent
	/// values get a "%" suffix.
	/// </summary>
	private string CreateLeftInfo( Dictionary<string, string> _info ) {
		
		string		_infoString			= "[623610FF]" + LO.String( "LO_25" ) + " :" + _info["taste"] + "\n";
		_infoString						+= LO.String( "LO_20" ) + _info["product"] + "\n";
		_infoString						+= LO.String( "LO_21" ) + _info["cri"] + "%\n";
		_infoString						+= LO.String( "LO_22" ) + _info["super_percent"] + "%[-]";
		return _infoString;
	}
	
	/// <summary>
	/// Reads the food row keyed mItemKey + "_01", e.g. "chef_03_01". As a side effect it sets
	/// mDescRightTitle from that food's name, then returns the food price and the chef speed lines.
	/// </summary>
	private string CreateRightInfo( Dictionary<string, string> _info ) {
		Dictionary< string, Dictionary<string, string> >	_infoDic	= csTableManager.GetInstance().GetTableInfo( csTableManager.TableKey.TableKey_FoodInfo );
		Dictionary<string, string>							_fInfo		= _infoDic[ mItemKey + "_01" ];
		mDescRightTitle.text			= "[" + _fInfo["name"] + " " + LO.String( "LO_24" ) + "]";
		
		string		_infoString			= "[623610FF][" + _fInfo["name"] + " " + LO.String( "LO_23" ) + "]\n";
		_infoString						+= LO.String( "LO_3" ) + " : \\" + _fInfo["price"] + "\n";
		_infoString						+= LO.String( "LO_4" ) + _info["speed"] + "[-]";
		return _infoString;
	}
	
	
	// SKILL
	private void SettingSkillInfo( int _index ) {
		// Indices 0 to 4 map to localized name and description keys; any other index gives empty
		// strings.
		mSkillTitleLabel.text			= GetStringSkillName( _index );
		mSkillDescLabel.text			= GetStringSkillDesc( _index );
	}
	
	
	
	private string	GetStringSkillName( int _index ) {
		if ( _index == 0 ) {
			return LO.String( "LO_26" );
		} else if ( _index == 1 ) {
			return LO.String( "LO_27" );
		} else if ( _index == 2 ) {
			return LO.String( "LO_28" );
		} else if ( _index == 3 ) {
			return LO.String( "LO_29" );
		} else if ( _index == 4 ) {
			return LO.String( "LO_30" );
		}
		
		return string.Empty;
	}
	
	private string	GetStringSkillDesc( int _index ) {
		if ( _index == 0 ) {
			return LO.String( "LO_31" );
		} else if ( _index == 1 ) {
			return LO.String( "LO_32" );
		} else if ( _index == 2 ) {
			return LO.String( "LO_33" );
		} else if ( _index == 3 ) {
			return LO.String( "LO_34" );
		} else if ( _index == 4 ) {
			return LO.String( "LO_35" );
		}
		return string.Empty;
	}
}
