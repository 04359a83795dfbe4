/*
 * Dresses a staff figure by choosing sprite names from the costumes the staff member owns. The
 * staff key has "emp" replaced by "staff", so "emp_02" becomes "staff_02". For each costume slot,
 * a count above zero gives the "gold" variant and zero gives "normal". HEAD_ACC drives the head,
 * ACC drives the arm accessory, SHIRT drives the body and arms, and PANTS drives the legs.
 */
using UnityEngine;
using System;

public class csStaffCharacterUIBase : MonoBehaviour {

    public UISprite                                 mBody;
    public UISprite                                 mHead;
    public UISprite                                 mL_Leg_Upper;
    public UISprite                                 mL_Leg_Lower;
	public UISprite									mR_Leg_Upper;
	public UISprite									mR_Leg_Lower;
	public UISprite									mL_Arm_Upper;
	public UISprite									mL_Arm_Lower;
	public UISprite									mL_Arm_Acc;
	public UISprite									mR_Arm_Upper;
	public UISprite									mR_Arm_Lower;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public void RefreshImages( string _staffKey ) {
		
		// An empty key leaves every sprite unchanged.
		if ( _staffKey == string.Empty ) { return; }
		
		string _partKey		= _staffKey.Replace("emp", "staff");

		BigInteger _headAccCount	= csGameInfoController.GetGameInfoController().GetCostumeItemCount( _staffKey, "HEAD_ACC" );
		string _headColor			= string.Empty;
		if ( _headAccCount > 0 ) {
			_headColor				= "gold";
		} else {
			_headColor				= "normal";
		}
		mHead.spriteName	= _partKey + "_head_" + _headColor;
		
		BigInteger _armAccCount		= csGameInfoController.GetGameInfoController().GetCostumeItemCount( _staffKey, "ACC" );
		string _armAccColor			= string.Empty;
		if ( _armAccCount > 0 ) {
			_armAccColor			= "gold";
		} else {
			_armAccColor			= "normal";
		}
		mL_Arm_Acc.spriteName		= _partKey + "_accessory_" + _armAccColor;
		
		BigInteger _shirtCount		= csGameInfoController.GetGameInfoController().GetCostumeItemCount( _staffKey, "SHIRT" );
		string _shirtColor			= string.Empty;
		if ( _shirtCount > 0 ) {
			_shirtColor				= "gold";
		} else {
			_shirtColor				= "normal";
		}
		mBody.spriteName			= _partKey + "_body_" + _shirtColor;
				
		// For emp_01 the arms always use "normal", even when the body turns "gold". For example,
		// with a shirt the result is "staff_01_body_gold" but "staff_01_l_arm_upper_normal".
		if ( _staffKey == "emp_01" ) {
			_shirtColor				= "normal";
		}

        mL_Arm_Upper.spriteName		= _partKey + "_l_arm_upper_"	+ _shirtColor;
		mL_Arm_Lower.spriteName		= _partKey + "_l_arm_lower_"	+ _shirtColor;
		mR_Arm_Upper.spriteName		= _partKey + "_r_arm_upper_"	+ _shirtColor;
		mR_Arm_Lower.spriteName		= _partKey + "_r_arm_lower_"	+ _shirtColor;
		
		BigInteger _pantsCount	= csGameInfoController.GetGameInfoController().GetCostumeItemCount( _staffKey, "PANTS" );
		string _pantsColor		= string.Empty;
		if ( _pantsCount > 0 ) {
			_pantsColor			= "gold";
		} else {
			_pantsColor			= "normal";
		}
		mL_Leg_Upper.spriteName	= _partKey + "_l_leg_upper_"	+ _pantsColor;
		mL_Leg_Lower.spriteName	= _partKey + "_l_leg_lower_"	+ _pantsColor;
		mR_Leg_Upper.spriteName	= _partKey + "_r_leg_upper_"	+ _pantsColor;
		mR_Leg_Lower.spriteName	= _partKey + "_r_leg_lower_"	+ _pantsColor;
    }
}
