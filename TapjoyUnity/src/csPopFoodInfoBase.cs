using UnityEngine;

public class csPopFoodInfoBase : csPoolingObjectBase
{
	public UILabel mCountLabel;
	public UISprite mIconSprite;

	// Use this for initialization
	void Start()
	{

	}


	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// 데이터 세팅
	/// </summary>
	/// <param name="_sprite"></param>
	/// <param name="_labelCount"></param>
	/// <param name="_parent"></param>
	/// <param name="_delayDest"></param>
	public void SettingData(string _sprite, string _labelCount, Transform _parent, float _delayDest = 1)
	{
		// Reparented under the shared effect layer at the target's world position. Scale is reset
		// to one after the move.
		transform.parent = csPlayGameController.GetPlayGameController().mEffectUIBase.transform;
		transform.position = _parent.transform.position;
		transform.localScale = Vector3.one;

		gameObject.SetActive(true);

		mIconSprite.spriteName = _sprite;

		mCountLabel.text = "+" + _labelCount;


		// Returned to the pool after _delayDest seconds, 1 s by default.
		Invoke("DescItem", _delayDest);
	}


	public void DescItem()
	{

		RestItem();
	}
}
