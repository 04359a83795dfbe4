/*
 * A pooled floating reward label. SettingData moves it under the play controller's effect UI root
 * at another transform's world position, shows the amount with a type icon and schedules DescItem,
 * which hands it back through RestItem after the delay.
 */
using UnityEngine;

public class csPopGetGoldBase : csPoolingObjectBase
{
    public UISprite mTypeIconSprite;
	public UILabel mGoldLabel;
	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// 데이터 세팅
	/// </summary>
	/// <param name="_goldString"></param>
	/// <param name="_parent"></param>
	/// <param name="_delayDest"></param>
	/// <param name="_type"></param>
	public void SettingData(string _goldString, Transform _parent,  float _delayDest  = 1.5f, CashType _type = CashType.CashType_Gold)
	{
		// 부모잡아준다.
		transform.parent = csPlayGameController.GetPlayGameController().mEffectUIBase.transform;
		// The world position is copied after reparenting, so the balloon appears where _parent is;
		// the scale is reset to one under the new parent.
		transform.position = _parent.transform.position;
		transform.localScale = Vector3.one; 
		
		gameObject.SetActive(true);
		mGoldLabel.text = _goldString;


		
		
		// Scheduled by name, with a default delay of 1.5 s.
		Invoke("DescItem", _delayDest);

		// Gold is the type used when none is passed.
		if( _type == CashType.CashType_Gold )
        {
			mTypeIconSprite.spriteName = "Ui_Icon_Gold";
		}
		else if( _type == CashType.CashType_Honor )
        {
			mTypeIconSprite.spriteName = "Ui_Icon_Badge";
		}
		else if( _type == CashType.CashType_Gem )
        {
			mTypeIconSprite.spriteName = "Ui_Money_Dia";
		}
	}

    /// <summary>
    /// Reward kinds for the icon; csLuckyBoxBase picks gem or honor from these.
    /// </summary>
    public enum CashType
    {
	    CashType_Gold = 0,
	    CashType_Honor = 1,
	    CashType_Gem = 2,
    }
	public void DescItem()
	{
		
		RestItem();
	}
}
