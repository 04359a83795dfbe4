/*
 * Keeps a list of at most five timed delivery offers, each a string dictionary. Start schedules a
 * roll every 60 seconds (the first after 5 seconds) and a countdown every second. A new offer
 * names one or two employed chefs with counts, a gem or gold reward, a distance and a 300-second
 * lifetime. When an offer expires or is removed by index, the open delivery popup is refreshed;
 * the top UI delivery button is refreshed on every tick and change. Other code reads the list
 * through GetDeleveryData.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;

using UnityEngine;
using UnityEngine.UI;

public class csDeleveryController : MonoBehaviour
{
    /// <summary>
    /// Keys of each entry: CHEF_TYPE_1, CHEF_TYPE_1_COUNT, optionally CHEF_TYPE_2 and
    /// CHEF_TYPE_2_COUNT, then REWARD_TYPE, REWARD, DISTANCE and SEC_COUNT. All values are strings,
    /// and SEC_COUNT is parsed and rewritten every second.
    /// </summary>
    public List<Dictionary<string, string>> mDeleveryContainer = new List<Dictionary<string, string>>();
    private int mMaxEventCount = 5;
    
    public static csDeleveryController GetDeleveryController()
    {
        GameObject gameController = GameObject.Find("PlayGameController");
        return gameController.GetComponent<csDeleveryController>();
    }

    void Start()
    {
        InvokeRepeating("TryToDeleveryEvent", 5f, 60f);
        InvokeRepeating("InvokeRepeatSecCount", 1f, 1f);

        RefreshPopupButton();
    }

    public void InvokeRepeatSecCount()
    {
        // Expired indices are gathered in ascending order and then removed from last to first, so
        // earlier removals don't shift later ones. For example, expired [1, 3] removes 3 first,
        // then 1.
        List<int> removeReservedIndex = new List<int>();

        for (int i = 0; i < mDeleveryContainer.Count; i++)
        {
            Dictionary<string, string> data = mDeleveryContainer[i];
            string curCount = data["SEC_COUNT"];
            int nCurCount = int.Parse(curCount);
            
            nCurCount--;
            // An entry at "1" is removed on the next tick without being written back.
            if (nCurCount <= 0)
            {
                removeReservedIndex.Add(i);
            }
            else
            {
                data["SEC_COUNT"] = nCurCount.ToString();
            }
        }

        if (removeReservedIndex.Count > 0)
        {
            while (removeReservedIndex.Count != 0)
            {
                int removeIndex = removeReservedIndex[removeReservedIndex.Count - 1];
                removeReservedIndex.RemoveAt(removeReservedIndex.Count - 1);
                mDeleveryContainer.RemoveAt(removeIndex);
            }

            // The popup is refreshed only when something was removed; the button is refreshed on
            // every tick.
            RefreshPopupState();
        }

        RefreshPopupButton();
    }

    void Update()
    {
    }

    public void TryToDeleveryEvent()
    {
        // The cap is checked before the roll, so a full list uses no random number.
        if (mDeleveryContainer.Count >= mMaxEventCount)
        {
            return;
        }

        float percent = UnityEngine.Random.Range(0f, 100f);
        float deleveryPercent = csGameInfoController.GetGameInfoController().GetDeleveryPercent();

        // Same scaling as the fever chance: a stored 0 gives a 10% chance and 100 gives 20%.
        deleveryPercent = (deleveryPercent / 10f) + 10f;

        if (percent <= deleveryPercent)
        {
            Dictionary<string, string> eventData = CreateDeleveryEvent();
            // Null means no chef is employed, so nothing is added.
            if (eventData == null)
            {
                return;
            }
            mDeleveryContainer.Add(eventData);

            RefreshPopupState();
            RefreshPopupButton();
        }
    }

    public Dictionary<string, string> CreateDeleveryEvent()
    {
        List<string> currentEmployeeChefList = csChefController.GetChefController().GetEmpoloyeeChefList();
        if (currentEmployeeChefList.Count == 0)
        {
            return null;
        }

        Dictionary<string, string> resultContainer = new Dictionary<string, string>();

        // With one chef only CHEF_TYPE_1 is set. Otherwise the first pick is removed from the list
        // before the second, so the two chefs always differ. Range(1, 4) on ints yields 1 to 3.
        if (currentEmployeeChefList.Count <= 1)
        {
            string chefCode = currentEmployeeChefList[0];

            resultContainer["CHEF_TYPE_1"] = chefCode;
            resultContainer["CHEF_TYPE_1_COUNT"] = UnityEngine.Random.Range(1, 4).ToString();
        }
        else
        {
            int randomIndex = UnityEngine.Random.Range(0, currentEmployeeChefList.Count);
            resultContainer["CHEF_TYPE_1"] = currentEmployeeChefList[randomIndex];
            currentEmployeeChefList.RemoveAt(randomIndex);
            resultContainer["CHEF_TYPE_1_COUNT"] = UnityEngine.Random.Range(1, 4).ToString();

            randomIndex = UnityEngine.Random.Range(0, currentEmployeeChefList.Count);
            resultContainer["CHEF_TYPE_2"] = currentEmployeeChefList[randomIndex];
            resultContainer["CHEF_TYPE_2_COUNT"] = UnityEngine.Random.Range(1, 4).ToString();
            currentEmployeeChefList.RemoveAt(randomIndex);
        }

        // Range(0, 2) on ints yields 0 or 1, an even split between gem and gold.
        int percent = UnityEngine.Random.Range(0, 2);
        if (percent == 0)
        {
            resultContainer["REWARD_TYPE"] = "GEM";
            resultContainer["REWARD"] = GetRewardGem().ToString();
        }
        else
        {
            resultContainer["REWARD_TYPE"] = "GOLD";

            //검색 후 결과값으로 계산 중 반환
            BigInteger result = GetRewardGold(resultContainer) * UnityEngine.Random.Range(30, 61);
           
            resultContainer["REWARD"] = result.ToString();
        }

        // The int overload of Range yields 1 or 2, so DISTANCE is "1.00" or "2.00" under N2
        // formatting, with a culture-dependent decimal separator.
        float value = UnityEngine.Random.Range(1, 3);
        resultContainer["DISTANCE"] = value.ToString("N2");

        // Lifetime in seconds, counted down by InvokeRepeatSecCount.
        resultContainer["SEC_COUNT"] = "300";

        return resultContainer;
    }

    /// <summary>
    /// Range(0, 20) has 20 equal outcomes. 0 gives 7 gems (5%), 1–2 give 6 (10%), 3–5 give 5 (15%),
    /// 6–9 give 4 (20%) and 10–19 give 3 (50%).
    /// </summary>
    private int GetRewardGem()
    {
        int randValue = UnityEngine.Random.Range(0, 20);
        if (randValue == 0)
        {
            return 7;
        }
        else if (randValue >= 1 && randValue <= 2)
        {
            return 6;
        }
        else if (randValue >= 3 && randValue <= 5)
        {
            return 5;
        }
        else if (randValue >= 6 && randValue <= 9)
        {
            return 4;
        }

        return 3;
    }

    /// <summary>
    /// Parses each chef's total food price as a base-10 string. It returns the larger of the two
    /// prices, not their sum, or the single chef's price.
    /// </summary>
    private BigInteger GetRewardGold(Dictionary<string, string> container)
    {
        string chef1 = container["CHEF_TYPE_1"];
        string price1 = csGameInfoController.GetGameInfoController().GetFoodTotalPrice(chef1);
        BigInteger bPrice1 = new BigInteger(price1, 10);

        if (container.ContainsKey("CHEF_TYPE_2") == true)
        {
            string chef2 = container["CHEF_TYPE_2"];
            string price2 = csGameInfoController.GetGameInfoController().GetFoodTotalPrice(chef2);
            BigInteger bPrice2 = new BigInteger(price2, 10);

            if (bPrice1 > bPrice2)
            {
                return bPrice1;
            }
            else
            {
                return bPrice2;
            }
        }
        else
        {
            return bPrice1;
        }
    }

    public List<Dictionary<string, string>> GetDeleveryData()
    {
        return mDeleveryContainer;
    }

    public void RefreshPopupState()
    {
        // Only a shown popup that carries csPopupDeleveryController is refreshed; any other popup
        // is left alone.
        GameObject curObject = csPlayGameController.GetPlayGameController().mPopupController.mCurrentShowedObject;

        if (curObject == null)
        {
            return;
        }

        csPopupDeleveryController delScript = curObject.GetComponent<csPopupDeleveryController>();

        if (delScript != null)
        {
            delScript.RefreshDeleveryList();
        }
    }

    public void RefreshPopupButton()
    {
        if (mDeleveryContainer.Count > 0)
        {
            csPlayGameController.GetPlayGameController().mTopUIController.RefreshDeleveryButton(true);
        }
        else
        {
            csPlayGameController.GetPlayGameController().mTopUIController.RefreshDeleveryButton(false);
        }
    }

    public void RemoveDeleveryIndex(int _index)
    {
        // An index at or past the end is ignored, but the button is still refreshed.
        if (mDeleveryContainer.Count > _index)
        {
            mDeleveryContainer.RemoveAt(_index);
            RefreshPopupState();
        }

        RefreshPopupButton();
    }
}
