/*
 * Shop cell for one staff costume. It reads the costume's row by character key and index, shows
 * its name, description, icon and gem price, and sells it for gems. RefresUI draws the cell on
 * Start and again after a purchase. ButtonActionPurchase repeats the same affordability check,
 * spends the gems, grants the costume and refreshes the popup, chef, staff and cash displays.
 */
using UnityEngine;

public class csStaffCostumeCell : MonoBehaviour
{
	public UISprite mIconSprite;
	public UILabel mTitleLabel;
	public UILabel mDescLabel;
	public UISprite mPriceIcon;
	public UILabel mPriceLabel;
	public UIButton mPurchaseButton;
	/// <summary>
	/// Picks the costume row together with mCharKey in both methods.
	/// </summary>
	public int mIndex;
	public GameObject mPurchaseInfoBase;
	public GameObject mPurchasedInfoBase;

	public csPopupStaffInfo mPopupStaffInfo;
	/// <summary>
	/// While this is empty, RefresUI draws nothing.
	/// </summary>
	public string mCharKey = string.Empty;

	// Use this for initialization
	void Start ()
	{
		RefresUI();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ButtonActionPurchase()
	{
		

		mPurchaseButton.GetComponent<Animator>().SetTrigger("bounce");
		csSoundDelegater.PlayEffect("Snd_Button_Default_New", 0.0f);

		
		var dicInfo = csTableManager.GetInstance().GetCostumeInfo(mCharKey, mIndex);
		string price = dicInfo["price"];
		// The price text is parsed as base 10, so "300" gives 300.
		BigInteger costItemPrice = new BigInteger(price, 10);
		BigInteger gemItemCount = csCashItemInfoManager.GetInstance().GetItemCountCash(csCashItemInfoManager.CashStateType.CashStateType_GEM);


		csCashItemInfoManager.GetInstance().GetItemCountCash(csCashItemInfoManager.CashStateType.CashStateType_GEM);

		var costumeType = dicInfo["type"];

		BigInteger costumeCount = csGameInfoController.GetGameInfoController().GetCostumeItemCount(mCharKey, costumeType);

		// Buys only when gems cover the price and no costume of this type is owned yet; 250 gems
		// against a price of 300 does nothing.
		if(gemItemCount >= costItemPrice && costumeCount == 0)
		{
			mPopupStaffInfo.mCharPurchaseCos.RefreshImages(mCharKey);

			// Gems are deducted before the costume is added. The cash display and game state are
			// refreshed afterwards.
			csCashItemInfoManager.GetInstance().SubItemCountCash(csCashItemInfoManager.CashStateType.CashStateType_GEM, new BigInteger(price, 10), true);
			csGameInfoController.GetGameInfoController().AddChefCostumeItem(mCharKey, costumeType);

			csUpdateController.GetUpdateController().RefreshGameState(csUpdateController.UpdateType.UpdateType_TopCash);
			csUpdateController.GetUpdateController().RefreshGameState(csUpdateController.UpdateType.UpdateType_Default);

			mPopupStaffInfo.mCostumeController.RefreshImages(mCharKey);

			// refresh Chef state.
			csChefController.GetChefController().RefreshChefState("ALL", csChefController.ChefRefreshType.ChefRefreshType_ALL);
			
			csPlayGameController.GetPlayGameController().mStaffController.RefreshStaffState();

			mPopupStaffInfo.ShowCostumeEffect();

			// Redraws this cell so it switches to the purchased panel.
			RefresUI();
		}
		else
		{
		}

	}

	public void RefresUI()
	{
		if(mCharKey == string.Empty)
		{
			return;
		}

		var dicInfo = csTableManager.GetInstance().GetCostumeInfo(mCharKey, mIndex);

		mTitleLabel.text = LO.String(dicInfo["name"]);
		mDescLabel.text = LO.String(dicInfo["desc"]);
		string price = dicInfo["price"];
		var costumeType = dicInfo["type"];
		mIconSprite.spriteName = dicInfo["icon_sprite"];
		mPriceLabel.text = price;



		BigInteger costItemPrice = new BigInteger(price, 10);
		BigInteger gemItemCount = csCashItemInfoManager.GetInstance().GetItemCountCash(csCashItemInfoManager.CashStateType.CashStateType_GEM);


		BigInteger costumeCount = csGameInfoController.GetGameInfoController().GetCostumeItemCount(mCharKey, costumeType);


		// Same test as the purchase path, so the button shows Ui_Button_01 only when a tap would
		// buy.
		if(gemItemCount >= costItemPrice && costumeCount == 0)
		{
			mPurchaseButton.normalSprite = "Ui_Button_01";
			csUTILLHelper.ChangeColorLabelOutLineInChild(mPurchaseButton.transform, csUTILLHelper._color_01);
		}
		else
		{
			mPurchaseButton.normalSprite = "Ui_Button_03";
			csUTILLHelper.ChangeColorLabelOutLineInChild(mPurchaseButton.transform, csUTILLHelper._color_03);
		}

		// Ownership alone picks the panel, whatever the gem count.
		if(costumeCount == 0)
		{
			mPurchaseInfoBase.SetActive(true);
			mPurchasedInfoBase.SetActive(false);
		}
		else
		{
			mPurchaseInfoBase.SetActive(false);
			mPurchasedInfoBase.SetActive(true);
		}


	}

}
