/*
 * A pooled material icon placed on the effect UI root at a given transform. It remembers which
 * sprite and chef key it shows so its button can open that chef's material market. Unlike the
 * other pop-ups it schedules no removal, so DescItem has to be called to return it.
 */
using UnityEngine;

public class csPopMatInfoBase : csPoolingObjectBase
{
	public UISprite mIconSprite;

	public GameObject mRefObject;

	public string mCurrentKey = string.Empty;
	public string mCurrentChefKey = string.Empty;


	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	public void SettingData(string _sprite, Transform _parent, GameObject _refObject, string _chefKey, float _delayDest = 2f)
	{
		// 이전 데이터와 같은지 검색
		bool bIsDirtyCheck = false;

		// Compares against the sprite shown last time to decide whether to restart the object.
		if (mCurrentKey != _sprite)
			bIsDirtyCheck = true;

		mCurrentKey = _sprite;
		mRefObject = _refObject;




		transform.parent = csPlayGameController.GetPlayGameController().mEffectUIBase.transform;
		transform.position = _parent.transform.position;
		transform.localScale = Vector3.one;


		if(bIsDirtyCheck)
        {
			// Only a changed sprite switches the object off and on, so its enable-time behaviour
			// runs again; with an unchanged sprite, an active object is left as it is.
			gameObject.SetActive(false);
		}



		gameObject.SetActive(true);

		mIconSprite.spriteName = _sprite;
		mCurrentChefKey = _chefKey;
	}

	public void DescItem()
	{
		RestItem();
	}

	public string GetCurrentSpriteKey()
	{
		return mCurrentKey;
	}


	/// <summary>
	/// Opens the market popup for the chef key stored by the last SettingData; the key is empty
	/// before any call.
	/// </summary>
	public void ButtonActionShowMarket()
	{
		
		csSoundDelegater.PlayEffect("Snd_Button_Default_New");
		{
			csPlayGameController.GetPlayGameController().mPopupController.ShowPopupMaterialMarket(mCurrentChefKey);
		}
		
	}
}
