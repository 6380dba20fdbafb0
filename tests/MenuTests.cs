/*
 * Drives the menu flow end to end through Play, which launches the game on the console host, taps
 * objects by name and checks the printed log, the live objects and the saved UserData. Relaunch
 * reuses the same prefs file, so several tests quit and launch again to check what a save keeps:
 * play counts, flags and the review-popup choice. Tests run one at a time because they share
 * static state such as UserData and the scene objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

/// <summary>Jobs 1-4, 11 and 14: boot, title, continue popup, comic, clear screen, review popup, save.</summary>
public class MenuTests
{
    /// <summary>
    /// Counts the objects from Player.ActiveObjects whose name matches exactly.
    /// </summary>
    static int Count(string name) { return Player.ActiveObjects().Count(o => o.name == name); }

    [Fact]
    public void BootReachesTheTitleWithThePersistentObjectsOnce()
    {
        var play = new Play();
        // The title scene must load before its music starts, so the two log lines are checked as
        // one adjacent pair.
        Assert.Contains("[scene] TitleScene\n[bgm] Title", play.Log);
        // A fresh save launched once reads 1 for both the play count and PausedCount; the second
        // launch below raises both to 2.
        Assert.Equal(1, UserData.GetPlayCount());
        Assert.Equal(1, UserData.GetInt("PausedCount"));

        play.Do("tap ButtonStart");
        play = play.Relaunch();
        // Each of these must exist exactly once after the second boot; a count of 2 would mean the
        // boot spawned it again.
        foreach (var name in new[] { "AdController", "VideoScript", "BlackOut(Clone)", "Sound", "GameAdManager" })
        {
            Assert.Equal(1, Count(name));
        }
        Assert.Equal(2, UserData.GetPlayCount());
        Assert.Equal(2, UserData.GetInt("PausedCount"));
    }

    [Fact]
    public void TitleStartsTheOpeningOrAsksOrContinues()
    {
        var play = new Play();
        // Without the GameStart flag there is nothing to resume, so Continue goes to the comic
        // just as Start does.
        Assert.Contains("[scene] MangaScene", play.Do("tap ButtonContinue"));
        play = play.Relaunch();
        Assert.Contains("[scene] MangaScene", play.Do("tap ButtonStart"));

        play = play.Relaunch();
        // With GameStart set, Start asks through the continue popup instead of leaving the scene.
        UserData.SetFlag("GameStart", true);
        play.Do("tap ButtonStart");
        Assert.NotNull(Play.Find("Popup_Continue(Clone)"));
        play.Do("tap ButtonNo");
        // After No closes the popup, Continue resumes straight into the game scene and logs a
        // banner-ad request on the way.
        var continued = play.Do("tap ButtonContinue");
        Assert.Contains("[log] [GameAdManager]Show Banner ad", continued);
        Assert.Contains("[scene] GameScene", continued);
    }

    [Fact]
    public void TitleButtonsOpenTheirLinks()
    {
        var play = new Play();
        // Each title button prints one [url] line; Banner and ButtonFirstGame share a target.
        Assert.Contains("[url] https://www.taptap.com/developer/23888", play.Do("tap ButtonOtherApp"));
        Assert.Contains("[url] https://www.taptap.com/app/156861", play.Do("tap ButtonFirstGame"));
        Assert.Contains("[url] https://www.taptap.com/app/156861", play.Do("tap Banner"));
        Assert.Contains("[url] http://developer.example/privacy.html", play.Do("tap PrivacyPolicy"));
    }

    /// <summary>
    /// Japanese keeps the plain sprite, with the trailing newline proving there is no atlas suffix;
    /// English swaps in an overseas atlas; French falls back to the _en privacy sprite.
    /// </summary>
    [Theory]
    [InlineData(SystemLanguage.Japanese, "ButtonStart sprite=ButtonStart\n")]
    [InlineData(SystemLanguage.English, "ButtonStart sprite=ButtonStart@Images/Overseas/Other1_Texture_Overseas")]
    [InlineData(SystemLanguage.French, "PrivacyPolicy sprite=PrivacyPolicy_en@Images/Chinese/Other1_Texture_Overseas")]
    public void TitlePicturesFollowTheLanguage(SystemLanguage language, string expected)
    {
        // The show command prints each object as name sprite=sprite@atlas.
        Assert.Contains(expected, new Play(language).Do("show"));
    }

    [Theory]
    [InlineData(SystemLanguage.Japanese, "途中までの保存データがあります。")]
    [InlineData(SystemLanguage.English, "May I erase the data in the middle of the game?")]
    [InlineData(SystemLanguage.Chinese, "上次玩到一半的记录还在哦。")]
    public void ContinuePopupNoClosesYesWipesTheSave(SystemLanguage language, string text)
    {
        var play = new Play(language);
        UserData.SetFlag("GameStart", true);
        Assert.Contains(text, play.Do("tap ButtonStart"));
        play.Do("tap ButtonNo");
        Assert.Null(Play.Find("Popup_Continue(Clone)"));
        Assert.True(UserData.GetFlag("GameStart"));

        play.Do("tap ButtonStart");
        // Yes starts over: it goes to the comic, clears GameStart and resets the play count to 0.
        Assert.Contains("[scene] MangaScene", play.Do("tap ButtonYes"));
        Assert.False(UserData.GetFlag("GameStart"));
        Assert.Equal(0, UserData.GetPlayCount());
    }

    [Fact]
    public void OpeningComicMovesAPageATimeAndEntersTheGame()
    {
        var play = new Play(SystemLanguage.English);
        // ButtonReturn is tapped while still on the first page, so the comic stays at x 0.
        play.Do("tap ButtonStart; tap ButtonReturn");
        Assert.Equal(0f, Play.Find("Opening").transform.localPosition.x);
        // On the first page ButtonPrevious shows a text box instead of paging back; ButtonClose
        // then dismisses it.
        Assert.Contains("[text] Text: If I happened to walk outside", play.Do("tap ButtonPrevious"));
        play.Do("tap ButtonClose; tap ButtonNext; tap ButtonNext");
        // Two Next taps reach -2000, so each page sits 1000 units left of the one before.
        Assert.Equal(-2000f, Play.Find("Opening").transform.localPosition.x);
        Assert.Null(Play.Find("ButtonPrevious"));
        play.Do("tap ButtonReturn; tap ButtonReturn");
        Assert.Equal(0f, Play.Find("Opening").transform.localPosition.x);
        Assert.Null(Play.Find("ButtonReturn"));
        // From the first page six Next taps stay in the comic and the seventh loads the game, the
        // same seven taps Play.Opening uses.
        Assert.DoesNotContain("GameScene", play.Do(Play.Repeat("tap ButtonNext", 6)));
        Assert.Contains("[scene] GameScene", play.Do("tap ButtonNext"));
    }

    [Fact]
    public void EndingComicLeadsToTheClearScreenAndTheReviewPopup()
    {
        var play = new Play();
        // GameClear makes Start play the ending comic, which has neither the Opening strip nor
        // ButtonPrevious.
        UserData.SetFlag("GameClear", true);
        play.Do("tap ButtonStart");
        Assert.Null(Play.Find("Opening"));
        Assert.Null(Play.Find("ButtonPrevious"));
        // The ending has three pages: two Next taps stay, the third loads the clear screen.
        Assert.DoesNotContain("ClearScene", play.Do("tap ButtonNext; tap ButtonNext"));
        Assert.Contains("[scene] ClearScene", play.Do("tap ButtonNext"));
        Assert.Null(Play.Find("Banner"));
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPirate", play.Do("tap ButtonReview"));

        // Leaving the clear screen through ButtonTop raises the review popup first.
        Assert.Contains("アプリの評価をお願いします", play.Do("tap ButtonTop"));
        play.Do("tap ButtonLater");
        Assert.Null(Play.Find("Popup_Review(Clone)"));
        // After Later, a fresh launch still offers ButtonReview, and tapping it leaves no review
        // popup open.
        play = play.Relaunch();
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPirate", play.Do("tap ButtonReview"));
        Assert.Null(Play.Find("Popup_Review(Clone)"));
        play = play.Relaunch();
        // ButtonNotShow stores the opt-out, so the next launch shows no review popup.
        play.Do("tap ButtonNotShow");
        Assert.True(UserData.IsGetNoReviewPopup());
        play = play.Relaunch();
        Assert.Null(Play.Find("Popup_Review(Clone)"));
    }

    [Fact]
    public void ClearScreenButtonsInEnglish()
    {
        var play = new Play(SystemLanguage.English);
        // Jumps straight to the clear screen; Run(0f) lets the change and its fade finish before
        // any tap.
        LayoutController.ChangeScene("ClearScene");
        Player.Run(0f);
        Assert.Contains("Banner sprite=banner1@Images/Overseas/Other2_Texture_OverSeas", play.Do("show"));
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatForest", play.Do("tap Banner"));
        Assert.Contains("[url] https://www.taptap.com/developer/23888", play.Do("tap ButtonOtherApp"));
        Assert.Contains("[url] https://www.taptap.com/app/156861", play.Do("tap ButtonFirstGame"));
        Assert.Contains("[scene] TitleScene", play.Do("tap ButtonTop"));
    }

    [Fact]
    public void SaveIsKeptAcrossRuns()
    {
        var play = new Play();
        play.Do(Play.Opening + "; tap Cheese1");
        play = play.Relaunch();
        // After relaunch, Continue resumes with the tutorial already done and the cheese still in
        // slot 1.
        Assert.Contains("[scene] GameScene", play.Do("tap ButtonContinue"));
        Assert.Null(Play.Find("Popup_Tutorial1(Clone)"));
        Assert.Equal(1, UserData.GetItemNumber(1));
    }
}
