/*
 * Lays out the food stand and periodically offers staff hiring. RefreshFoodList walks chef_01 up
 * to CURRENT_PLAYER_CHEF_MAX_COUNT and maps chef i to mFoodContainer[i-1]. Chefs with food go into
 * the grid, alternating between upper and lower positions. Chefs without food are moved to a
 * hidden parent and their labels are freed. Three minutes after Start, CheckPlayerEmpStaff begins
 * checking the food total and staff count. It may show a manager message whose reply comes back
 * through Listener.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class csStandFoodController : csEventListener {
    
	public UIGrid						mGridContainer;
	public GameObject					mHiddenContainer;
	
	/// <summary>
	/// Needs at least CURRENT_PLAYER_CHEF_MAX_COUNT entries, each carrying a csFoodItem.
	/// </summary>
	public List<GameObject>				mFoodContainer					= new List<GameObject>();
	
	private List<string>				mCurrentFoodInfo				= new List<string>();
	
    // Use this for initialization
    void Start () {
		RefreshFoodList();
        Invoke("CheckPlayerEmpStaff", 180f );
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Returns the child at _index, or null when the parent has that many children or fewer.
	/// </summary>
	public GameObject GetChildSpriteObject( GameObject _parentObject, int _index = 0 ) {
		if ( _parentObject.transform.childCount > _index ) {
			return _parentObject.transform.GetChild( _index ).gameObject;
		}
		return null;
	}
	
	public void RefreshFoodList() {
		
		// 12개
		bool						_isUpper		= false;
		List<csFoodItem>			_currentList	= new List<csFoodItem>();
		for ( int i = 1; i <= csStringUtill.CURRENT_PLAYER_CHEF_MAX_COUNT; i++ ) {
			string 					_chefKey			= "chef_" + i.ToString().PadLeft(2, '0');
			BigInteger				_foodCount			= csGameInfoController.GetGameInfoController().GetFoodCount( _chefKey );
			GameObject				_currentContainer	= mFoodContainer[i-1];
			csFoodItem				_currentItem		= _currentContainer.GetComponent<csFoodItem>();
			if ( _foodCount > 0 ) {
				// The flag flips before use, so the first shown item is upper. Later shown items
				// alternate, and hidden ones do not change the pattern.
				_isUpper							= !_isUpper;
				_currentContainer.transform.parent	= mGridContainer.gameObject.transform;
				_currentContainer.transform.localScale= Vector3.one;
                _currentItem.SettingItem( _chefKey, _isUpper, _foodCount );
				_currentList.Add( _currentItem );
				
			} else {
				_currentContainer.transform.parent	= mHiddenContainer.transform;
				_currentItem.DisableItem();
			}
		}
		
		// The grid must settle before the labels copy their pivot positions.
		mGridContainer.Reposition();
		
		for ( int i = 0; i < _currentList.Count; i++ ) {
			csFoodItem		_fI	= _currentList[i];	
			_fI.LabelReposition();
		}
		
	}
	
	public void CheckPlayerEmpStaff() {
		// EMP가 7명 미만이면 팝업 띄워주기.
		int	_empCount		= 0;
		for ( int i = 1; i <= 9; i++ ) {
			string 					_empKey				= "emp_" + i.ToString().PadLeft(2, '0');
			BigInteger				_levelValue			= csGameInfoController.GetGameInfoController().GetCharLevel( _empKey );
			if ( _levelValue > 0 ) {
				_empCount++;
			}
		}
		
		// Holds the sum of food counts across all chefs.
		BigInteger	_expensiveFoodPrice	= 0;
		for ( int i = 1; i <= csStringUtill.CURRENT_PLAYER_CHEF_MAX_COUNT; i++ ) {
			string 					_chefKey			= "chef_" + i.ToString().PadLeft(2, '0');
			_expensiveFoodPrice							+= csGameInfoController.GetGameInfoController().GetFoodCount( _chefKey );
		}
		
		// Below a total of 2000 the check runs again in 180 seconds. At 2000 or more it does not
		// reschedule, so it runs at most once more.
		if ( _expensiveFoodPrice < 2000 ) {
			Invoke("CheckPlayerEmpStaff", 180f );
			return;
		}
		
		if ( _empCount < 7 ) {
			string _message		= LO.String( "LO_18" );
			// Passes this as the listener with the tag SHOW_EMP_POPUP, which Listener answers by
			// opening the employee popup.
			csPlayGameController.GetPlayGameController().mPopupController.ShowPopupManagerMessage( _message, this, "SHOW_EMP_POPUP" );
		}
	}

    public override void Listener(string _tag, Dictionary<string, string> _info = null ) {
        base.Listener(_tag, _info);
        if ( _tag == "SHOW_EMP_POPUP" ) {
            csPlayGameController.GetPlayGameController().mPopupController.ShowPopupEmpoloyee();
        }
	}
}
