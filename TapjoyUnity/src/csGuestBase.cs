/*
 * One wandering guest. It walks right in random steps, and every 2 seconds, or when touched, tries
 * to eat food stocked by an employed chef. Eating runs as a chain: TryToWantEat, EatFoodItem,
 * EatItem, EatingFoodAnimDone, LikeAnimationDone, then TryToMove. mIsBuying freezes movement and
 * blocks new purchases while the chain runs. Fever mode triples animation speed and cuts every
 * delay to a third. Once a guest passes x 360, its parent csGuestController removes and destroys
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Mail;

using UnityEngine;
using UnityEngine.UI;

public class csGuestBase : csEventListener
{
    public enum GuestState
    {
        GuestState_Idle,
        GuestState_Walk,
        GuestState_Eat,
        GuestState_Like,
        GuestState_Dance,
    }

    public Animator mAnimator;

    /// <summary>
    /// Target in local coordinates. Update moves toward it until within 10 units.
    /// </summary>
    public Vector2 mMoveToPos = Vector2.zero;
    /// <summary>
    /// While false, Update calls TryToMove every frame to pick a new target.
    /// </summary>
    public bool mIsMoving;
    /// <summary>
    /// True from the start of a purchase until LikeAnimationDone. Update does nothing while it is
    /// set.
    /// </summary>
    public bool mIsBuying;
    /// <summary>
    /// Units per second. SettingFeverMode sets it to 180 or 60; 40 holds only until then.
    /// </summary>
    public float mSpeed = 40f;
    /// <summary>
    /// Starts as "default" so the first LEFT or RIGHT call always sets the scale.
    /// </summary>
    public string mDirectionState = "default";

    public GameObject mBalloonPivot;

    public GuestState mGuestState;
    public SpriteRenderer mFoodSprite;

    /// <summary>
    /// Size of the local scale; the sign of x chooses the facing.
    /// </summary>
    private float mScale = 80f;

    private bool mIsFeverMode;

    /// <summary>
    /// Delays in seconds for the eating chain. Fever mode sets each to a third (0.5 to 0.1667, 1 to
    /// 0.3333, 0.75 to 0.25).
    /// </summary>
    private float mIdleDelay = 0.5f;
    private float mEatDelay = 1f;
    private float mLikeDelay = 0.75f;

    /// <summary>
    /// Set by ActionToGoOut. It stops TryToMove from choosing new targets, and TryToWantEat clears
    /// it.
    /// </summary>
    public bool mIsGoOutMode;
    /// <summary>
    /// A tutorial guest never wanders and eats only when forced by a touch.
    /// </summary>
    public bool mIsTutorialCharacter;

    void Start()
    {
        // A random start delay of 2 to 5 seconds spreads the guests' eat rolls apart.
        float delayTime = UnityEngine.Random.Range(2f, 5f);
        InvokeRepeating("StateRepeater", delayTime, 2f);
    }

    public void InitCharSprite(int _index, bool _isTutoGuest = false)
    {
        // Index 5 becomes "guest_05". Fever is applied at once when it is already on, so guests
        // spawned during fever match the others.
        string sIndex = "guest_" + _index.ToString().PadLeft(2, '0');
        csGuestCostumeController cc = gameObject.GetComponent<csGuestCostumeController>();
        cc.SettingSprite(sIndex);

        if (csPlayGameController.GetPlayGameController().GetIsFeverMode() == true)
        {
            SettingFeverMode(true);
        }

        mIsTutorialCharacter = _isTutoGuest;
    }

    public void StateRepeater()
    {
        // Range(0, 10) < 5 gives a 50% chance per tick.
        int curRandom = UnityEngine.Random.Range(0, 10);
        if (curRandom < 5)
        {
            TryToWantEat();
        }
    }

    public override void Listener(string _tag, Dictionary<string, string> _info = null)
    {
        base.Listener(_tag, _info);

        // A touch forces eating, even for tutorial guests.
        if (_tag == "InGameTouch")
        {
            TryToWantEat(true);
        }
    }

    void Update()
    {
        if(mIsBuying == true)
        {
            return;
        }

        if (mIsMoving == false)
        {
            TryToMove();
        }

        // Arrival tolerance is 10 units; once inside it, the guest counts as stopped.
        float dist = Vector2.Distance(transform.localPosition, mMoveToPos);
        if (dist < 10f)
        {
            mIsMoving = false;
            if (mIsGoOutMode == true)
            {
            }
        }
        else
        {
            Vector2 newPos = Vector2.MoveTowards(transform.localPosition, mMoveToPos, Time.deltaTime * mSpeed);
            if (transform.localPosition.x > mMoveToPos.x)
            {
                SetDirectionState("LEFT");
            }
            else
            {
                SetDirectionState("RIGHT");
            }

            // z is kept equal to y as the guest moves.
            transform.localPosition = new Vector3(newPos.x, newPos.y, newPos.y);
        }
    }

    /// <summary>
    /// Each step moves 50 to 100 units right, with a random y in [-180, 120]. For example, from x
    /// 330 the target is 380 to 430, and on arrival the next call sees x above 360 and has the
    /// parent remove the guest.
    /// </summary>
    public void TryToMove()
    {
        if (mIsTutorialCharacter == true)
        {
            return;
        }

        if (mIsGoOutMode == true)
        {
            return;
        }

        SettingAnimState(GuestState.GuestState_Walk);

        Vector3 curPos = transform.localPosition;

        if (curPos.x > 360f)
        {
            csGuestController toController = transform.parent.GetComponent<csGuestController>();
            if (toController != null)
            {
                toController.RemoveGuest(this);
            }
        }
        else
        {
            float posX = UnityEngine.Random.Range(50f, 100f);
            float resultX = curPos.x + posX;

            float posY = UnityEngine.Random.Range(-180f, 120f);

            mMoveToPos = new Vector2(resultX, posY);

            mIsMoving = true;
        }
    }

    /// <summary>
    /// Only freezes the guest; the flag is not cleared here.
    /// </summary>
    public void TryToBuyAnim()
    {
        mIsBuying = true;
    }

    /// <summary>
    /// Repeated calls with the same state are ignored. LEFT uses a positive x scale and RIGHT a
    /// negative one.
    /// </summary>
    public void SetDirectionState(string _state)
    {
        if (mDirectionState == _state)
        { 
            return; 
        }

        mDirectionState = _state;

        if (mDirectionState == "LEFT")
        {
            transform.localScale = new Vector3(mScale, mScale, 1f);
        }
        else if (mDirectionState == "RIGHT")
        {
            transform.localScale = new Vector3(-mScale, mScale, 1f);
        }
    }

    public void ButtonActionCharacter()
    {
        TryToWantEat();
    }

    /// <summary>
    /// Stops the guest by targeting its current position and marks it as buying. A forced request
    /// picks at random among employed chefs with stock, falling back to any employed chef. An
    /// unforced request picks any employed chef.
    /// </summary>
    public void TryToWantEat(bool _compulsion = false)
    {
        if (mIsTutorialCharacter == true && _compulsion == false)
        {
            return;
        }

        if (mIsBuying == true)
        {
            return;
        }

        mMoveToPos = transform.localPosition;
        mIsGoOutMode = false;
        mIsBuying = true;

        List<string> employeeChef = csChefController.GetChefController().GetEmpoloyeeChefList();
        string requestChefItem = string.Empty;
        string requestCategoryItem = string.Empty;
        BigInteger count = 0;

        if (_compulsion == true)
        {
            List<string> chefsWithStock = new List<string>();
            for (int i = 0; i < employeeChef.Count; i++)
            {
                string chefKey = employeeChef[i];
                if (csGameInfoController.GetGameInfoController().GetFoodCount(chefKey) > 0)
                {
                    chefsWithStock.Add(chefKey);
                }
            }

            if (chefsWithStock.Count == 0)
            {
                int requestIndex = UnityEngine.Random.Range(0, employeeChef.Count);
                requestChefItem = employeeChef[requestIndex];
                count = csGameInfoController.GetGameInfoController().GetFoodCount(requestChefItem);
                requestCategoryItem = csGameInfoController.GetGameInfoController().GetFoodKeyFromChef(requestChefItem);
            }
            else
            {
                int requestIndex = UnityEngine.Random.Range(0, chefsWithStock.Count);
                requestChefItem = chefsWithStock[requestIndex];

                requestCategoryItem = csGameInfoController.GetGameInfoController().GetFoodKeyFromChef(requestChefItem);
                count = csGameInfoController.GetGameInfoController().GetFoodCount(requestChefItem);
            }
        }
        else
        {
            int randomValue = UnityEngine.Random.Range(0, employeeChef.Count);
            requestChefItem = employeeChef[randomValue];
            count = csGameInfoController.GetGameInfoController().GetFoodCount(requestChefItem);
            requestCategoryItem = csGameInfoController.GetGameInfoController().GetFoodKeyFromChef(requestChefItem);
        }

        // The balloon icon key is the food key with "chef" replaced by "icon_food".
        string categoryItem = requestCategoryItem.Replace("chef", "icon_food");

        if (count > 0)
        {
            int maxEatedCount = GetEnableEatingFood();
            int eatedCount = 0;

            // Eaten count is stock capped by GetEnableEatingFood. For example, stock 3 with cap 5
            // eats 3, and stock 20 with cap 5 eats 5.
            if (count >= maxEatedCount)
            {
                eatedCount = maxEatedCount;
            }
            else
            {
                // This branch runs only when stock is below an int cap, so the parse fits in int.
                eatedCount = int.Parse(count.ToString());
            }

            //실제 카운트 차감
            csGameInfoController.GetGameInfoController().SubFoodCount(requestChefItem, eatedCount);
            csUpdateController.GetUpdateController().RefreshGameState(csUpdateController.UpdateType.UpdateType_FoodItemList);

            //말풍선 꿈
            ShowWantFoodBalloon(categoryItem, eatedCount.ToString());

            //찍은 아이템 먹는 시간 n초 정도
            SettingAnimState(GuestState.GuestState_Idle);

            StopCoroutine("EatFoodItem");
            // With stock, eating starts with no delay. Without stock, the guest waits mIdleDelay
            // and then EatItem with 0 ends the chain.
            StartCoroutine(EatFoodItem(requestChefItem, 0f, eatedCount));
        }
        else
        {
            //찍은 아이템 없음
            SettingAnimState(GuestState.GuestState_Idle);

            StopCoroutine("EatFoodItem");
            StartCoroutine(EatFoodItem(requestChefItem, mIdleDelay, 0));
        }
    }

    IEnumerator EatFoodItem(string _chefItem, float _delay, int _count)
    {
        yield return new WaitForSeconds(_delay);

        EatItem(_chefItem, _count);
    }

    /// <summary>
    /// A positive count shows the eat animation and food sprite, then pays out after mEatDelay. A
    /// zero count goes straight to LikeAnimationDone with no delay, which frees the guest.
    /// </summary>
    public void EatItem(string _chefItem, int _count)
    {
        if (_count > 0)
        {
            //손님 한명 음식 먹음
            //먹고 있는 중에 다른 손님 붙으면 미션 처리에서 제외 됨
            csUpdateController.GetUpdateController().AddMissionCount(csUpdateController.UpdateMissionType.UpdateMissionType_Day_1, 1);

            //먹는 시간 약 1초 - 이미지 붙이기 - 배불러하는 모션 시간 약 1초
            SettingAnimState(GuestState.GuestState_Eat);

            StopCoroutine("EatingFoodAnimDone");
            SettingEatingFoodSprite(_chefItem);
            StartCoroutine(EatingFoodAnimDone(mEatDelay, true, _count, _chefItem));
        }
        else
        {
            //이거 실행되면 안됨
            StopCoroutine("EatingFoodAnimDone");
            StartCoroutine(EatingFoodAnimDone(0f, false, 0));
        }
    }

    /// <summary>
    /// Payout is the food total price, parsed as base 10, times the eaten count. For example, "120"
    /// times 3 adds 360 gold. CheckFoodPrice receives the same amount.
    /// </summary>
    public IEnumerator EatingFoodAnimDone(float _delay, bool _isEnableEat, BigInteger _count, string _chefKey = "NONE")
    {
        yield return new WaitForSeconds(_delay);

        //골드 정상 지급 처리 후
        //만족함 애니 처리
        if (_isEnableEat == true)
        {
            SettingAnimState(GuestState.GuestState_Like);

            string foodPrice = csGameInfoController.GetGameInfoController().GetFoodTotalPrice(_chefKey);
            BigInteger bFoodPrice = new BigInteger(foodPrice, 10) * _count;

            csCashItemInfoManager.GetInstance().AddItemCountCash(csCashItemInfoManager.CashStateType.CashStateType_GOLD, bFoodPrice, true);
            csGameInfoController.GetGameInfoController().CheckFoodPrice(bFoodPrice);

            csUpdateController.GetUpdateController().AddMissionCount(csUpdateController.UpdateMissionType.UpdateMissionType_Total_1, 1);

            //말풍선 꿈
            if (bFoodPrice > 0)
            {
                ShowGetGoldBalloon(csStringNumberConverter.ConvertStringToAlphabet(bFoodPrice, 2));
            }

            StopCoroutine("LikeAnimationDone");
            StartCoroutine(LikeAnimationDone(mLikeDelay));
        }
        else
        {
            StartCoroutine(LikeAnimationDone(0f));
        }
    }

    /// <summary>
    /// Ends the chain. It clears mIsBuying, advances the tutorial for a tutorial guest, then lets
    /// TryToMove choose the next target.
    /// </summary>
    public IEnumerator LikeAnimationDone(float _delay)
    {
        yield return new WaitForSeconds(_delay);

        mIsBuying = false;

        if (mIsTutorialCharacter == true)
        {
            csSolrofenTutorialController tutorialController = csPlayGameController.GetPlayGameController().mTutorialController;
            tutorialController.ButtonActionNext();
        }

        TryToMove();
    }

    private void ShowGetGoldBalloon(string _reward)
    {
        // Balloons come from the pool and are placed at mBalloonPivot.
        GameObject eatIcon = csPoolingController.GetPoolingController().GetPoolingObject(csPoolingController.PoolingTag.PoolingTag_GetGoldInfoBase);
        eatIcon.GetComponent<csPopGetGoldBase>().SettingData(_reward, mBalloonPivot.transform, 1f, csPopGetGoldBase.CashType.CashType_Gold);
    }

    private void ShowWantFoodBalloon(string _foodKey, string _count)
    {
        GameObject balloon = csPoolingController.GetPoolingController().GetPoolingObject(csPoolingController.PoolingTag.PoolingTag_WantFoodInfoBase);
        balloon.GetComponent<csPopFoodInfoGuest>().SettingData(_foodKey, _count, mBalloonPivot.transform, 1.2f);
    }

    public void SettingAnimState(GuestState _state)
    {
        // Setting the state the guest already has is ignored, so triggers don't fire again.
        if (mGuestState == _state)
        { return; }

        mGuestState = _state;

        if (mGuestState == GuestState.GuestState_Idle)
        {
            mAnimator.SetTrigger("idle");
        }
        else if (mGuestState == GuestState.GuestState_Walk)
        {
            mAnimator.SetTrigger("walk");
        }
        else if (mGuestState == GuestState.GuestState_Eat)
        {
            mAnimator.SetTrigger("eat");
        }
        else if (mGuestState == GuestState.GuestState_Like)
        {
            mAnimator.SetTrigger("like");
        }
        else if (mGuestState == GuestState.GuestState_Dance)
        {
            mAnimator.SetTrigger("dance");
        }
    }

    public void SettingEatingFoodSprite(string _chef)
    {
        string key = csGameInfoController.GetGameInfoController().GetFoodKeyFromChef(_chef);
        mFoodSprite.sprite = csPlayGameController.GetPlayGameController().mSpriteController.GetSpriteByName(key);
    }

    /// <summary>
    /// Fever on clears mIsBuying, stops the guest where it stands, triples animator speed, sets
    /// speed 180 and cuts the delays to a third. Fever off first calls TryToMove, then restores
    /// speed 60 and the normal delays.
    /// </summary>
    public void SettingFeverMode(bool _isFever)
    {
        mIsFeverMode = _isFever;

        if (mIsFeverMode == true)
        {
            mIsBuying = false;
            mMoveToPos = transform.localPosition;

            mAnimator.speed = 3f;
            mSpeed = 180f;

            mIdleDelay = 0.16666667f;
            mEatDelay = 0.33333334f;
            mLikeDelay = 0.25f;
        }
        else
        {
            TryToMove();

            mAnimator.speed = 1f;
            mSpeed = 60f;

            mIdleDelay = 0.5f;
            mEatDelay = 1f;
            mLikeDelay = 0.75f;
        }
    }

    /// <summary>
    /// Ignored during a purchase. It sends the guest toward x 400 with a random y, and go-out mode
    /// keeps TryToMove from replacing that target.
    /// </summary>
    public void ActionToGoOut()
    {
        if (mIsBuying == true)
        {
            return;
        }

        SettingAnimState(GuestState.GuestState_Walk);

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

        posX = 400f;

        mMoveToPos = new Vector2(posX, posY);

        mIsMoving = true;
        mIsGoOutMode = true;
    }

    /// <summary>
    /// The base is 1 + enabled chefs + enabled staff, and the upper bound is base × 1.5 truncated.
    /// Int Range excludes the upper bound. For example, 2 chefs and 1 staff give base 4 and bound
    /// 6, so 4 or 5. A base of 1 gives Range(1, 1), which returns 1.
    /// </summary>
    public int GetEnableEatingFood()
    {
        int baseMultiplier = 1 + csChefController.GetChefController().GetEnableChefCount() + csStaffController.GetStaffController().GetCurrentEnableStaffCount();
        int maximumCount = (int)(baseMultiplier * 1.5f);
        return UnityEngine.Random.Range(baseMultiplier, maximumCount);
    }
}
