/*
 * Checks the dining hall in play: guests order, eat, pay and leave, the guest count follows food
 * stock, fever and a buff, and the food stand is laid out from chef stock. It also covers staff
 * walking and paying rewards, staff costumes, hiring staff, and lucky boxes. Most tests start from
 * prefs given as "KEY=VALUE" pairs, where "done" skips the tutorial. Assertions then read currency
 * and mission counters through csCashItemInfoManager and csGameInfoController. The properties
 * below fetch their singletons on every read, so they follow the Game built last.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Guests, the food stand, staff, staff costumes, hiring staff, lucky boxes.
public class HallTests
{
    static csGameInfoController Info { get { return csGameInfoController.GetGameInfoController(); } }
    static csCashItemInfoManager Items { get { return csCashItemInfoManager.GetInstance(); } }
    /// <summary>
    /// Gem balance, read fresh on each use so checks before and after a purchase see different
    /// values.
    /// </summary>
    static BigInteger Gems { get { return Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GEM); } }

    [Fact]
    public void GuestsOrderEatPayAndLeave()
    {
        var game = new Game("done");
        game.Run("wait 5");
        csGuestBase first = Game.Play.mGuestController.mGuestContainer[0];
        // Together with the first 5 s this gives 120 s, enough for the first guest to leave. Its
        // destroyed object then compares equal to null under Unity's == rule.
        game.Run("wait 115");
        BigInteger gold = Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GOLD);
        Assert.True(gold > 0);
        // The gold label shows the balance shortened with two decimals, the same format
        // ConvertStringToAlphabet gives.
        Assert.Equal(csStringNumberConverter.ConvertStringToAlphabet(gold, 2), Game.Label("GoldLabel"));
        Assert.True(Items.GetItemCount("CURRENT_MISSION_DAY_TYPE_1") > 0);
        Assert.True(Items.GetItemCount("CURRENT_MISSION_TOTAL_TYPE_1") > 0);
        Assert.True(first == null);
        Assert.NotEmpty(Game.Play.mGuestController.mGuestContainer);

        // The guest picked is one not yet buying, so the touch visibly switches mIsBuying on.
        csGuestBase guest = Game.Play.mGuestController.mGuestContainer.Find(g => !g.mIsBuying);
        guest.Listener("InGameTouch");
        Assert.True(guest.mIsBuying);
    }

    [Fact]
    public void AGuestsOrderTakesStockAndPaysPriceTimesPortions()
    {
        // chef_02 is hired into slot 1 and chef_01 holds 50 foods. Today's date keeps the day
        // counters from being reset by a day change.
        var game = new Game("CHAR_LEVEL_chef_02=1", "Chef_Slot_Index_1=chef_02", "FOOD_COUNT_chef_01=50", "CURRENT_DAY_STRING=" + System.DateTime.Now.ToString("yyyy-MM-dd"));
        game.Run("wait 0.1");
        csGuestController guests = Game.Play.mGuestController;
        guests.CreateTutorialGuest();
        csGuestBase guest = guests.mGuestContainer[0];
        // Clearing the tutorial flag makes the directly created guest order like a normal guest.
        guest.mIsTutorialCharacter = false;

        // 1 + two chefs + one staff member: 4 or 5 portions.
        int portions = guest.GetEnableEatingFood();
        Assert.InRange(portions, 4, 5);

        // A touch prefers the chef with stock.
        guest.TryToWantEat(true);
        // The drop in chef_01's stock is the number of portions eaten, e.g. 50 to 45 gives 5.
        BigInteger eaten = new BigInteger(50) - Info.GetFoodCount("chef_01");
        Assert.InRange(int.Parse(eaten.ToString()), 4, 5);
        game.Run("wait 1.5");
        // Gold paid is portions times 10, so 5 portions pay 50, and the day mission counter goes
        // up once per order.
        Assert.Equal(eaten * 10, Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GOLD));
        Assert.Equal(new BigInteger(1), Items.GetItemCount("CURRENT_MISSION_DAY_TYPE_1"));
        game.Run("wait 1");
        Assert.False(guest.mIsBuying);

        // With no stock at all the guest waits a moment and walks on unpaid.
        Info.SubFoodCount("chef_01", Info.GetFoodCount("chef_01"));
        guest.TryToWantEat(true);
        game.Run("wait 1");
        Assert.False(guest.mIsBuying);
        // Gold is still the amount from the first order.
        Assert.Equal(eaten * 10, Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GOLD));
    }

    [Fact]
    public void GuestCountFollowsFoodFeverAndTheGuestBuff()
    {
        // The Game is not kept, because every check below goes through the static accessors.
        new Game("FOOD_COUNT_chef_01=1500").Run("wait 0.1");
        csGuestController guests = Game.Play.mGuestController;
        guests.RepeatDefaultCount();
        // Worked counts: 1500 foods give 7 guests, 2500 give 10, and 500 left after taking 2000
        // give 2.
        Assert.Equal(7, guests.mDefaultCount);
        Assert.Equal(7, guests.GetCurrentGuestCount());
        Info.AddFoodCount("chef_01", 1000);
        guests.RepeatDefaultCount();
        Assert.Equal(10, guests.mDefaultCount);
        Info.SubFoodCount("chef_01", 2000);
        guests.RepeatDefaultCount();
        Assert.Equal(2, guests.mDefaultCount);

        // With the default count forced to 5, the guest buff gives 8 and adding fever gives 10. A
        // default of 0 under both still gives 2.
        guests.mDefaultCount = 5;
        csPlayerSecure.GetInstance().SetString("BUFF_STATE_BuffType_Guest", "Y");
        Assert.Equal(8, guests.GetCurrentGuestCount());
        Game.Play.SettingFeverMove(true);
        Assert.Equal(10, guests.GetCurrentGuestCount());
        guests.mDefaultCount = 0;
        Assert.Equal(2, guests.GetCurrentGuestCount());
    }

    [Fact]
    public void StandShowsEachChefWithStockAlternatingUpperAndLower()
    {
        // chef_02 and chef_05 have stock and chef_03 has none. So only two items go into FoodGrid,
        // and their count pivots sit at +60 and -60.
        new Game("FOOD_COUNT_chef_02=5", "FOOD_COUNT_chef_05=1500").Run("wait 0.1");
        Assert.Equal("FoodGrid", Game.Find("FoodItem02").transform.parent.name);
        Assert.Equal(60f, Game.Get<csFoodItem>("FoodItem02").mCountPivot.transform.localPosition.y);
        Assert.Equal(-60f, Game.Get<csFoodItem>("FoodItem05").mCountPivot.transform.localPosition.y);
        Assert.Null(Game.Find("FoodItem03"));
        // 1500 shortens to "1.5A" on the count label, since 1000 reads as "1A".
        Assert.Equal("1.5A", Game.Get<csFoodItem>("FoodItem05").mItemCountBase.transform.GetChild(0).GetComponent<UILabel>().text);
        Assert.Equal("chef_05_01", Game.Get<csFoodItem>("FoodItem05").mSpriteRenderer.sprite.name);
    }

    [Fact]
    public void ManagerSuggestsHiringStaffOnceFoodPilesUp()
    {
        // 2500 foods and 181 s of play lead the manager to show LO_18; confirming then opens the
        // employee popup.
        var game = new Game("FOOD_COUNT_chef_01=2500");
        game.Run("wait 181");
        Assert.Equal(LO.String("LO_18"), Game.Label("ManagerLabel"));
        game.Run("click PopupController ButtonActionConfirm");
        Assert.Equal("PopupEmpoloyee", Game.Play.mPopupController.mCurrentShowedObject.name);

        // Under 2000 foods it only checks again later; seven staff need no hint.
        new Game("FOOD_COUNT_chef_01=100").Run("wait 0.1");
        // Called directly so the result does not depend on the scheduled timer.
        Game.Play.mStandFoodController.CheckPlayerEmpStaff();
        Assert.Null(Game.Play.mPopupController.mCurrentShowedObject);
        Assert.True(Game.Play.mStandFoodController.IsInvoking("CheckPlayerEmpStaff"));
        var prefs = new List<string> { "FOOD_COUNT_chef_01=2500" };
        // Adds emp_01 to emp_07 at level 1, making seven staff.
        for (int i = 1; i <= 7; i++) prefs.Add("CHAR_LEVEL_emp_0" + i + "=1");
        new Game(prefs.ToArray()).Run("wait 0.1");
        Game.Play.mStandFoodController.CheckPlayerEmpStaff();
        Assert.Null(Game.Play.mPopupController.mCurrentShowedObject);
    }

    [Fact]
    public void StaffWalkTheHallAndOpenTheirInfo()
    {
        var game = new Game("done");
        game.Run("wait 0.1");
        Vector3 start = Game.Find("emp_01").transform.localPosition;
        game.Run("wait 5");
        // Five seconds of walking should have moved emp_01 along x.
        Assert.NotEqual(start.x, Game.Find("emp_01").transform.localPosition.x);
        Assert.Equal("staff_01_head_normal", Game.Get<csEmpCostumeBase>("emp_01").mHead.sprite.name);
        // Tapping the staff member opens the info popup filled with that staff member's name.
        game.Run("tap emp_01");
        Assert.Equal("PopupStaffInfo", Game.Play.mPopupController.mCurrentShowedObject.name);
        Assert.Equal(LO.String("LO_EMP_NAME_01"), Game.Label("NameLabel"));
    }

    [Fact]
    public void StaffRewardsByKeyPayOnAClickOrAfterTwentySeconds()
    {
        // emp_01 is there without prefs. emp_02 and emp_03 are hired at level 1 so each reward
        // kind can be started by key.
        var game = new Game("CHAR_LEVEL_emp_02=1", "CHAR_LEVEL_emp_03=1");
        game.Run("wait 0.1");
        Game.Get<csEmpBase>("emp_01").InvokingTypeEmp_01();
        // emp_01's reward shows the gem sprite, and claiming it adds 1 gem and destroys the reward
        // object.
        Assert.Equal("Ui_Money_Dia", Game.Get<csPopStaffGetReward>("RewardToStaff(Clone)").mRewardSprite.spriteName);
        game.Run("click RewardToStaff(Clone) ButtonActionData");
        Assert.Equal(new BigInteger(1), Gems);
        Assert.True(Game.Get<csEmpBase>("emp_01").mRewardInfoObject == null);

        Game.Get<csEmpBase>("emp_02").InvokingTypeEmp_02();
        // Left unclaimed, emp_02's reward pays 40 gold once 20 s have passed.
        game.Run("wait 20.1");
        Assert.Equal(new BigInteger(40), Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GOLD));

        // emp_03's reward reads "2", and claiming it adds 2 honor.
        Game.Get<csEmpBase>("emp_03").InvokingTypeEmp_03();
        Assert.Equal("2", Game.Label("RewardLabel"));
        game.Run("click RewardToStaff(Clone) ButtonActionData");
        Assert.Equal(new BigInteger(2), Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_HONOR));
    }

    [Fact]
    public void StaffCostumePieceShowsGoldInTheHallAndThePortrait()
    {
        // 20 gems and costume cell 2 leave 5 gems, so the piece costs 15.
        var game = new Game("done", "CASH_GEM=20");
        game.Run("wait 0.1", "click emp_01 ButtonActionCharacter", "click StaffCostumeCell2 ButtonActionPurchase");
        Assert.Equal(new BigInteger(5), Gems);
        csEmpCostumeBase costume = Game.Get<csEmpCostumeBase>("emp_01");
        Assert.Equal("staff_01_body_gold", costume.mBody.sprite.name);
        // Only the body changes to gold: the arm keeps its normal sprite, and the portrait in the
        // info popup follows the hall sprite.
        Assert.Equal("staff_01_l_arm_upper_normal", costume.mL_Arm_Upper.sprite.name);
        Assert.Equal("staff_01_body_gold", Game.Play.mPopupController.mPopupStaffInfo.mCostumeController.mBody.spriteName);
        Assert.True(Game.Get<csStaffCostumeCell>("StaffCostumeCell2").mPurchasedInfoBase.activeSelf);
    }

    [Fact]
    public void EmployeePopupHiresLockedStaffForGemsAndTheBadgeFollows()
    {
        var game = new Game("done", "CASH_GEM=15");
        game.Run("wait 0.1");
        // The new staff badge is on at start, before anyone is hired.
        Assert.True(Game.Play.mBottomController.mBadgeNewStaff.activeSelf);
        game.Run("click PopupController ShowPopupEmpoloyee");
        Assert.Equal(8, Game.Play.mPopupController.mEmpoloyeeGrid.transform.childCount);
        // The grid lists 8 staff, and emp_02's label is its name followed by its price of 10.
        Assert.Equal(LO.String("LO_EMP_NAME_02") + " 10", Game.Label("emp_02"));

        game.Run("click PopupController ButtonActionHireStaff emp_02", "wait 1");
        Assert.Equal(new BigInteger(5), Gems);
        Assert.NotNull(Game.Get<csEmpBase>("emp_02"));
        // After hiring, 2 staff are available and the badge goes off.
        Assert.Equal(2, csStaffController.GetStaffController().GetCurrentEnableStaffCount());
        Assert.False(Game.Play.mBottomController.mBadgeNewStaff.activeSelf);

        // With 5 gems left, emp_03 is not hired: the gems are unchanged and its level stays 0.
        game.Run("click PopupController ButtonActionHireStaff emp_03");
        Assert.Equal(new BigInteger(5), Gems);
        Assert.Equal(new BigInteger(0), Info.GetCharLevel("emp_03"));
    }

    [Fact]
    public void LuckyBoxesComeThreeAtMostAndATapOpensOne()
    {
        var game = new Game("done");
        game.Run("wait 0.1");
        csUpdateController update = csUpdateController.GetUpdateController();
        // Fifty tries still leave only 3 boxes.
        for (int i = 0; i < 50; i++) update.TryToCreateLuckyBox();
        Assert.Equal(3, update.mLuckyBoxContainer.Count);

        game.Run("tap LuckyBox(Clone)");
        Assert.Equal(2, update.mLuckyBoxContainer.Count);
        BigInteger honor = Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_HONOR);
        // Opening a box removes it from the container and pays 1 to 3 in gems and honor together.
        // It also counts once toward the type 4 day and total missions.
        Assert.InRange(int.Parse((Gems + honor).ToString()), 1, 3);
        Assert.Equal(Gems.ToString(), Game.Label("GemLabel"));
        Assert.Equal(honor.ToString(), Game.Label("HonorLabel"));
        Assert.Equal(new BigInteger(1), Items.GetItemCount("CURRENT_MISSION_DAY_TYPE_4"));
        Assert.Equal(new BigInteger(1), Items.GetItemCount("CURRENT_MISSION_TOTAL_TYPE_4"));

        // Without "done" the game is in tutorial mode, and here the fifty tries create no box at
        // all.
        new Game().Run("wait 0.1");
        for (int i = 0; i < 50; i++) csUpdateController.GetUpdateController().TryToCreateLuckyBox();
        Assert.Empty(csUpdateController.GetUpdateController().mLuckyBoxContainer);
    }
}
