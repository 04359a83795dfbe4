/*
 * Shows one costume offer for a chef and sells it for gems. The cell reads its table row by
 * mCharKey and mIndex, and ownership comes from the purchase count for that costume type. RefresUI
 * sets the labels, the button look and which info panel is shown. ButtonActionPurchase repeats the
 * affordability and ownership test before it deducts gems and grants the costume. It then
 * refreshes the shared cash display, the chef images and this cell.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class csChefCostumeCell : MonoBehaviour {
	
	public UISprite				mIconSprite;
	public UILabel				mTitleLabel;
	public UILabel				mDescLabel;
	public UISprite				mPriceIcon;
	public UILabel				mPriceLabel;
	public UIButton				mPurchaseButton;
	/// <summary>
	/// Row index passed with mCharKey to GetCostumeInfo; the pair selects one costume row.
	/// </summary>
	public int					mIndex;
	/// <summary>
	/// An empty key makes RefresUI return at once, so an unassigned cell keeps its prefab labels.
	/// </summary>
	public string				mCharKey						= string.Empty;
	
	public GameObject			mPurchaseInfoBase;
	public GameObject			mPurchasedInfoBase;
	
	/// <summary>
	/// Owning popup whose character and purchase views are redrawn after a sale.
	/// </summary>
	public csPopupChefInfo		mPopupChefInfo;
    
	// Use this for initialization
	void Start () {
		// Runs once when the object starts; after a purchase it is called again to show the new
		// owned state.
		RefresUI();	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	// Button Actions
	// 구입
	public void ButtonActionPurchase() {
		mPurchaseButton.GetComponent<Animator>().SetTrigger("bounce");
		csSoundDelegater.PlayEffect("Snd_Button_Default_New");
		// The row supplies "price" as a base-10 string and "type" as the costume slot that
		// ownership is counted by.
		Dictionary<string, string>			_infoData			= csTableManager.GetInstance().GetCostumeInfo( mCharKey, mIndex );
		string								_price				= _infoData["price"];
		BigInteger							_priceValue			= new BigInteger( _price, 10 );
		BigInteger							_currentCash		= csCashItemInfoManager.GetInstance().GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GEM );
		csCashItemInfoManager.GetInstance().GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GEM );
		
		
		
		string								_type				= _infoData["type"];
		BigInteger							_purchaseCount		= csGameInfoController.GetGameInfoController().GetCostumeItemCount( mCharKey, _type );
		
		// A sale needs both enough gems and no copy of this type yet, for example 300 gems against
		// a price of 250 with a count of 0. A failed test changes nothing.
		if ( _currentCash >= _priceValue && _purchaseCount == 0 ) {
			mPopupChefInfo.mPurchaseCostumeUI.RefreshImages( mCharKey );
			csCashItemInfoManager.GetInstance().SubItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GEM, new BigInteger( _price, 10 ), true );
			
			
			
			// Recording the costume here is what makes the later refreshes, including this cell's
			// own RefresUI, see a count above zero.
			csGameInfoController.GetGameInfoController().AddChefCostumeItem( mCharKey, _type );
		
			csUpdateController.GetUpdateController().RefreshGameState( csUpdateController.UpdateType.UpdateType_TopCash );
			csUpdateController.GetUpdateController().RefreshGameState( csUpdateController.UpdateType.UpdateType_Default );
			
			// The character view is redrawn only after AddChefCostumeItem, so it picks up the new
			// costume.
			mPopupChefInfo.mCharUIBase.RefreshImages( mCharKey );
			mPopupChefInfo.ShowEffectPurchaseCostume( _type );
			
			RefresUI();
			csChefController.GetChefController().RefreshChefState( "ALL", csChefController.ChefRefreshType.ChefRefreshType_ALL );
			
			
		} else {
			
		}
	}
	
	public void RefresUI() {
		if ( mCharKey == string.Empty ) { return; }
		Dictionary<string, string>			_infoData			= csTableManager.GetInstance().GetCostumeInfo( mCharKey, mIndex );
		
		
		
		// title.
		mTitleLabel.text			= LO.String( _infoData["name"] );
		
		// desc
		mDescLabel.text				= LO.String( _infoData["desc"] );
		
		string						_price				= _infoData["price"];
		string						_type				= _infoData["type"];
		
		// price.
		mPriceLabel.text			= _price;
		// The gem comparison below mirrors the purchase test, so the button looks active exactly
		// when ButtonActionPurchase would sell.
		BigInteger					_priceValue			= new BigInteger( _price, 10 );
		BigInteger					_currentCash		= csCashItemInfoManager.GetInstance().GetItemCountCash( csCashItemInfoManager.CashStateType.CashStateType_GEM );
		BigInteger					_purchaseCount		= csGameInfoController.GetGameInfoController().GetCostumeItemCount( mCharKey, _type );
		
		
		if ( _currentCash >= _priceValue && _purchaseCount == 0 ) {
			mPurchaseButton.normalSprite			= "Ui_Button_01";
			csUTILLHelper.ChangeColorLabelOutLineInChild( mPurchaseButton.transform, csUTILLHelper._color_01 );
		} else {
			mPurchaseButton.normalSprite			= "Ui_Button_03";
			csUTILLHelper.ChangeColorLabelOutLineInChild( mPurchaseButton.transform, csUTILLHelper._color_03 );
		}
		
		// Ownership alone picks the panel: while unowned the price panel shows even when gems fall
		// short. Once the costume is owned, only the purchased panel is shown.
		if ( _purchaseCount == 0 ) {
			mPurchaseInfoBase.SetActive( true );
			mPurchasedInfoBase.SetActive( false );
		} else {
			mPurchaseInfoBase.SetActive( false );
			mPurchasedInfoBase.SetActive( true );
		}
	}
}
