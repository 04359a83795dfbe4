/*
 * Sets a chef figure's body-part sprites from a chef key by appending fixed part suffixes. It
 * picks gold or normal variants of the hat, ladle and apron from the costume item counts that the
 * game info controller reports for that key. RefreshImages has to run again whenever the key or
 * those counts change, because nothing else here updates the sprites.
 */
using UnityEngine;

public class csChefCharacterUIBase : MonoBehaviour
{
    public UISprite m_c_body;
    public UISprite m_c_head;
    public UISprite c_hat_normal;
    public UISprite m_l_leg;
    public UISprite m_r_leg;
    public UISprite m_l_arm_upper;
    public UISprite m_l_arm_lower;
    public UISprite m_c_ladle_normal;
    public UISprite m_r_arm_upper;
    public UISprite m_r_arm_lower;
    public UISprite m_c_apron_normal;
	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Each sprite name is the key plus a suffix, so key "chef_02" gives "chef_02_body"; the atlas
	/// must hold every such name.
	/// </summary>
	public void RefreshImages( string _chefKey )
	{
        m_c_body.spriteName = _chefKey + "_body";
        m_c_head.spriteName = _chefKey + "_head";
        {
	        // A "HAT" count above zero selects the gold hat; zero selects the normal one.
	        BigInteger _itemCount = csGameInfoController.GetGameInfoController().GetCostumeItemCount(_chefKey, "HAT");
	        if (_itemCount > 0)
		        c_hat_normal.spriteName = _chefKey + "_hat_gold";
	        else
		        c_hat_normal.spriteName = _chefKey + "_hat_normal";
	        // Only the hat is resized to its sprite's native pixel size after its name changes.
	        c_hat_normal.MakePixelPerfect();
        }
        m_l_leg.spriteName = _chefKey + "_l_leg";
        m_r_leg.spriteName = _chefKey + "_r_leg";
        m_l_arm_upper.spriteName = _chefKey + "_l_arm_upper";
        m_l_arm_lower.spriteName = _chefKey + "_l_arm_lower";
        {
	        BigInteger _itemCount = csGameInfoController.GetGameInfoController().GetCostumeItemCount(_chefKey, "ACC");
	        // The ladle name keeps the "chef_01" prefix for every key, so all chefs share one
	        // ladle pair; only the "ACC" count chooses gold or normal.
	        if (_itemCount > 0)
		        m_c_ladle_normal.spriteName = "chef_01_ladle_gold";
			else
				m_c_ladle_normal.spriteName = "chef_01_ladle_normal";
        }
        m_r_arm_upper.spriteName = _chefKey + "_r_arm_upper";
        m_r_arm_lower.spriteName = _chefKey + "_r_arm_lower";
        {
	        // The apron follows the "SKIRT" item count in the same way.
	        BigInteger _itemCount = csGameInfoController.GetGameInfoController().GetCostumeItemCount(_chefKey, "SKIRT");
	        if (_itemCount > 0)
		        m_c_apron_normal.spriteName = _chefKey + "_apron_gold";
			else
				m_c_apron_normal.spriteName = _chefKey + "_apron_normal";
        }
    }
}
