/*
 * Paints a chef's body-part sprites by name from the shared sprite controller. HAT, ACC, SKIRT and
 * GLOVE items select a gold variant when the chef's costume count for them is above zero, else the
 * normal one.
 */
using UnityEngine;

public class csChefCostumeController : MonoBehaviour {

	public SpriteRenderer m_c_body;
	public SpriteRenderer m_c_head;
	public SpriteRenderer m_c_hat;

	public SpriteRenderer m_l_leg;
	public SpriteRenderer m_r_leg;

	public SpriteRenderer m_l_arm_upper;
	public SpriteRenderer m_l_arm_lower;
	public SpriteRenderer m_c_ladle_normal;
	public SpriteRenderer m_r_arm_upper;
	public SpriteRenderer m_r_arm_lower;
	public SpriteRenderer m_c_apron_normal;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Example: "chef_02" with one HAT item gets sprite "chef_02_hat_gold" and otherwise
	/// "chef_02_hat_normal".
	/// </summary>
	public void RefreshImages(string _chefKey)
	{
		csSpriteController tSpriteController = csPlayGameController.GetPlayGameController ().mSpriteController;


		// set image 
		m_c_body.sprite = tSpriteController.GetSpriteByName(_chefKey + "_body");

		BigInteger hatItemPoint = csGameInfoController.GetGameInfoController().GetCostumeItemCount (_chefKey, "HAT");
		if(hatItemPoint > 0)
		{			
			m_c_hat.sprite = tSpriteController.GetSpriteByName(_chefKey + "_hat_gold");
		}
		else
		{
			m_c_hat.sprite = tSpriteController.GetSpriteByName(_chefKey + "_hat_normal");
		}

		m_c_head.sprite = tSpriteController.GetSpriteByName(_chefKey + "_head");

		BigInteger accItemPoint = csGameInfoController.GetGameInfoController().GetCostumeItemCount (_chefKey, "ACC");
		if(accItemPoint > 0)
		{			
			// The ladle and the pot use "chef_01" sprite names whatever chef key is passed.
			m_c_ladle_normal.sprite = tSpriteController.GetSpriteByName("chef_01_ladle_gold");
		}
		else
		{
			m_c_ladle_normal.sprite = tSpriteController.GetSpriteByName("chef_01_ladle_normal");
		}

		//
		m_l_leg.sprite = tSpriteController.GetSpriteByName(_chefKey + "_l_leg");
		m_r_leg.sprite = tSpriteController.GetSpriteByName(_chefKey + "_r_leg");

		//
		m_l_arm_upper.sprite = tSpriteController.GetSpriteByName(_chefKey + "_l_arm_upper");
		m_l_arm_lower.sprite = tSpriteController.GetSpriteByName(_chefKey + "_l_arm_lower");

		m_r_arm_upper.sprite = tSpriteController.GetSpriteByName(_chefKey + "_r_arm_upper");
		m_r_arm_lower.sprite = tSpriteController.GetSpriteByName(_chefKey + "_r_arm_lower");

		//
		BigInteger pantsItemPoint = csGameInfoController.GetGameInfoController ().GetCostumeItemCount (_chefKey, "SKIRT");
		if (pantsItemPoint > 0) 
		{
			m_c_apron_normal.sprite = tSpriteController.GetSpriteByName(_chefKey + "_apron_gold");
		} 
		else 
		{
			m_c_apron_normal.sprite = tSpriteController.GetSpriteByName(_chefKey + "_apron_normal");
		}

		BigInteger potItemPoint = csGameInfoController.GetGameInfoController ().GetCostumeItemCount (_chefKey, "GLOVE");
		if (potItemPoint > 0) 
		{
			// The pot renderer belongs to the csChefBase on the same object, which is expected to
			// be present.
			this.GetComponent<csChefBase>().mPotSpriteRenderer.sprite = tSpriteController.GetSpriteByName("chef_01_pot_gold");
		} 
		else 
		{
			this.GetComponent<csChefBase>().mPotSpriteRenderer.sprite = tSpriteController.GetSpriteByName("chef_01_pot_normal");
		}
	}
}
