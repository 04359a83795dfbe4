/*
 * Checks day change, missions, level, selling food, number formatting, the particle surface and
 * the ad log. The date comes from the game server reached through SOLROFEN_SERVER, so some tests
 * set that address or CURRENT_DAY_STRING in the prefs. Each test builds a fresh Game and reads
 * results through prefs, item counts and labels.
 */
using System;
using UnityEngine;
using Xunit;

// Day change, missions, level, selling food, particles, the ad network.
public class ProgressTests
{
    /// <summary>
    /// Computed once from the local clock, in the same yyyy-MM-dd form the game saves.
    /// </summary>
    static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");
    static csCashItemInfoManager Items { get { return csCashItemInfoManager.GetInstance(); } }
    static csUpdateController Update { get { return csUpdateController.GetUpdateController(); } }

    [Fact]
    public void NewGameSavesTheServersDate()
    {
        new Game().Run("wait 1");
        Assert.Equal(Today, Game.Pref("CURRENT_DAY_STRING"));
    }

    [Fact]
    public void ANewDayResetsDayCountersAndKeepsTotals()
    {
        // A stored day in the past clears the day counter, its reward flag and the TNK offerwall
        // flag. The total counter keeps its value.
        new Game("CURRENT_DAY_STRING=2000-01-01", "CURRENT_MISSION_DAY_TYPE_1=5", "CURRENT_MISSION_DAY_TYPE_1_REWARD=Y",
                 "CURRENT_MISSION_TOTAL_TYPE_1=9", "Offerwall_reported_TNK=Y").Run("wait 1");
        Assert.Equal(new BigInteger(0), Items.GetItemCount("CURRENT_MISSION_DAY_TYPE_1"));
        Assert.Equal(string.Empty, Game.Pref("CURRENT_MISSION_DAY_TYPE_1_REWARD"));
        Assert.Equal(string.Empty, Game.Pref("Offerwall_reported_TNK"));
        Assert.Equal(new BigInteger(9), Items.GetItemCount("CURRENT_MISSION_TOTAL_TYPE_1"));

        // The same day keeps them.
        new Game("CURRENT_DAY_STRING=" + Today, "CURRENT_MISSION_DAY_TYPE_1=5").Run("wait 1");
        Assert.Equal(new BigInteger(5), Items.GetItemCount("CURRENT_MISSION_DAY_TYPE_1"));
    }

    [Fact]
    public void AnAnswerWithAStatusOtherThan1ChangesNothing()
    {
        var game = new Game("CURRENT_DAY_STRING=2000-01-01", "CURRENT_MISSION_DAY_TYPE_1=5");
        // The server address is changed after the Game is built but before the first wait, so the
        // date request goes to another path. The old date and day counter stay.
        Environment.SetEnvironmentVariable("SOLROFEN_SERVER", "http://127.0.0.1:" + Game.ServerPort + "/elsewhere");
        game.Run("wait 1");
        Assert.Equal("2000-01-01", Game.Pref("CURRENT_DAY_STRING"));
        Assert.Equal(new BigInteger(5), Items.GetItemCount("CURRENT_MISSION_DAY_TYPE_1"));
    }

    [Fact]
    public void MissionBadgeTurnsOnWhenACountReachesItsTarget()
    {
        var game = new Game("CURRENT_DAY_STRING=" + Today);
        // 29 falls one short of the target; the next 1 reaches 30 and turns the mission badge on.
        game.Run("wait 1", "click PlayGameController AddMissionCount UpdateMissionType_Day_1 29");
        Assert.False(Game.Play.mTopUIController.mMissionIconNew.activeSelf);
        game.Run("click PlayGameController AddMissionCount UpdateMissionType_Day_1 1");
        Assert.True(Game.Play.mTopUIController.mMissionIconNew.activeSelf);
        Assert.True(Update.GetMissionNewBadgeState());
    }

    [Fact]
    public void ClaimedDayMissionsAndTotalsPastLevel30NeverComplete()
    {
        new Game("CURRENT_DAY_STRING=" + Today, "CURRENT_MISSION_DAY_TYPE_1=100", "CURRENT_MISSION_DAY_TYPE_1_REWARD=Y",
                 "CURRENT_MISSION_TOTAL_TYPE_1=3000", "MissionTotalTypeTotalLevel_1=30").Run("wait 1");
        // A day mission whose reward is already claimed does not complete. The total at level 30
        // with 3000 does, until the level is set to 31.
        Assert.False(Update.CheckMission("", 1, true));
        Assert.True(Update.CheckMission("", 1, false));
        Assert.True(Game.Play.mTopUIController.mMissionIconNew.activeSelf);
        Items.SetItemCount("MissionTotalTypeTotalLevel_1", 31);
        Assert.False(Update.CheckMission("", 1, false));
        Assert.False(Update.GetMissionNewBadgeState());
    }

    [Fact]
    public void ExperiencePastTheThresholdRaisesTheLevelAndPays10Honor()
    {
        var game = new Game();
        game.Run("wait 1", "click PlayGameController AddMissionCount UpdateMissionType_Total_2 50");
        // 50 experience fills half the bar at level 1, so that level's threshold is 100.
        Assert.Equal(0.5f, Game.Get<UISprite>("ExpSprite").fillAmount);
        Assert.Equal("1", Game.Label("LevelLabel"));
        // 150 in total passes it, giving level 2 with 10 honor and a toast. The toast is destroyed
        // 2.1 s later.
        game.Run("click PlayGameController AddMissionCount UpdateMissionType_Total_2 100");
        Assert.Equal("2", Game.Label("LevelLabel"));
        Assert.Equal("10", Game.Label("HonorLabel"));
        Assert.Equal("레벨 업! 명예 10개를 받았어요.", Game.Label("ToastLabel"));
        game.Run("wait 2.1");
        Assert.Null(Game.Find("Toast"));
    }

    [Fact]
    public void LevelRisesByOneAtMostAndTheBarStaysFullAtTheTop()
    {
        var game = new Game();
        // A million experience still raises only one level and leaves the bar full; a second
        // CheckPlayerExp raises it again.
        game.Run("wait 1", "click PlayGameController AddMissionCount UpdateMissionType_Total_2 1000000");
        Assert.Equal("2", csStringUtill.GetPlayerLevel());
        Assert.Equal(1f, Game.Get<UISprite>("ExpSprite").fillAmount);
        Update.CheckPlayerExp();
        Assert.Equal("3", csStringUtill.GetPlayerLevel());

        // At level 1000 even more experience keeps the level at 1000 with the bar full.
        new Game("PLAYER_LEVEL=1000").Run("wait 1", "click PlayGameController AddMissionCount UpdateMissionType_Total_2 1000000000");
        Assert.Equal("1000", csStringUtill.GetPlayerLevel());
        Assert.Equal(1f, Game.Get<UISprite>("ExpSprite").fillAmount);
    }

    [Fact]
    public void SellingFoodTakesStockFromTheChefsInOrderAndPaysItsPrice()
    {
        new Game("FOOD_COUNT_chef_01=3", "FOOD_COUNT_chef_02=10", "FOOD_COUNT_chef_03=4", "CASH_GOLD=30").Run("wait 0.1");
        csGameInfoController info = csGameInfoController.GetGameInfoController();
        // 5 portions: all 3 of chef_01's, then 2 from chef_02 (10 to 8). Gold goes from 30 to 140,
        // and chef_01's empty item leaves the stand.
        Update.TryToPurchaseFood(5);
        Assert.Equal(new BigInteger(0), info.GetFoodCount("chef_01"));
        Assert.Equal(new BigInteger(8), info.GetFoodCount("chef_02"));
        Assert.Equal("140", Game.Label("GoldLabel"));
        Assert.Null(Game.Find("FoodItem01"));
        // 8 more empties chef_02 and leaves chef_03's 4 untouched.
        Update.TryToPurchaseFood(8);
        Assert.Equal(new BigInteger(0), info.GetFoodCount("chef_02"));
        Assert.Equal(new BigInteger(4), info.GetFoodCount("chef_03"));
    }

    [Fact]
    public void NumbersShortenByThousandsAndSecondsReadAsMinutes()
    {
        // Each step of 1000 moves to the next letter: 1234567 gives "1.23B" with 2 digits and
        // "1.2B" with 1. 75/150 gives "0.50", and 299 s reads as "04:59".
        Assert.Equal("999", csStringNumberConverter.ConvertStringToAlphabet(999, 2));
        Assert.Equal("1A", csStringNumberConverter.ConvertStringToAlphabet(1000, 2));
        Assert.Equal("1.23B", csStringNumberConverter.ConvertStringToAlphabet(1234567, 2));
        Assert.Equal("1.2B", csStringNumberConverter.ConvertStringToAlphabet(1234567, 1));
        Assert.Equal("0.50", csStringNumberConverter.GetDevideBigInteger(75, 150, 2));
        Assert.Equal("04:59", csStringUtill.GetChangeToTimeStringWithMinute(299));
    }

    [Fact]
    public void AClickOnTheParticleSurfaceSpawnsACopyForTwelveSeconds()
    {
        var game = new Game("done");
        // Tapping a staff member spawns no particle. After 2 s the rotating particles stand
        // between 35 and 36 degrees.
        game.Run("wait 2", "tap emp_01");
        Assert.Null(Game.Find("ParticleA(Clone)"));
        Assert.InRange(Game.Find("RotatingParticles").transform.localEulerAngles.y, 35f, 36f);

        // A tap on the surface spawns a copy at x 5000. It still exists at 11.9 s and is gone by
        // 12.1 s.
        game.Run("tap ParticleSurface");
        GameObject particle = Game.Find("ParticleA(Clone)");
        Assert.Equal(5000f, particle.transform.position.x);
        game.Run("wait 11.9");
        Assert.NotNull(Game.Find("ParticleA(Clone)"));
        game.Run("wait 0.2");
        Assert.Null(Game.Find("ParticleA(Clone)"));
    }

    [Fact]
    public void AdBindingIsInstalledAtStartAndTheFyberIdIsEmpty()
    {
        // Out is read before any Run, which would clear it, so it still holds the log from
        // startup.
        string log = new Game("done").Out.ToString();
        Assert.Contains("Tapjoy: Android binding installed", log);
        Assert.Contains("Tapjoy: Fyber user id \"\"", log);
    }
}
