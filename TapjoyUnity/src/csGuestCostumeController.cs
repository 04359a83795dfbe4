/*
 * Gives a guest its look: finds the guest sprite table row for a key such as "guest_05" and
 * assigns the six body-part renderers the sprites named in that row.
 */
using System.Collections.Generic;
using System.Net.Mail;

using UnityEngine;
using UnityEngine.UI;

public class csGuestCostumeController : MonoBehaviour
{
    public SpriteRenderer mBody;
    public SpriteRenderer mHead;
    public SpriteRenderer mL_Arm;
    public SpriteRenderer mR_Arm;
    public SpriteRenderer mL_Leg;
    public SpriteRenderer mR_Leg;

    void Start()
    {
    }

    void Update()
    {
    }
    
    public void SettingSprite(string _key)
    {
        // The row must have all six sprite columns, because the dictionary indexer throws
        // KeyNotFoundException for a missing one.
        Dictionary<string, string> table = csTableManager.GetInstance().GetTableDictionary(csTableManager.TableKey.TableKey_GuestSprites, _key);
        csSpriteController spriteController = csPlayGameController.GetPlayGameController().mSpriteController;

        mBody.sprite = spriteController.GetSpriteByName(table["sprite_body"]);
        mHead.sprite = spriteController.GetSpriteByName(table["sprite_head"]);
        mL_Arm.sprite = spriteController.GetSpriteByName(table["sprite_left_arm"]);
        mR_Arm.sprite = spriteController.GetSpriteByName(table["sprite_right_arm"]);
        mL_Leg.sprite = spriteController.GetSpriteByName(table["sprite_left_leg"]);
        mR_Leg.sprite = spriteController.GetSpriteByName(table["sprite_right_leg"]);
    }
}
