/*
 * Paints a staff member's body-part sprites, mapping key "emp_NN" to sprite prefix "staff_NN".
 * Each part group picks "gold" when the matching costume item count (HEAD_ACC, ACC, SHIRT, PANTS)
 * is above zero, else "normal". An empty key leaves every sprite unchanged.
 */
using UnityEngine;

public class csEmpCostumeBase : MonoBehaviour {

	public SpriteRenderer mBody;
	public SpriteRenderer mHead;

	public SpriteRenderer mL_Leg_Upper;
	public SpriteRenderer mL_Leg_Lower;
	public SpriteRenderer mR_Leg_Upper;
	public SpriteRenderer mR_Leg_Lower;

	public SpriteRenderer mL_Arm_Upper;
	public SpriteRenderer mL_Arm_Lower;
	public SpriteRenderer mL_Arm_Acc;
	public SpriteRenderer mR_Arm_Upper;
	public SpriteRenderer mR_Arm_Lower;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void RefreshImages(string _staffKey)
	{
		if (_staffKey == string.Empty) 
		{
			return;
		}

		// Example: "emp_02" becomes "staff_02", so its gold shirt body is "staff_02_body_gold".
		string imageName = _staffKey.Replace ("emp", "staff");
		csSpriteController tSpriteController = csPlayGameController.GetPlayGameController ().mSpriteController;

		// Head
		BigInteger headItemPoint = csGameInfoController.GetGameInfoController ().GetCostumeItemCount (_staffKey, "HEAD_ACC");
		string colourKey = string.Empty;
		if(headItemPoint > 0)
		{			
			colourKey = "gold";
		}
		else
		{
			colourKey = "normal";
		}
		mHead.sprite = tSpriteController.GetSpriteByName(imageName + "_head_" + colourKey);
		
		// Left Arm Accessory
		BigInteger accItemPoint = csGameInfoController.GetGameInfoController ().GetCostumeItemCount (_staffKey, "ACC");
		string accColourKey = string.Empty;
		if(accItemPoint > 0)
		{			
			accColourKey = "gold";
		}
		else
		{
			accColourKey = "normal";
		}
		string accKey = imageName + "_accessory_" + accColourKey;
		mL_Arm_Acc.sprite = tSpriteController.GetSpriteByName(accKey);
		
		// Body
		BigInteger bodyItemPoint = csGameInfoController.GetGameInfoController ().GetCostumeItemCount (_staffKey, "SHIRT");
		string bodyColourKey = string.Empty;
		if(bodyItemPoint > 0)
		{			
			bodyColourKey = "gold";
		}
		else
		{
			bodyColourKey = "normal";
		}
		mBody.sprite = tSpriteController.GetSpriteByName(imageName + "_body_" + bodyColourKey);
		
		
		// Arm
		if(_staffKey == "emp_01")
		{
			// The arms follow the shirt colour, except that "emp_01" always keeps normal arms.
			bodyColourKey = "normal";
		}
		
		mL_Arm_Upper.sprite = tSpriteController.GetSpriteByName(imageName + "_l_arm_upper_" + bodyColourKey);
		mL_Arm_Lower.sprite = tSpriteController.GetSpriteByName(imageName + "_l_arm_lower_" + bodyColourKey);
		mR_Arm_Upper.sprite = tSpriteController.GetSpriteByName(imageName + "_r_arm_upper_" + bodyColourKey);
		mR_Arm_Lower.sprite = tSpriteController.GetSpriteByName(imageName + "_r_arm_lower_" + bodyColourKey);
	
		// Legs
		BigInteger pantsItemPoint = csGameInfoController.GetGameInfoController ().GetCostumeItemCount (_staffKey, "PANTS");
		string pantsColourKey = string.Empty;
		if(pantsItemPoint > 0)
		{			
			pantsColourKey = "gold";
		}
		else
		{
			pantsColourKey = "normal";
		}
		mL_Leg_Upper.sprite = tSpriteController.GetSpriteByName(imageName + "_l_leg_upper_" + pantsColourKey);
		mL_Leg_Lower.sprite = tSpriteController.GetSpriteByName(imageName + "_l_leg_lower_" + pantsColourKey);
		mR_Leg_Upper.sprite = tSpriteController.GetSpriteByName(imageName + "_r_leg_upper_" + pantsColourKey);
		mR_Leg_Lower.sprite = tSpriteController.GetSpriteByName(imageName + "_r_leg_lower_" + pantsColourKey);
	}
}
