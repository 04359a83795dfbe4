using UnityEngine;

public class csPopFoodInfoGuest : csPoolingObjectBase
{
	public UISprite mIconSprite;
	public UILabel mCountLabel;

	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// 음식 정보보여주기
	/// </summary>
	/// <param name="_sprite"></param>
	/// <param name="_count"></param>
	/// <param name="_parent"></param>
	/// <param name="_delayDest"></param>
	public void SettingData(string _sprite, string _count, Transform _parent,float _delayDest = 2f)
	{
		// Reparented under the shared effect layer at the target's world position. Scale is reset
		// to one after the move.
		transform.parent = csPlayGameController.GetPlayGameController().mEffectUIBase.transform;
		transform.position = _parent.transform.position;
		transform.localScale = Vector3.one;

		gameObject.SetActive(true);

		mIconSprite.spriteName = _sprite;

		mCountLabel.text = "x" + _count;


		// Returned to the pool after _delayDest seconds, 2 s by default.
		Invoke("DescItem", _delayDest);
	}


	public void DescItem()
	{
		RestItem();
	}
}
