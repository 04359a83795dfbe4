/*
 * Manages the chef slots. It reads which chef sits in each slot from csPlayerSecure keys
 * "Chef_Slot_Index_<i>", sets each slot's state and maps chef keys to slot objects. Every 60
 * seconds it rolls for fever mode. Start runs RefreshChefPurchaseState first, and lookups through
 * mChefForDic only work after that, because the dictionary is filled there. Fever mode, whether
 * rolled or forced, is always switched off by an Invoke of SetFeverModeDisable 10 seconds later.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Mail;

using UnityEngine;
using UnityEngine.UI;

public class csChefController : MonoBehaviour
{
    /// <summary>
    /// Chooses what RefreshChefState refreshes. ChefRefreshType_ALL also refreshes costumes. Every
    /// other value refreshes only chef info, so Costume and Ability act the same here.
    /// </summary>
    public enum ChefRefreshType
    {
        ChefRefreshType_ALL,
        ChefRefreshType_Costume,
        ChefRefreshType_Ability
    }

    /// <summary>
    /// Slot objects in slot order. Index i is paired with the saved key "Chef_Slot_Index_i".
    /// </summary>
    public List<csChefBase> mChefContainer = new List<csChefBase>();
    /// <summary>
    /// Maps a chef key to its slot object. It is filled only by RefreshChefPurchaseState, which
    /// overwrites entries and never removes them.
    /// </summary>
    public Dictionary<string, csChefBase> mChefForDic = new Dictionary<string, csChefBase>();

    /// <summary>
    /// Number of slots that hold a chef, recomputed on each RefreshChefPurchaseState. Guests read
    /// it to size how much they eat.
    /// </summary>
    public int mEnableChefCount = 1;

    void Start()
    {
        RefreshChefPurchaseState();

        // The first fever roll comes 60 seconds after Start, then one roll every 60 seconds.
        InvokeRepeating("FeverRepeater", 60f, 60f);
    }
    
    /// <summary>
    /// Searches the scene by name on every call. If no object named "PlayGameController" exists,
    /// Find returns null and GetComponent throws.
    /// </summary>
    public static csChefController GetChefController()
    {
        GameObject gameController = GameObject.Find("PlayGameController");
        return gameController.GetComponent<csChefController>();
    }

    /// <summary>
    /// _info["INFO"] must hold the slot index as a decimal string; a missing key or bad number
    /// throws. Occupied slots open the info popup and the scoutable slot opens the scout popup.
    /// Disabled slots do nothing.
    /// </summary>
    public void PressChefAction(Dictionary<string, string> _info)
    {
        string indexStr = _info["INFO"];
        csChefBase slotData = mChefContainer[int.Parse(indexStr)];

        if (slotData.mCurrentSlotState == csChefBase.SlotState.SlotState_Ing)
        {
            //정보 보는 팝업 콜
            csPlayGameController.GetPlayGameController().mPopupController.ShowPopupChefInfo(slotData.mCurrentChefKey);
        }
        else if (slotData.mCurrentSlotState == csChefBase.SlotState.SlotState_Enable)
        {
            Debug.Log("PressChefAction2");
            //서칭 팝업 콜
            csPlayGameController.GetPlayGameController().mPopupController.ShowPopupChefScout();
        }
    }

    public void RefreshChefPurchaseState()
    {
        // Makes sure chef_01 is employed. If its level is 0, it is written into slot 0 and raised
        // to level 1 before the slots are read.
        BigInteger chefLevel = csGameInfoController.GetGameInfoController().GetCharLevel("chef_01");
        if (chefLevel == 0)
        {
            csPlayerSecure.GetInstance().SetString("Chef_Slot_Index_0", "chef_01");
            csGameInfoController.GetGameInfoController().AddCharLevel("chef_01", 1);
        }
        
        // checkStr records whether an empty slot has already been seen. Only the first empty slot
        // becomes Enable, and later empty ones become Disable. For example, keys [chef_01, "", "",
        // chef_04] give Ing, Enable, Disable, Ing.
        string checkStr = string.Empty;
        int enableChefCount = 0;

        for (int i = 0; i < mChefContainer.Count; i++)
        {
            csChefBase chef = mChefContainer[i];
            string keyStr = csPlayerSecure.GetInstance().GetString("Chef_Slot_Index_" + i.ToString());

            chef.mCurrentChefKey = keyStr;

            if (keyStr != string.Empty)
            {
                chef.SettingSlotState(csChefBase.SlotState.SlotState_Ing);
                mChefForDic[keyStr] = chef;

                // The pot sprite is shown only for occupied slots.
                chef.mPotSpriteRenderer.gameObject.SetActive(true);
                enableChefCount++;
            }
            else
            {
                if (checkStr != "N")
                {
                    checkStr = "N";
                    chef.SettingSlotState(csChefBase.SlotState.SlotState_Enable);
                }
                else
                {
                    chef.SettingSlotState(csChefBase.SlotState.SlotState_Disable);
                }

                chef.mPotSpriteRenderer.gameObject.SetActive(false);
            }
        }

        mEnableChefCount = enableChefCount;

        // Refreshes info and costume for every slot, using the default arguments.
        RefreshChefState();
    }

    /// <summary>
    /// Each chef has a fixed slot taken from its number. For example, "chef_03" gives 3 - 1 = 2, so
    /// "Chef_Slot_Index_2". int.Parse throws if the text left after removing "chef_" is not a
    /// number.
    /// </summary>
    public string GetEmptyChefIndex(string _chef)
    {
        int currentIndex = int.Parse(_chef.Replace("chef_", string.Empty)) - 1;
        return "Chef_Slot_Index_" + (currentIndex).ToString();
    }

    /// <summary>
    /// Writes the chef into its fixed slot, overwriting whatever was saved there. It does not
    /// update slot states, so callers need RefreshChefPurchaseState to see the change.
    /// </summary>
    public bool AddChefSlot(string _chef)
    {
        string emptyIndex = GetEmptyChefIndex(_chef);

        if (emptyIndex != string.Empty)
        {
            csPlayerSecure.GetInstance().SetString(emptyIndex, _chef);
            return true;
        }

        return false;
    }

    /// <summary>
    /// With "ALL" every slot is refreshed. Otherwise only the slot mapped to _chef is refreshed,
    /// and unknown keys are ignored.
    /// </summary>
    public void RefreshChefState(string _chef = "ALL", ChefRefreshType _type = ChefRefreshType.ChefRefreshType_ALL)
    {
        if (_chef == "ALL")
        {
            foreach (csChefBase chef in mChefContainer)
            {
                chef.RefreshChefInfo();
                
                if (_type == ChefRefreshType.ChefRefreshType_ALL)
                {
                    chef.RefresCostumeState();
                }
            }
        }
        else
        {
            if (mChefForDic.ContainsKey(_chef))
            {
                csChefBase chef = mChefForDic[_chef];
                chef.RefreshChefInfo();

                if (_type == ChefRefreshType.ChefRefreshType_ALL)
                {
                    chef.RefresCostumeState();
                }
            }
        }
    }

    /// <summary>
    /// Returns null for a key that RefreshChefPurchaseState has not mapped.
    /// </summary>
    public csChefBase GetChefFromName(string _chef)
    {
        if (mChefForDic.ContainsKey(_chef))
        {
            csChefBase chef = mChefForDic[_chef];
            return chef;
        }

        return null;
    }

    public void RefreshChefFeverState()
    {
        foreach (csChefBase chef in mChefContainer)
        {
            chef.ChefFeverStateAnim();
        }
    }

    /// <summary>
    /// Walks chef_01 up to CURRENT_PLAYER_CHEF_MAX_COUNT, zero-padded to two digits (7 gives
    /// "chef_07"). It keeps chefs whose level is not 0, in ascending order. Delivery events and
    /// guests pick from this list.
    /// </summary>
    public List<string> GetEmpoloyeeChefList()
    {
        List<string> chefContainer = new List<string>();

        for (int i = 1; i <= csStringUtill.CURRENT_PLAYER_CHEF_MAX_COUNT; i++)
        {
            string chefCode = "chef_" + i.ToString().PadLeft(2, '0');
            BigInteger level = csGameInfoController.GetGameInfoController().GetCharLevel(chefCode);

            if (level != 0)
            {
                chefContainer.Add(chefCode);
            }
        }

        return chefContainer;
    }

    public void FeverRepeater()
    {
        csPlayGameController curPlayController = csPlayGameController.GetPlayGameController();

        // No roll happens during the tutorial, while any popup is shown, or while fever is already
        // on.
        if (curPlayController.mIsTutorialMode == true)
        {
            return;
        }

        if (curPlayController.mPopupController.mCurrentShowedObject != null)
        {
            return;
        }

        bool isFeverMode = curPlayController.GetIsFeverMode();
        if (isFeverMode == true)
        {
            return;
        }

        float percent = UnityEngine.Random.Range(0f, 100f);
        float feverPercent = csGameInfoController.GetGameInfoController().GetFeverPercent();

        // Turns the stored value into a chance in percent. For example, 50 gives 50/10 + 10 = 15,
        // so a roll in [0,100] of 15 or less, about 15%, starts fever. A stored 0 still gives 10%.
        feverPercent = (feverPercent / 10f) + 10f;

        if (percent <= feverPercent)
        {
            //fever 상태로 변경 호출
            csUpdateController.GetUpdateController().AddMissionCount(csUpdateController.UpdateMissionType.UpdateMissionType_Total_3, 1);

            csPlayGameController.GetPlayGameController().SettingFeverMove(true);
            //10초 후에 끝나는 체크를 해줘야함
            Invoke("SetFeverModeDisable", 10f);
        }
    }

    /// <summary>
    /// Starts fever on demand. Unlike FeverRepeater, it skips the tutorial and popup checks and
    /// does only the already-in-fever check. It counts the same mission as a rolled fever.
    /// </summary>
    public void FeverModeCompulsion()
    {
        csPlayGameController curPlayController = csPlayGameController.GetPlayGameController();

        bool isFeverMode = curPlayController.GetIsFeverMode();
        if (isFeverMode == true)
        {
            return;
        }

        csUpdateController.GetUpdateController().AddMissionCount(csUpdateController.UpdateMissionType.UpdateMissionType_Total_3, 1);

        csPlayGameController.GetPlayGameController().SettingFeverMove(true);
        //10초 후에 끝나는 체크를 해줘야함
        Invoke("SetFeverModeDisable", 10f);
    }

    /// <summary>
    /// Returns the live slot list, not a copy.
    /// </summary>
    public List<csChefBase> GetChefEnableContainer()
    {
        return mChefContainer;
    }

    public void SetFeverModeDisable()
    {
        Debug.Log("SetFeverModeDisable");
        csPlayGameController.GetPlayGameController().SettingFeverMove(false);
    }

    /// <summary>
    /// Value from the last RefreshChefPurchaseState.
    /// </summary>
    public int GetEnableChefCount()
    {
        return mEnableChefCount;
    }
}
