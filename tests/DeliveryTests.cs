/*
 * Each test builds a fresh Game, drives it with scripted commands such as waits, clicks and taps,
 * and then reads fields of the game's components to check what the player would see. Order makes a
 * bare order dictionary, one chef type with count 2, a reward, distance "1.00" and a 300-second
 * countdown by default, so tests can put orders straight into the controller's container instead
 * of waiting for random ones. StartRun adds such an order, opens the list and sends its first row
 * off, then checks the order is used up and no popup is left before returning the run's component.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Delivery orders and the delivery popup; the delivery run.
public class DeliveryTests
{
    static csDeleveryController Orders { get { return csDeleveryController.GetDeleveryController(); } }

    static Dictionary<string, string> Order(string _rewardType, string _reward, string _seconds = "300")
    {
        return new Dictionary<string, string> { ["CHEF_TYPE_1"] = "chef_01", ["CHEF_TYPE_1_COUNT"] = "2", ["REWARD_TYPE"] = _rewardType, ["REWARD"] = _reward, ["DISTANCE"] = "1.00", ["SEC_COUNT"] = _seconds };
    }

    [Fact]
    public void OrdersArriveShowTheButtonAndListWithACountdown()
    {
        var game = new Game("done");
        game.Run("wait 1");
        Assert.False(Game.Play.mTopUIController.mDeleveryButton.activeSelf);
        // A single call may add no order, so it is tried up to 100 times until the container holds
        // one; only then must the button show.
        for (int i = 0; i < 100 && Orders.mDeleveryContainer.Count == 0; i++) Orders.TryToDeleveryEvent();
        Assert.True(Game.Play.mTopUIController.mDeleveryButton.activeSelf);

        game.Run("click TopUI ButtonActionDelevery");
        csDeleveryListItem row = Game.Get<csDeleveryListItem>("DeleveryItem0");
        // The asserts tie chef_01 to the first food: its name with the LO_36 text in the title and
        // icon_food_01_01 on the sprite.
        Assert.Equal("김밥" + LO.String("LO_36"), row.mTitleLabel.text);
        Assert.Equal("icon_food_01_01", row.mItemSprite1.spriteName);
        Assert.Equal(Orders.mDeleveryContainer[0]["DISTANCE"], row.mDistanceLabel.text);
        Assert.False(row.mItemSprite2.gameObject.activeSelf);
        Dictionary<string, string> twoFoods = Order("GEM", "3");
        twoFoods["CHEF_TYPE_2"] = "chef_02";
        twoFoods["CHEF_TYPE_2_COUNT"] = "1";
        // Binding an order that names CHEF_TYPE_2 turns on the second sprite and count, with
        // chef_02 giving icon_food_02_01.
        row.SettingData(twoFoods, 0);
        Assert.True(row.mItemSprite2.gameObject.activeSelf && row.mItemCount2.gameObject.activeSelf);
        Assert.Equal("icon_food_02_01", row.mItemSprite2.spriteName);
        // Rebound to the live order, the row's time label must change within one second and match
        // mCurrentSec in minute format.
        row.SettingData(Orders.mDeleveryContainer[0], 0);
        string shown = row.mTimeLabel.text;
        game.Run("wait 1");
        Assert.NotEqual(shown, row.mTimeLabel.text);
        Assert.Equal(csStringUtill.GetChangeToTimeStringWithMinute(row.mCurrentSec), row.mTimeLabel.text);
    }

    [Fact]
    public void OrdersNameDifferentChefsCapAtFiveAndExpire()
    {
        var game = new Game("done", "CHAR_LEVEL_chef_02=1", "Chef_Slot_Index_1=chef_02");
        game.Run("wait 0.1");
        for (int i = 0; i < 20; i++)
        {
            Dictionary<string, string> order = Orders.CreateDeleveryEvent();
            Assert.NotEqual(order["CHEF_TYPE_1"], order["CHEF_TYPE_2"]);
            Assert.Equal("300", order["SEC_COUNT"]);
            // Gem rewards fall in 3 to 7; others in 1200 to 2400, that is 40 times 30 to 40 times
            // 60.
            if (order["REWARD_TYPE"] == "GEM") Assert.InRange(int.Parse(order["REWARD"]), 3, 7);
            else Assert.InRange(int.Parse(order["REWARD"]), 40 * 30, 40 * 60);
        }

        for (int i = 0; i < 5; i++) Orders.mDeleveryContainer.Add(Order("GEM", "3"));
        // With five orders already held, 50 more tries add none: five is the cap.
        for (int i = 0; i < 50; i++) Orders.TryToDeleveryEvent();
        Assert.Equal(5, Orders.mDeleveryContainer.Count);

        Orders.mDeleveryContainer.Clear();
        // An order with a 2-second countdown is gone after 2.1 seconds, and with no orders left
        // the button hides.
        Orders.mDeleveryContainer.Add(Order("GEM", "3", "2"));
        game.Run("wait 2.1");
        Assert.Empty(Orders.mDeleveryContainer);
        Assert.False(Game.Play.mTopUIController.mDeleveryButton.activeSelf);
    }

    static csMinigameDelivery StartRun(Game _game, string _rewardType, string _reward)
    {
        _game.Run("wait 0.1");
        Orders.mDeleveryContainer.Add(Order(_rewardType, _reward));
        _game.Run("click TopUI ButtonActionDelevery", "click DeleveryItem0 ButtonActionGoDelevery");
        Assert.Empty(Orders.mDeleveryContainer);
        Assert.Null(Game.Play.mPopupController.mCurrentShowedObject);
        return Game.Get<csMinigameDelivery>("MiniGameDelivery(Clone)");
    }

    [Fact]
    public void ARunThatSurvivesTheClockCreditsItsReward()
    {
        var game = new Game("done");
        csMinigameDelivery run = StartRun(game, "GEM", "4");
        Assert.Equal("4", run.mRewardLabel_Gem.text);
        game.Run("wait 8", "tap ButtonUp", "tap ButtonUp");
        Transform player = run.mPlayerObject.transform;
        Assert.Equal(100f, player.localPosition.y);
        Engine.Key(KeyCode.S);
        game.Run("wait 0.03");
        Assert.Equal(0f, player.localPosition.y);
        game.Run("tap ButtonDown", "tap ButtonDown");
        Assert.Equal(-100f, player.localPosition.y);

        // Switching off the player's collider lets the run last its full time without a hit.
        run.mPlayerObject.GetComponent<Collider>().enabled = false;
        AudioSource bike = System.Array.Find(GameObject.Find("SoundDelegater").GetComponents<AudioSource>(), s => s.clip != null && s.clip.name == "Snd_Mini_Bike_1");
        Assert.True(bike.isPlaying);
        game.Run("wait 30");
        Assert.False(bike.isPlaying);
        Assert.Null(Game.Find("MiniGameDelivery(Clone)"));
        Assert.Equal(new BigInteger(4), Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GEM));
        Assert.Equal("4", Game.Label("GemLabel"));

        // A reward of two kinds keeps both base amounts.
        Game.Play.StartMiniGame(new Dictionary<string, string> { ["GOLD"] = "500", ["GEM"] = "2" });
        run = Game.Get<csMinigameDelivery>("MiniGameDelivery(Clone)");
        Assert.Equal("500", run.mRewardLabel_Gold.text);
        Assert.Equal("2", run.mRewardLabel_Gem.text);
        run.mPlayerObject.GetComponent<Collider>().enabled = false;
        game.Run("wait 35");
        // Six gems: the four from the first run plus this run's two.
        Assert.Equal(new BigInteger(6), Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GEM));
    }

    [Fact]
    public void HitsCostHpGoodsAddTheirOffsetAndThreeHitsGiveNothing()
    {
        var game = new Game();
        csMinigameDelivery run = StartRun(game, "GOLD", "500");
        game.Run("wait 8");
        run.StopAllCoroutines();
        Vector3 at = run.mPlayerObject.transform.localPosition;
        csMinigameDeliveryHurdle hurdle = run.mHurdleList[0], goods = run.mGoodsList[0];

        // Each item is switched off and on, put on the player's position for 0.1 seconds, then
        // switched off, so it meets the player once.
        void Meet(csMinigameDeliveryHurdle _item)
        {
            _item.gameObject.SetActive(false);
            _item.gameObject.SetActive(true);
            _item.transform.localPosition = at;
            game.Run("wait 0.1");
            _item.gameObject.SetActive(false);
            game.Run("wait 0.1");
        }

        goods.SetHurdleName("Ui_Icon_Gold");
        Meet(goods);
        // The gold item raises the 500 reward by 10.
        Assert.Equal("510", run.mRewardLabel_Gold.text);
        Meet(hurdle);
        Assert.Equal("2/3", run.mHPLabel.text);
        // Hit points start at 3, so one hit leaves 2/3 on the label and 2/3 of the bar filled.
        Assert.Equal(2f / 3f, run.mHPSprite.fillAmount, 3);
        Meet(hurdle);
        Meet(hurdle);
        Assert.Equal("0/3", run.mHPLabel.text);
        Assert.True(run.mFailedPopupObject.activeSelf);

        game.Run("click MiniGameDelivery(Clone) NoticeGameOver", "wait 1.5");
        Assert.Null(Game.Find("MiniGameDelivery(Clone)"));
        // After three hits the game-over notice closes the run and no gold is credited.
        Assert.Equal(new BigInteger(0), Game.Cash(csCashItemInfoManager.CashStateType.CashStateType_GOLD));
    }
}
