/*
 * Checks the kitchen: chef slots cooking and how batch size, crits and super mode work. It also
 * covers hiring a chef from the scout popup, buying chef costume pieces with gems, fever rolls,
 * and a chef asking for a missing material that the market then sells. Chef slots are read by
 * index from csChefController's container and stock from csGameInfoController. Several tests call
 * game methods directly to skip waiting on random timers. Since Random is seeded with 7 for each
 * Game, those loops end the same way on every run.
 */
using UnityEngine;
using Xunit;

// Cooking, hiring a chef, chef costumes, fever, materials and the market.
public class KitchenTests
{
    static csGameInfoController Info { get { return csGameInfoController.GetGameInfoController(); } }
    /// <summary>
    /// Index 0 is the first slot.
    /// </summary>
    static csChefBase Slot(int _index) { return csChefController.GetChefController().mChefContainer[_index]; }

    [Fact]
    public void NewGameCooksChef01AndShowsItsFoodOnTheStand()
    {
        var game = new Game();
        // A fresh save holds only chef_01. After 10 s it has stock and its item on the stand, with
        // slot 1 open to buy into and slot 2 hidden.
        game.Run("wait 10");
        Assert.True(Info.GetFoodCount("chef_01") > 0);
        Assert.Equal("FoodGrid", Game.Find("FoodItem01").transform.parent.name);
        Assert.Equal(Info.GetFoodCount("chef_01").ToString(), Game.Label("FoodCountLabel"));
        Assert.Equal(csChefBase.SlotState.SlotState_Ing, Slot(0).mCurrentSlotState);
        Assert.Equal(csChefBase.SlotState.SlotState_Enable, Slot(1).mCurrentSlotState);
        Assert.True(Slot(1).mPlusSprite.activeInHierarchy);
        Assert.False(Slot(2).gameObject.activeSelf);
        Assert.Equal("work", Slot(0).mMainAnimator.mLastTrigger);
    }

    [Fact]
    public void BatchSizeComesFromTheChefsStatsAndACritAddsAnEqualBatch()
    {
        var game = new Game();
        game.Run("wait 0.1");
        csChefBase chef = Slot(0);
        // Stats are "min~max" strings.
        Assert.Equal("3~5", chef.mMakingSpeed);
        Assert.Equal("1~3", chef.mMakingCount);
        // Pinning the count to exactly 2 and the crit chance to 100 makes the batch and its crit
        // predictable.
        chef.mMakingCount = "2~2";
        chef.mCriPercent = "100";
        BigInteger before = Info.GetFoodCount("chef_01");
        chef.MakeFoodDone();
        // The regular batch lands at once with a "+2" label. The crit batch of the same size
        // follows within 0.3 s, so the total is +4.
        Assert.Equal(before + 2, Info.GetFoodCount("chef_01"));
        Assert.Equal("+2", Game.Label("CountLabel"));
        game.Run("wait 0.3");
        Assert.Equal(before + 4, Info.GetFoodCount("chef_01"));
    }

    [Fact]
    public void SuperModeAndFeverSpeedTheChefUp()
    {
        var game = new Game("done", "CHAR_LEVEL_chef_02=1", "Chef_Slot_Index_1=chef_02");
        game.Run("wait 0.1");
        csChefBase chef = Slot(0);
        chef.mSuperPercent = "100";
        // At 100 percent the try always starts super mode, bringing its particle, banner and the
        // chef's head on the banner.
        chef.TryToSuperMode();
        Assert.True(chef.mIsSuperMode);
        Assert.NotNull(Game.Find("SuperModeParticle(Clone)"));
        Assert.True(Game.Play.mSuperModeBanner.activeSelf);
        Assert.Equal("chef_01_head", Game.Play.mSuperModeChefUI.m_c_head.spriteName);
        // Super mode is over by 5.1 s, and the particle and banner are gone with it.
        game.Run("wait 5.1");
        Assert.False(chef.mIsSuperMode);
        Assert.Null(Game.Find("SuperModeParticle(Clone)"));
        Assert.False(Game.Play.mSuperModeBanner.activeSelf);

        // Under fever a chef short of materials still cooks, three times as fast, and uses none.
        csChefBase chef2 = Slot(1);
        Assert.False(chef2.IsEnableWork());
        Game.Play.SettingFeverMove(true);
        // Clearing pending invokes and forcing idle lets TryToWorking start from a known state,
        // free of the chef's own timers.
        chef2.CancelInvoke();
        chef2.mCurrentChefState = csChefBase.ChefState.ChefState_idle;
        chef2.TryToWorking();
        Assert.Equal(csChefBase.ChefState.ChefState_work, chef2.mCurrentChefState);
        // Fever drives the animator at 3, and after 2 s chef_02 has food even without materials.
        Assert.Equal(3f, chef2.mMainAnimator.speed);
        game.Run("wait 2");
        Assert.True(Info.GetFoodCount("chef_02") > 0);
    }

    [Fact]
    public void ScoutPopupHiresAChefThatThenCooks()
    {
        // 1000 gold and 10 of mat_01 let chef_02 be bought and then cook.
        var game = new Game("done", "CASH_GOLD=1000", "mat_01=10");
        game.Run("wait 1", "click PlayGameController PressChefAction INFO=1");
        // The scout grid lists 11 chefs; chef_02 costs 300.
        Assert.Equal(11, Game.Play.mPopupController.mPopupChefScout.mGridContainer.transform.childCount);
        csChefScoutItem item = Game.Get<csChefScoutItem>("chef_02");
        Assert.Equal(LO.String("LO_CHEF_NAME_02"), item.mNameLabel.text);
        Assert.Equal("300", item.mPriceLabel.text);
        game.Run("click chef_02 Listener SkillInfo INFO=1");
        Assert.Equal(LO.String("LO_27"), item.mSkillTitleLabel.text);

        game.Run("click chef_02 ButtonActionPurchase");
        // 1000 - 300 = 700. The chef takes slot 1 and slot 2 opens, and a story message naming the
        // chef appears.
        Assert.Equal(new BigInteger(700), Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GOLD));
        Assert.Equal("chef_02", Slot(1).mCurrentChefKey);
        Assert.Equal(csChefBase.SlotState.SlotState_Enable, Slot(2).mCurrentSlotState);
        Assert.Equal("PopupStoryMessage", Game.Play.mPopupController.mCurrentShowedObject.name);
        Assert.Contains(LO.String("LO_CHEF_NAME_02"), Game.Label("MessageLabel"));
        game.Run("wait 6");
        Assert.True(Info.GetFoodCount("chef_02") > 0);
    }

    [Fact]
    public void TooLittleMoneyHiresNoChef()
    {
        // One gold below chef_02's price of 300.
        var game = new Game("done", "CASH_GOLD=299");
        game.Run("wait 1", "click PlayGameController PressChefAction INFO=1", "click chef_02 ButtonActionPurchase");
        Assert.Equal(new BigInteger(299), Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GOLD));
        Assert.Equal(new BigInteger(0), Info.GetCharLevel("chef_02"));
        Assert.Equal(csChefBase.SlotState.SlotState_Enable, Slot(1).mCurrentSlotState);
        // Nothing changes, and the scout popup stays open.
        Assert.Equal("PopupChefScout", Game.Play.mPopupController.mCurrentShowedObject.name);
    }

    [Fact]
    public void ChefInfoSellsACostumePieceOnceForGems()
    {
        // 12 gems; cell 0 is the hat.
        var game = new Game("done", "CASH_GEM=12");
        game.Run("wait 1", "click PlayGameController PressChefAction INFO=0", "click ChefCostumeCell0 ButtonActionPurchase");
        // The hat costs 5 (12 - 5 = 7). It turns gold in both the popup and the kitchen and speeds
        // chef_01 from "3~5" to "2.5~4.5".
        Assert.Equal(new BigInteger(7), Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GEM));
        Assert.Equal("chef_01_hat_gold", Game.Play.mPopupController.mPopupChefInfo.mCharUIBase.c_hat_normal.spriteName);
        Assert.Equal("chef_01_hat_gold", Game.Get<csChefCostumeController>("ChefSlot0").m_c_hat.sprite.name);
        Assert.Equal("2.5~4.5", Slot(0).mMakingSpeed);

        // An owned piece, or one that costs more gems than there are, buys nothing.
        game.Run("click ChefCostumeCell0 ButtonActionPurchase", "click ChefCostumeCell1 ButtonActionPurchase");
        // The gem balance and both piece counts stay as they were after the first purchase.
        Assert.Equal(new BigInteger(7), Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GEM));
        Assert.Equal(new BigInteger(1), Info.GetCostumeItemCount("chef_01", "HAT"));
        Assert.Equal(new BigInteger(0), Info.GetCostumeItemCount("chef_01", "ACC"));
    }

    [Fact]
    public void FeverComesFromTheRollAndEndsAfterTenSeconds()
    {
        var game = new Game("done");
        game.Run("wait 3");
        // The fever roll is random, so it is repeated up to 100 times until fever starts.
        for (int i = 0; i < 100 && !Game.Play.GetIsFeverMode(); i++) csChefController.GetChefController().FeverRepeater();
        Assert.True(Game.Play.GetIsFeverMode());
        Assert.Equal(new BigInteger(1), csCashItemInfoManager.GetInstance().GetItemCount("CURRENT_MISSION_TOTAL_TYPE_3"));
        Assert.True(Game.Play.mFeverEffect.activeSelf);
        Assert.Equal("dance", Game.Get<csEmpBase>("emp_01").mAnimator.mLastTrigger);
        // Fever counts once toward mission type 3, shows its effect, sets emp_01 dancing and runs
        // every guest at speed 180.
        Assert.All(Game.Play.mGuestController.mGuestContainer, g => Assert.Equal(180f, g.mSpeed));

        // A guest that leaves as fever ends lets every other guest leave fever too.
        game.Run("wait 9.9");
        csGuestBase leaving = Game.Play.mGuestController.mGuestContainer[0];
        // At 9.9 s into fever this guest is placed at x 400 and marked as buying. After another
        // 0.2 s fever has ended, and the guest is destroyed.
        leaving.transform.localPosition = new Vector3(400, 0, 0);
        leaving.mIsBuying = true;
        game.Run("wait 0.2");
        Assert.False(Game.Play.GetIsFeverMode());
        Assert.False(Game.Play.mFeverEffect.activeSelf);
        Assert.True(leaving == null);
        // Every remaining guest's animator is back at speed 1.
        Assert.All(Game.Play.mGuestController.mGuestContainer, g => Assert.Equal(1f, g.mAnimator.speed));
    }

    [Fact]
    public void NoFeverRollsInTheTutorialOrUnderAPopup()
    {
        // Without "done" the game is in the tutorial, and 100 rolls give no fever.
        new Game().Run("wait 1");
        for (int i = 0; i < 100; i++) csChefController.GetChefController().FeverRepeater();
        Assert.False(Game.Play.GetIsFeverMode());

        // With the chef info popup open, 100 rolls also give no fever.
        new Game("done").Run("wait 1", "click PlayGameController PressChefAction INFO=0");
        for (int i = 0; i < 100; i++) csChefController.GetChefController().FeverRepeater();
        Assert.False(Game.Play.GetIsFeverMode());
    }

    [Fact]
    public void ChefShortOfAMaterialShowsItAndTheMarketSellsIt()
    {
        // chef_02 is hired with no mat_01, so after 2 s it shows the mat_01 bubble and has cooked
        // nothing.
        var game = new Game("CHAR_LEVEL_chef_02=1", "Chef_Slot_Index_1=chef_02", "CASH_GOLD=100");
        game.Run("wait 2");
        Assert.Equal("icon_mat_01", Game.Get<csPopMatInfoBase>("WantMatInfo(Clone)").mIconSprite.spriteName);
        Assert.Equal(new BigInteger(0), Info.GetFoodCount("chef_02"));

        game.Run("click WantMatInfo(Clone) ButtonActionShowMarket");
        Assert.Equal("PopupMaterialMarket", Game.Play.mPopupController.mCurrentShowedObject.name);
        Assert.NotNull(Game.Find("mat_01"));
        // The purchase takes 50 of the 100 gold. Within 7 s chef_02 has cooked from it, mat_01 is
        // below 10 and the bubble is gone.
        game.Run("click PopupController ButtonActionBuyMaterial mat_01", "click PopupController ButtonActionConfirm", "wait 7");
        Assert.Equal(new BigInteger(50), Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GOLD));
        Assert.True(Info.GetFoodCount("chef_02") > 0);
        Assert.True(csCashItemInfoManager.GetInstance().GetItemCount("mat_01") < 10);
        Assert.Null(Game.Find("WantMatInfo(Clone)"));

        // Too little gold buys nothing.
        csPopupController popups = Game.Play.mPopupController;
        // Called directly with 50 gold: gold and the mat_02 count are unchanged.
        popups.ButtonActionBuyMaterial("mat_02");
        Assert.Equal(new BigInteger(50), Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GOLD));
        Assert.Equal(new BigInteger(0), csCashItemInfoManager.GetInstance().GetItemCount("mat_02"));
    }
}
