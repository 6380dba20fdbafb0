using System.IO;
using System.Linq;
using com.norriria.gameworks;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

/// <summary>Jobs 9, 10, 12 and 13: hints, game over, ads, launch count and rating prompt.</summary>
public class HintAdTests
{
    /// <summary>
    /// Counts log lines that contain the text, so seven ListName lines mean seven entry names were
    /// written to one page.
    /// </summary>
    static int Count(string text, string part) { return text.Split('\n').Count(l => l.Contains(part)); }

    [Theory]
    [InlineData(SystemLanguage.Japanese, "ヒント一覧", "10. 脱出の仕方")]
    [InlineData(SystemLanguage.English, "Hint List", "10. How to escape")]
    [InlineData(SystemLanguage.Chinese, "提示一览", "10. 逃脱的方法")]
    public void HintListPagesUnlockHintsAfterVideosAndReturnsToTheRoom(SystemLanguage language, string title, string last)
    {
        var play = new Play(language);
        play.Do(Play.Opening);
        Play.GoTo(3);
        var list = play.Do("tap HintButton");
        Assert.Contains("[text] PageName: " + title, list);
        // The first page writes seven entry names and offers no left button; tapping right reaches
        // the tenth entry and the right button is gone.
        Assert.Equal(7, Count(list, "[text] ListName"));
        Assert.Null(Play.Find("ButtonLeft"));
        Assert.Contains("[text] ListName: " + last, play.Do("tap ButtonRight"));
        Assert.Null(Play.Find("ButtonRight"));

        // Closing the popup without watching leaves the hint locked; only ButtonShow sets
        // HintOpen_10 and shows the first hint.
        play.Do("tap Hint_10/ListName; tap ButtonClose");
        Assert.False(UserData.GetFlag("HintOpen_10"));
        play.Do("tap Hint_10/ListName; tap ButtonShow");
        Assert.True(Play.Find("HintFirst").activeSelf);
        Assert.True(UserData.GetFlag("HintOpen_10"));
        // The last hint asks for a video through Popup_ShowMovie; confirming writes LastText and
        // sets LastHintOpen_10.
        play.Do("tap ButtonHintLast");
        Assert.NotNull(Play.Find("Popup_ShowMovie(Clone)"));
        Assert.Contains("[text] LastText: ", play.Do("tap ButtonShow"));
        Assert.True(UserData.GetFlag("LastHintOpen_10"));
        // Once the last hint is open, reopening the entry brings no video popup, and the list's
        // base image switches to its after sprite.
        play.Do("tap ButtonBackList; tap Hint_10/ListName");
        Assert.Null(Play.Find("Popup_ShowMovie(Clone)"));
        Assert.Contains("BaseImage sprite=HintListBaseAfter", play.Do("tap ButtonBackListFirst; show"));

        play.Do("tap ButtonBackFirst");
        Assert.NotNull(Play.Find("Room3(Clone)"));
        // One hint visit was counted on the way back to the room.
        Assert.Equal(1, UserData.GetInt("showHintCount"));
    }

    [Fact]
    public void HintVisitsAndTitleVisitsShowInterstitialsAtTheirCounters()
    {
        var play = new Play(android: true);
        play.Do(Play.Opening);
        // After the opening on Android the interstitial counter is 3.
        Assert.Equal(3, GameAdManager.InstCounter);
        // The first two returns from the hint list show no interstitial; the third shows one and
        // resets showHintCount to 0, so the counter of 3 is counted in hint visits.
        Assert.DoesNotContain("Show Interstitial", play.Do("tap HintButton; tap ButtonBackFirst; wait 1; tap HintButton; tap ButtonBackFirst; wait 1; tap HintButton"));
        var third = play.Do("tap ButtonBackFirst");
        Assert.Contains("[log] Show Interstitial ad", third);
        Assert.Contains("[ad] AdMob interstitial", third);
        Assert.Equal(0, UserData.GetInt("showHintCount"));

        // After the relaunch PausedCount reads 2; Continue shows an interstitial and resets it to
        // 0.
        play = play.Relaunch();
        Assert.Equal(2, UserData.GetInt("PausedCount"));
        Assert.Contains("[log] Show Interstitial ad", play.Do("tap ButtonContinue"));
        Assert.Equal(0, UserData.GetInt("PausedCount"));
    }

    [Theory]
    [InlineData(7, 4, "Cannon")]
    [InlineData(10, 5, "Bird1")]
    [InlineData(11, 4, "Cannon")]
    public void GameOverAnimationsEndInTheVideoPromptThenContinueInTheSameRoom(int room, int item, string target)
    {
        var play = new Play();
        play.Do(Play.Opening);
        // Room 11's game over needs the lever flag set; the other rooms run with it cleared.
        UserData.SetFlag("OnClickLever", room == 11);
        Play.Game.GetItem(item);
        Play.GoTo(room);
        // Using item 1 on the target plays the failure sound and ends in MovieAdBeforeScene, whose
        // OK button leads to GameOverScene.
        var over = play.Do("tap ItemButton_1; tap " + target);
        Assert.Contains("[se] stupid", over);
        Assert.EndsWith("[scene] MovieAdBeforeScene\n[bgm] stopped game\n[se] Thinking\n", over);
        Assert.Contains("[scene] GameOverScene", play.Do("tap ButtonOk"));
        Assert.Contains("[share] 脱出に失敗したにゃ…もう一度チャレンジ！ https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPirate", play.Do("tap ButtonTwitter"));
        // Continue puts the player back in the same room and clears PausedCount.
        play.Do("tap ButtonContinue");
        Assert.NotNull(Play.Find("Room" + room + "(Clone)"));
        Assert.Equal(0, UserData.GetInt("PausedCount"));

        // Once hint 1 has been shown, the same action no longer reaches GameOverScene within two
        // seconds, and an OK button can still be found.
        play.Do("tap HintButton; tap Hint_1/ListName; tap ButtonShow; tap ButtonBackFirst");
        Assert.DoesNotContain("GameOverScene", play.Do("tap ItemButton_1; tap " + target + "; wait 2"));
        Assert.NotNull(Play.Find("ButtonOk"));
    }

    [Fact]
    public void WithoutAVideoTheHintPopupShowsItsMessageAndTheGameOverGoesOn()
    {
        // Offline on Android no video can play, so the hint popup shows ErrorMessage and the hint
        // stays locked; tapping the message closes the popup.
        var play = new Play(android: true, online: false);
        play.Do(Play.Opening + "; tap HintButton; tap Hint_1/ListName; tap ButtonShow");
        Assert.NotNull(Play.Find("ErrorMessage"));
        Assert.False(UserData.GetFlag("HintOpen_1"));
        play.Do("tap ErrorMessage");
        Assert.Null(Play.Find("Popup_ShowMovie(Clone)"));

        LayoutController.ChangeScene("MovieAdBeforeScene");
        Player.Run(0f);
        // Without a video, OK writes the no-video message and still leads to GameOverScene.
        var answer = play.Do("tap ButtonOk");
        Assert.Contains("[text] Text: ただいま見れる動画はありません", answer);
        Assert.Contains("[scene] GameOverScene", answer);
    }

    [Theory]
    [InlineData("{\"com.pujiadev.skipwork/googleplay\": {\"cfg_show_rate\": \"2\"}}", 2)]
    [InlineData("{\"com.pujiadev.skipwork/googleplay\": {\"cfg_show_rate\": \"0\"}}", 5)]
    [InlineData("{\"com.pujiadev.skipwork/googleplay\": {\"cfg_show_rate\": \"often\"}}", 5)]
    [InlineData("{\"other.bundle/googleplay\": {\"cfg_show_rate\": \"2\"}}", 5)]
    public void RemoteShowRateReplacesTheCounterOnlyWhenPositive(string answer, int counter)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, answer);
        new Play(adConfig: file);
        Assert.Equal(counter, GameAdManager.InstCounter);
    }

    [Fact]
    public void EditorUsesThePcStubAndRemovedAdsSkipInit()
    {
        var play = new Play();
        // A non-Android run gets the PC stub component; after ads are removed, a relaunch skips
        // GameAdManager init, and ShowInterstitial then only logs that it is not initialized.
        Assert.NotNull(Play.Find("GameworksAdMgr").GetComponent<GameworksAdPCStub>());
        GameAdManager.Instance.SetAdRemove(true);
        play = play.Relaunch();
        Assert.DoesNotContain("GameAdManager init", play.Log);
        GameAdManager.Instance.ShowInterstitial();
        Assert.Contains("[log] GameAdManager is not init, return", play.Log);
    }

    [Fact]
    public void NativeBridgeAnswersThroughGwadsdkCallbacks()
    {
        var play = new Play(android: true);
        // With GameStart set, Continue shows the native banner.
        UserData.SetFlag("GameStart", true);
        Assert.Contains("[ad] native banner shown", play.Do("tap ButtonContinue"));
        // Switching the Android interstitial platform to the native SDK sends ShowInterstitial
        // through the Java bridge, whose close callback reaches the success action.
        GameworksAdMgr.GetConfig().AndroidInstPlatform = ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK;
        bool shown = false;
        SingletonMono<GameworksAdMgr>.Instance.GetInstPlugin().ShowInterstitial(() => shown = true, null);
        play.Do("wait 0");
        Assert.Contains("[ad] native interstitial playing\n[log] onADCloseCallback", play.Log);
        Assert.True(shown);
        GameAdManager.Instance.RemoveBanner();
        Assert.Contains("[ad] native banner hidden", play.Log);

        // Offline, the video request on the native SDK path gets onShowFailedCallback and the
        // failure action runs.
        play.Settings.Online = false;
        bool failed = false;
        GameAdManager.Instance.ShowVideo(null, () => failed = true);
        GameworksAdMgr.GetConfig().AndroidVideoPlatform = ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK;
        GameAdManager.Instance.ShowVideo(null, () => failed = true);
        Assert.Contains("[log] onShowFailedCallback", play.Do("wait 0"));
        Assert.True(failed);
    }

    [Fact]
    public void AdmobChecksIdsShowsClosesReloadsAndRetriesAfterAFailedLoad()
    {
        var play = new Play(android: true);
        var admob = Play.Find("GameworksAdMgr").GetComponent<GameworksAdmobAd>();
        bool closed = false;
        // The interstitial plays with its unit id, and after it closes a new load is logged, so a
        // closed ad is replaced.
        admob.ShowInterstitial(() => closed = true, null);
        play.Do("wait 0");
        Assert.Contains("[ad] AdMob interstitial (ca-app-pub-3940256099942544/1033173712) playing", play.Log);
        Assert.EndsWith("[log] [Admob]HandleOnInstAdClosed event received\n[log] [Admob]HandleOnInstAdLoaded event received\n", play.Log);
        Assert.True(closed);

        // Offline, the reload fails within two seconds with the stub's Network Error; once online
        // again, a retry loads an ad within eleven seconds.
        play.Settings.Online = false;
        admob.ShowInterstitial(null, null);
        Player.Run(2f, false);
        Assert.Contains("HandleOnInstAdFailedToLoad event receivedNetwork Error", play.Log);
        play.Settings.Online = true;
        Player.Run(11f, false);
        Assert.True(admob.IsVideoAdAvaliable());
        Assert.EndsWith("[log] [Admob]HandleOnInstAdLoaded event received\n", play.Log);

        // An interstitial id of "0" leaves no ad: ShowInterstitial calls the failure action at
        // once and no ad is reported available.
        GameworksAdMgr.GetConfig().adConfigureJson = "{\"admob.appid\": \"app\", \"admob.inst\": \"0\"}";
        GameworksAdMgr.GetConfig().LoadConfigureJson();
        admob.Init();
        bool failed = false;
        admob.ShowInterstitial(null, () => failed = true);
        Assert.True(failed);
        Assert.False(admob.IsVideoAdAvaliable());
    }

    [Fact]
    public void LaunchesFourToSevenAskForARatingAndOfflineLaunchesDoNotCount()
    {
        var play = new Play();
        // Launches 2 to 8 with launch 5 offline: the offline launch is not counted, so launches 4,
        // 6, 7 and 8 carry counts 4 to 7, and each of them asks for a rating; the stored count
        // ends at 7.
        for (int launch = 2; launch <= 8; launch++)
        {
            play = play.Relaunch(online: launch != 5);
            Assert.Equal(new[] { 4, 6, 7, 8 }.Contains(launch), play.Log.Contains("[store] rating dialog"));
        }
        Assert.Equal(7, XPlayerPrefs.GetInt("APPSTART_TIMES", 0));
        // A stored count of 150 reads 100 after the next launch.
        XPlayerPrefs.SetInt("APPSTART_TIMES", 150);
        XPlayerPrefs.Save();
        play = play.Relaunch();
        Assert.Equal(100, XPlayerPrefs.GetInt("APPSTART_TIMES", 0));

        // Refocus logs OnGameRefocused neither in the editor nor on Android's first refocus; on
        // Android only the second of three refocuses logs it.
        Assert.DoesNotContain("OnGameRefocused", play.Do("refocus; refocus"));
        play = new Play(android: true);
        Assert.DoesNotContain("OnGameRefocused", play.Do("refocus"));
        Assert.Contains("[log] OnGameRefocused", play.Do("refocus"));
        Assert.DoesNotContain("OnGameRefocused", play.Do("refocus"));
    }
}
