/*
 * Checks the first-run flow on a save with no tutorial flag: the tutorial's messages and step
 * counter, localized labels, and the helper character's sprite timing. Each test builds its own
 * Game, which writes a new prefs file and reseeds Random with 7. The static accessors such as
 * Game.Play therefore read the scene of the Game built last. Steps are driven by host command
 * lines like "wait", "click" and "tap", and by calling game methods directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The tutorial, localized text, the helper animation.
public class FirstRunTests
{
    /// <summary>
    /// Each tutorial step is checked by comparing this label's text with that step's localized key.
    /// </summary>
    static string Message() { return Game.Label("MessageLabel"); }

    [Fact]
    public void TutorialPlaysToItsEndAndStartsNormalPlay()
    {
        var game = new Game();
        // The save has no Tutorial_Mode_Done entry, so the first second of play should leave the
        // game in tutorial mode.
        game.Run("wait 1");
        Assert.True(Game.Play.mIsTutorialMode);
        Assert.Equal(LO.String("LO_TUTORIAL_1"), Message());
        game.Run("click Tutorial ButtonActionNext");
        Assert.Equal(LO.String("LO_TUTORIAL_2"), Message());
        game.Run("wait 5");
        Assert.Equal(LO.String("LO_TUTORIAL_3"), Message());
        // From step 3 the next button is gone, so only the guest tap and then the box tap can move
        // the tutorial on.
        Assert.Null(Game.Find("NextButton"));
        Assert.Single(Game.Play.mGuestController.mGuestContainer);
        // A staff member in front of the guest or the box leaves the tap to them.
        GameObject staff = Game.Find("emp_01");
        staff.transform.position = Game.Find("GuestBase(Clone)").transform.position;
        game.Run("tap GuestBase(Clone)", "wait 3");
        Assert.Equal(LO.String("LO_TUTORIAL_4"), Message());
        staff.transform.position = Game.Find("LuckyBox(Clone)").transform.position;
        game.Run("tap LuckyBox(Clone)", "wait 0.1");
        Assert.Equal(LO.String("LO_TUTORIAL_5"), Message());
        // Opening the box in step 4 must have turned fever on by the time step 5 shows.
        Assert.True(Game.Play.GetIsFeverMode());
        game.Run("click Tutorial ButtonActionNext");
        Assert.Equal(LO.String("LO_TUTORIAL_6"), Message());
        game.Run("click Tutorial ButtonActionNext", "wait 1");

        // Game.Run returns only what these lines printed, because it clears Out first, so the
        // "prefs" dump holds the saved done flag.
        Assert.Contains("Tutorial_Mode_Done=Y", game.Run("prefs"));
        Assert.False(Game.Play.mIsTutorialMode);
        Assert.Null(Game.Find("Tutorial"));
        Assert.NotEmpty(Game.Play.mGuestController.mGuestContainer);
        // The tutorial guest is gone and regular guests have taken its place.
        Assert.DoesNotContain(Game.Play.mGuestController.mGuestContainer, g => g.mIsTutorialCharacter);
    }

    [Fact]
    public void TutorialStepsWaitForTheirOwnEvents()
    {
        var game = new Game();
        game.Run("wait 1");
        csSolrofenTutorialController tutorial = Game.Play.mTutorialController;
        // A bare NextStep call with no matching event leaves the counter at 0.
        tutorial.NextStep();
        Assert.Equal(0, tutorial.mCurrentStep);

        // The chef step's button finishes chef_01's batch at once, and later batches no longer count.
        game.Run("click Tutorial ButtonActionNext", "click Tutorial ButtonActionNext");
        Assert.Equal(2, tutorial.mCurrentStep);
        // mIsWaitTuto on chef slot 0 marks the batch that the chef step finished.
        Assert.True(Game.Get<csChefBase>("ChefSlot0").mIsWaitTuto);

        // The tutorial guest orders only when touched, and its meal ends its step.
        csGuestBase guest = Game.Play.mGuestController.mGuestContainer[0];
        // A scheduled state update on its own does not start an order; only the InGameTouch
        // message sets mIsBuying.
        guest.StateRepeater();
        Assert.False(guest.mIsBuying);
        guest.Listener("InGameTouch");
        Assert.True(guest.mIsBuying);
        game.Run("wait 3");
        Assert.Equal(3, tutorial.mCurrentStep);

        // The lucky box step waits for its box, whatever else calls.
        tutorial.ButtonActionNext();
        tutorial.NextStep();
        Assert.Equal(3, tutorial.mCurrentStep);
        Game.Get<csLuckyBoxBase>("LuckyBox(Clone)").Listener("InGameTouch");
        game.Run("wait 0.1");
        Assert.Equal(4, tutorial.mCurrentStep);
        // Reaching step 4 does not finish the tutorial, so the done pref still reads as an empty
        // string.
        Assert.Equal(string.Empty, Game.Pref("Tutorial_Mode_Done"));
    }

    [Fact]
    public void LocalizedTextFillsLabelsWhenTheyAreEnabled()
    {
        // "done" skips the tutorial so the chef info popup can open over normal play.
        var game = new Game("done");
        Assert.Equal("가격", LO.String("LO_3"));
        // An unknown key comes back unchanged instead of failing.
        Assert.Equal("NO_SUCH_KEY", LO.String("NO_SUCH_KEY"));

        // Key and value are set on the first such component in the scene before the popup opens;
        // its label should then hold LO_13's text with 10 filled in.
        csUILabelChangeText title = Engine.AllObjects().Select(g => g.GetComponent<csUILabelChangeText>()).First(c => c != null);
        title.mStringKey = "LO_13";
        title.mValue = "10";
        game.Run("wait 1", "click PlayGameController PressChefAction INFO=0");
        Assert.Equal("레벨 업! 명예 10개를 받았어요.", title.GetComponent<UILabel>().text);
        // The localization and Facebook managers are made once and kept.
        Assert.Single(Engine.AllObjects(), g => g.name == "KO(Clone)");
        Assert.Same(csSolrofenFacebookManager.GetInstance(), csSolrofenFacebookManager.GetInstance());
    }

    [Fact]
    public void HelperBlinksEveryTwoSecondsAndTalksWhenAsked()
    {
        var game = new Game();
        csMainCharactorAnimator helper = Game.Play.mTutorialController.mCharactorAnimator;
        game.Run("wait 0.1");
        // Eye sprite timeline: Eye2 at 0.1 s, Eye1 at 0.3 s, Eye2 again at 2.1 s, about two
        // seconds apart.
        Assert.Equal("GameHelper_Eye2", helper.mEyeSprite.spriteName);
        game.Run("wait 0.2");
        Assert.Equal("GameHelper_Eye1", helper.mEyeSprite.spriteName);
        Assert.NotEqual("GameHelper_Mouth1", helper.mMouthSprite.spriteName);
        game.Run("wait 1.8");
        Assert.Equal("GameHelper_Eye2", helper.mEyeSprite.spriteName);
        Assert.Equal("GameHelper_Mouth1", helper.mMouthSprite.spriteName);
        // By 2.1 s the mouth has come back to Mouth1 and its repeat is no longer scheduled.
        Assert.False(helper.IsInvoking("RepeatAnimatorMouth"));

        // A happy talk moves the mouth off Mouth1 within 0.15 s, and about two seconds later it is
        // back at Mouth1.
        helper.ShowtHappyTalk();
        game.Run("wait 0.15");
        Assert.NotEqual("GameHelper_Mouth1", helper.mMouthSprite.spriteName);
        game.Run("wait 2");
        Assert.Equal("GameHelper_Mouth1", helper.mMouthSprite.spriteName);
    }
}
