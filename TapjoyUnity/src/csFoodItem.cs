/*
 * Shows one food icon on the stand, with a pooled count label that lives under the shared effect
 * UI. SettingItem places the icon above or below the row and sets the sprite from the chef's food
 * key. It takes a count label from the pool the first time it runs. LabelReposition moves that
 * label onto mCountPivot, and DisableItem returns the label to the pool.
 */
using UnityEngine;

public class csFoodItem : MonoBehaviour {
	
	public SpriteRenderer		mSpriteRenderer;
	public GameObject			mCountPivot;
	/// <summary>
	/// Pooled label object; null means none is held, and the next SettingItem takes a fresh one.
	/// </summary>
	public GameObject			mItemCountBase;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SettingItem( string _chefKey, bool _isUpper, BigInteger _foodCount ) {
		
		if ( mItemCountBase == null ) {
			mItemCountBase = csPoolingController.GetPoolingController().GetPoolingObject( csPoolingController.PoolingTag.PoolingTag_FoodCountObject  );
			mItemCountBase.SetActive(true);
			mItemCountBase.transform.parent		= csPlayGameController.GetPlayGameController().mEffectUIBase.transform;
			mItemCountBase.transform.localScale	= Vector3.one;
		}
		
		// An upper item puts the count pivot at y 60 and the sprite at y 20; a lower item uses -60
		// and -20.
		mCountPivot.transform.localPosition			= new Vector3(0, ( _isUpper ) ? 60f : -60f, 0f);
		mSpriteRenderer.transform.localPosition		= new Vector3(0, ( _isUpper ) ? 20f : -20f, 0f);
		
		string _foodKey								= csGameInfoController.GetGameInfoController().GetFoodKeyFromChef( _chefKey );
		mSpriteRenderer.sprite						= csPlayGameController.GetPlayGameController().mSpriteController.GetSpriteByName( _foodKey );
        
		// With a count of zero the label keeps its previous text.
		if ( _foodCount > 0 ) {
			UILabel _foodCountLabel		= csGameObjectManager.GetInstance().GetChildObjectFromObjectString( mItemCountBase, "FoodCountLabel").GetComponent<UILabel>();
			_foodCountLabel.text		= csStringNumberConverter.ConvertStringToAlphabet( _foodCount, 1 );
		} else {
		}
		
	}
	
	public void DisableItem() {
		if ( mItemCountBase != null ) {
			csPoolingController.GetPoolingController().ObjectRestState(mItemCountBase);
			mItemCountBase			= null;
		}
	}
	
	public void LabelReposition() {
		if ( mItemCountBase != null ) {
			// The label has a different parent, so it follows the pivot by copying its world
			// position. This is only correct after the grid has placed the item.
			mItemCountBase.transform.position	= mCountPivot.transform.position;
		}
	}
}
