/*
 * Spawns and holds the guests under its own transform. Start initializes only when
 * "Tutorial_Mode_Done" is "Y". InitGuestController replaces all guests with a random batch, then
 * adds one guest per second while below mMaxCount. Every 5 seconds it recomputes mDefaultCount
 * from total food stock. mMaxCount is derived from mDefaultCount, fever and the guest buff.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class csGuestController : MonoBehaviour
{
    /// <summary>
    /// Counter that cycles guest sprite indices 1 to 17.
    /// </summary>
    private int mIndex;

    public List<csGuestBase> mGuestContainer = new List<csGuestBase>();
    /// <summary>
    /// Target guest count, recomputed by GetCurrentGuestCount.
    /// </summary>
    public int mMaxCount = 10;

    /// <summary>
    /// Base count derived from food stock, 2 to 10 once RepeatDefaultCount has run.
    /// </summary>
    public int mDefaultCount = 1;

    void Start()
    {
        string tutorialDone = csPlayerSecure.GetInstance().GetString("Tutorial_Mode_Done");
        if (tutorialDone == "Y")
        {
            InitGuestController();
        }
        else
        {

        }
    }

    public void RepeatDefaultCount()
    {
        BigInteger totalFood = csGameInfoController.GetGameInfoController().GetFoodTotalCount();
        // One step per 200 food, clamped to 2..10. For example, 1500 gives 7, 300 gives 1 and so
        // 2, and 5000 gives 25 and so 10.
        BigInteger StandardAmount = totalFood / 200;

        if (StandardAmount < 3)
        {
            mDefaultCount = 2;
        }
        else if (StandardAmount > 10)
        {
            mDefaultCount = 10;
        }
        else
        {
            mDefaultCount = int.Parse(StandardAmount.ToString());
        }

        RefreshMemberCount();
    }

    public void InitGuestController()
    {
        RefreshMemberCount();
        mMaxCount = GetCurrentGuestCount();

        while (mGuestContainer.Count != 0)
        {
            csGuestBase guest = mGuestContainer[0];
            mGuestContainer.Remove(guest);
            Destroy(guest.gameObject);
        }

        // Range(1, mMaxCount + 1) gives 1 to mMaxCount inclusive.
        int randomMakeGuest = UnityEngine.Random.Range(1, mMaxCount + 1);

        for (int i = 0; i < randomMakeGuest; i++)
        {
            csGuestBase newGuest = CreateGuest();
            mGuestContainer.Add(newGuest);
        }
        // Adds at most one guest per second until mMaxCount is reached.
        InvokeRepeating("CheckingRepeaterCreate", 0.5f, 1f);

        // The guard keeps repeated initialization from stacking the 5-second repeater.
        if (IsInvoking("RepeatDefaultCount") == false)
        {
            InvokeRepeating("RepeatDefaultCount", 0f, 5f);
        }
    }

    void Update()
    {
    }

    public void CheckingRepeaterRemove()
    {
        if (mGuestContainer.Count > 0)
        {
        
        }
    }

    public void CheckingRepeaterCreate()
    {
        // Surplus guests are never removed here; they leave only by walking past x 360.
        int needCreateCount = mMaxCount - mGuestContainer.Count;
        if(needCreateCount > 0)
        {
            csGuestBase newGuest = CreateGuest();
            mGuestContainer.Add(newGuest);
        }
    }
    
    public void SettingFeverMode(bool _isFever)
    {
        // Goes backwards because turning fever off calls TryToMove, which can remove the guest
        // from this list mid-loop.
        for(int i = mGuestContainer.Count - 1; i >= 0; i--)
        {
            csGuestBase guest = mGuestContainer[i];
            guest.SettingFeverMode(_isFever);
        }
    }

    public void RefreshStaffState()
    {
    }

    public void RefreshStaffStatePurchase()
    {
    }

    public csGuestBase CreateGuest()
    {
        GameObject newGuest = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("GuestBase", "chef");
        newGuest.transform.parent = this.transform;

        float posX = UnityEngine.Random.Range(-1f, 1f);
        float posY = UnityEngine.Random.Range(-180f, 120f);

        if (posX > 0)
        {
            posX = 400f;
        }
        else
        {
            posX = -400f;
        }

        // Every guest spawns at the left edge, x -400, with a random y in [-180, 120] and z equal
        // to y.
        posX = -400f;

        newGuest.transform.localPosition = new Vector3(posX, posY, posY);
        newGuest.transform.localScale = new Vector3(80f, 80f, 0);

        csGuestBase script = newGuest.GetComponent<csGuestBase>();
        // mIndex 0 gives sprite 1, 16 gives 17, and 17 wraps back to 1.
        int idx = (mIndex % 17) + 1;
        mIndex++;
        script.InitCharSprite(idx);

        return script;
    }

    /// <summary>
    /// Places the tutorial guest at the origin and flags it so it neither wanders nor eats unless
    /// forced.
    /// </summary>
    public void CreateTutorialGuest()
    {
        GameObject newGuest = csGameObjectManager.GetInstance().GetGameObjectFromPrefabString("GuestBase", "chef");
        newGuest.transform.parent = this.transform;

        newGuest.transform.localPosition = new Vector3(0f, 0f, 0f);
        newGuest.transform.localScale = new Vector3(80f, 80f, 0);

        csGuestBase script = newGuest.GetComponent<csGuestBase>();
        int idx = (mIndex % 17) + 1;
        mIndex++;
        script.InitCharSprite(idx, true);

        mGuestContainer.Add(script);
    }

    /// <summary>
    /// Called by a guest that has passed x 360; drops it from the list and destroys its object.
    /// </summary>
    public void RemoveGuest(csGuestBase _guestBase)
    {
        mGuestContainer.Remove(_guestBase);
        Destroy(_guestBase.gameObject);
    }

    //버프 상태가 이전과 달라졌는 지 확인해야 할 때 호출 필요
    public void NotifyBuffState()
    {
        bool isGuestBuff = csGameInfoController.GetGameInfoController().IsBuffEnable(csGameInfoController.BuffType.BuffType_Guest);
    }

    /// <summary>
    /// After the tutorial, applies the new target and adds at most one guest at once.
    /// </summary>
    public void RefreshMemberCount()
    {
        mMaxCount = GetCurrentGuestCount();

        string tutorialDone = csPlayerSecure.GetInstance().GetString("Tutorial_Mode_Done");
        if (tutorialDone == "Y")
        {
            CheckingRepeaterCreate();
        }
    }
    
    /// <summary>
    /// Fever doubles mDefaultCount and takes priority over the buff. The buff multiplies by 1.5,
    /// rounded up; otherwise mDefaultCount is used. The result is never below 2. For example, 3
    /// with the buff gives 4.5, so 5, and with fever gives 6.
    /// </summary>
    public int GetCurrentGuestCount()
    {
        bool isGuestBuff = csGameInfoController.GetGameInfoController().IsBuffEnable(csGameInfoController.BuffType.BuffType_Guest);
        bool isFever = csPlayGameController.GetPlayGameController().GetIsFeverMode();

        float resultCount = 0f;

        if(isFever == true)
        {
            resultCount = this.mDefaultCount * 2f;
        }
        else if(isGuestBuff == false)
        {
            resultCount = this.mDefaultCount;
        }
        else
        {
            resultCount = this.mDefaultCount * 1.5f;
        }
        
        int countReuslt = Mathf.CeilToInt(resultCount);

        if (countReuslt < 2)
        {
            countReuslt = 2;
        }

        return countReuslt;
    }

    public void RefreshMaxMemberCount()
    { 
    }
}
