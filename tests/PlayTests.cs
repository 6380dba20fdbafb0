/*
 * Plays the game scene through Play by tapping objects by name, and reads GameManager, UserData
 * and Player directly where a check needs state the log does not print, such as the selected item,
 * the room number or the fade flags. Play.GoTo jumps to a room so a test can try one close-up
 * without walking there, and most tests begin from Play.Opening, which ends in room 1 with the
 * tutorial done. The full walkthrough runs in three languages and also requires that no exception
 * or host line was printed anywhere.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

/// <summary>Jobs 5-8: the game scene, the item bag, combining, rooms 1-11 and their close-ups.</summary>
public class PlayTests
{
    /// <summary>
    /// Builds taps for a row of numbered buttons: taps[i] taps button i+1 that many times, so
    /// Digits("Btn", 2, 0, 1) gives two Btn1 taps then one Btn3. A zero count yields an empty
    /// string, which the Where drops so no empty command lands between semicolons.
    /// </summary>
    static string Digits(string button, params int[] taps)
    {
        return string.Join(";", taps.Select((n, i) => Play.Repeat("tap " + button + (i + 1), n)).Where(s => s.Length > 0));
    }

    [Theory]
    [InlineData(SystemLanguage.Japanese)]
    [InlineData(SystemLanguage.English)]
    [InlineData(SystemLanguage.Chinese)]
    public void WholeGameFromANewSaveToTheEnding(SystemLanguage language)
    {
        var play = new Play(language);
        play.Do(Play.Opening);
        // Cheese from slot 1 given to the mouse opens the fence.
        play.Do("tap Cheese1; tap ButtonClose; tap ItemButton_1; tap Mouse1; tap FenceOpenCollider");
        // The wall cabinet code is Button2, Button1, Button2, Button2, Button1; the wrong-code
        // test shows that its first four presses alone, or five Button2 presses, fail.
        play.Do("tap RightButton; tap Door; tap WallCabinet; tap Button2; tap Button1; tap Button2; tap Button2; tap Button1; tap ButtonOk; tap ButtonBatsu");
        play.Do("tap RiceBall; tap ButtonClose; tap Bottle; tap ButtonClose; tap DownButton; tap LeftButton; tap ItemButton_1; tap MouseAnim; tap Key; tap ButtonClose");
        play.Do("tap RightButton; tap Stairs; tap Lantern; tap MatchBox; tap ButtonClose; tap ButtonBatsu; tap LeftButton; tap ItemButton_1; tap DoorClose; tap DoorClose");
        play.Do("tap Corkscrew; tap ItemButton_2; tap Item; tap ButtonClose");
        play.Do("tap Diary; tap ButtonRight; tap ButtonRight; tap DiaryPhoto; tap ButtonClose; tap ButtonBatsu");
        play.Do("tap TableSet; tap Bread1; tap BreadAnim; tap Bread2; tap ButtonClose; tap ButtonBatsu");
        // The box code 9-4-3-5-2 is entered as tap counts per digit; ending on 1 instead of 2
        // fails in the wrong-code test.
        play.Do("tap Box;" + Digits("Btn", 9, 4, 3, 5, 2) + "; tap ButtonOk; tap Key; tap ButtonClose; tap ButtonBatsu");
        play.Do("tap DownButton; tap RightButton; tap Stairs; tap Door; tap Barrel; tap ItemButton_1; tap Surface; tap Surface; tap ButtonClose");
        play.Do("tap ItemButton_2; tap Surface; tap ButtonBatsu; tap Barrel");
        // Once the barrel close-up is reopened, show lists Photo2 among its objects.
        Assert.Contains(" Photo2\n", play.Do("show"));
        play.Do("tap Surface; tap ButtonClose; tap ButtonBatsu");
        // The treasure chest takes 4-5-3-1 as tap counts on its four buttons.
        play.Do("tap DownButton; tap Stairs; tap LeftButton; tap LeftButton; tap TreasureChest;" + Digits("Btn", 4, 5, 3, 1) + "; tap ButtonOk; tap Pipe; tap ButtonClose; tap ButtonBatsu");
        play.Do("tap ItemButton_5; tap Chain; tap Sundries; tap Box;" + Play.Repeat("tap Panel2", 8) + "; tap ButtonOk; tap ButtonOk; tap ButtonBatsu");
        play.Do("tap RightButton; tap SwitchBox; tap ItemButton_6; tap Box; tap LeverOff; tap ButtonBatsu");
        play.Do("tap LeftButton; tap Stairs; tap RightButton; tap RightButton; tap Stairs; tap LeftButton; tap LeftButton");
        // The barrel panel set is exactly 1, 6 and 8; adding Panel_7 fails in the wrong-code test.
        play.Do("tap Barrel; tap Panel_1; tap Panel_6; tap Panel_8; tap ButtonOk; tap ButtonBatsu");
        play.Do("tap RightButton; tap RightButton; tap Stairs; tap LeftButton; tap LeftButton; tap Sundries; tap RightButton; tap ItemButton_3; tap Cannon");
        // Boarding the boat plays the ending comic, and three Next taps leave it for the clear
        // screen.
        var end = play.Do("tap Boat; tap ButtonNext; tap ButtonNext; tap ButtonNext");
        // Checked over the whole log rather than the last step, so a failure anywhere in the run
        // shows here.
        Assert.DoesNotContain("[exception]", play.Log);
        Assert.DoesNotContain("[host]", play.Log);
        Assert.Contains("[scene] MangaScene", end);
        // The clear scene must be the last thing printed.
        Assert.EndsWith("[scene] ClearScene\n", end);
        Assert.True(UserData.GetFlag("GameClear"));
        // All ten progress flags must be set; Count with the method group counts those that read
        // true.
        Assert.Equal(10, new[] { "R5CabinetQuestClear", "UseItemRiceBall", "UseItemKey", "R9BoxQuestClear", "GetItemMap2", "GetItemPhoto2",
            "R6ChestQuestClear", "UseItemSmallKey", "R10BoxQuestClear", "OnClickLever" }.Count(UserData.GetFlag));
    }

    [Fact]
    public void GameSceneStartsWithTheTutorialInRoomOneAndTheArrowsMove()
    {
        var play = new Play();
        // Start plus seven Next taps reaches the game scene, which opens the first tutorial page.
        play.Do("tap ButtonStart;" + Play.Repeat("tap ButtonNext", 7));
        Assert.NotNull(Play.Find("Popup_Tutorial1(Clone)"));
        play.Do("tap Tutorial1");
        // The tutorial counts as finished only after its second page.
        Assert.False(UserData.GetFlag("TutorialFinish"));
        play.Do("tap Tutorial2");
        Assert.True(UserData.GetFlag("TutorialFinish"));
        Assert.NotNull(Play.Find("Room1(Clone)"));
        // Room 1 has no left arrow, and room 2 below has none either.
        Assert.Null(Play.Find("LeftButton"));

        Play.GoTo(3);
        play.Do("tap LeftButton");
        Assert.NotNull(Play.Find("Room2(Clone)"));
        Assert.Null(Play.Find("LeftButton"));
        // Right and then Down from room 2 end in room 1.
        play.Do("tap RightButton; tap DownButton");
        Assert.NotNull(Play.Find("Room1(Clone)"));
        Play.GoTo(5);
        play.Do("tap DownButton");
        Assert.NotNull(Play.Find("Room4(Clone)"));
        Play.GoTo(9);
        // In room 9 the first Down closes the Photo close-up and stays in the room; only the
        // second Down moves to room 7.
        play.Do("tap Photo; tap DownButton");
        Assert.NotNull(Play.Find("Room9(Clone)"));
        play.Do("tap DownButton");
        Assert.NotNull(Play.Find("Room7(Clone)"));
    }

    [Fact]
    public void ArrowTapsAreIgnoredDuringAFadeAndForAMomentAfter()
    {
        var play = new Play();
        play.Do(Play.Opening);
        Play.GoTo(4);
        // Two left taps in a row move only one room, from 4 to 3, because the second lands while
        // the first move is still running.
        Play.Game.OnClickLeftButton();
        Play.Game.OnClickLeftButton();
        Assert.Equal(3, UserData.nowRoomNumber);
        // After 24 frames the reload flag has cleared but the fade is still running, and a right
        // tap at that point is still refused.
        for (int i = 0; i < 24; i++) Player.Step();
        Assert.False(GameManager.isPushReload);
        Assert.True(BlackOutController.isBlackOuting);
        Play.Game.OnClickRightButton();
        Assert.Equal(3, UserData.nowRoomNumber);
        // Run(0f) lets the fade finish, after which the right arrow works again.
        Player.Run(0f);
        Play.Game.OnClickRightButton();
        Assert.Equal(4, UserData.nowRoomNumber);
    }

    [Theory]
    [InlineData(SystemLanguage.Japanese, "チーズ")]
    [InlineData(SystemLanguage.English, "Cheese")]
    [InlineData(SystemLanguage.Chinese, "奶酪")]
    public void ItemBagGetsSelectsShowsAndRefusesASeventh(SystemLanguage language, string cheese)
    {
        var play = new Play(language);
        play.Do(Play.Opening + "; tap Cheese1; tap ButtonClose");
        Assert.Contains("Item_1 sprite=Item1", play.Do("show"));
        // The first tap selects the slot; a second tap on the selected slot shows the item name in
        // the current language.
        play.Do("tap ItemButton_1");
        Assert.Equal(1, UserData.selectedItem);
        Assert.True(Play.Find("ItemSelect_1").activeSelf);
        Assert.Contains("[text] ItemName: " + cheese, play.Do("tap ItemButton_1"));
        // Tapping an empty slot leaves the selection on slot 1.
        play.Do("tap ButtonClose; tap ItemButton_2");
        Assert.Equal(1, UserData.selectedItem);

        // Five more items fill all six slots and set ItemMax.
        foreach (int item in new[] { 2, 3, 5, 6, 12 }) Play.Game.GetItem(item);
        Assert.True(UserData.GetFlag("ItemMax"));
        play.Do("tap ButtonClose");
        UserData.SetFlag("R5CabinetQuestClear", true);
        Play.GoTo(5);
        // With the bag full, a pickup opens the item-max popup and the object stays in the room,
        // while slot 6 keeps item 12.
        play.Do("tap RiceBall");
        Assert.NotNull(Play.Find("Popup_ItemMax(Clone)"));
        Assert.NotNull(Play.Find("RiceBall"));
        play.Do("tap ButtonClose");
        Play.GoTo(9);
        play.Do("tap Corkscrew");
        Assert.NotNull(Play.Find("Popup_ItemMax(Clone)"));
        Assert.NotNull(Play.Find("Corkscrew"));
        Assert.Equal(12, UserData.GetItemNumber(6));

        play.Do("tap ButtonClose; tap ItemButton_3");
        // UseItem(true) with slot 3 selected empties that slot, resets the selection to 0 and
        // hides its icon.
        Play.Game.UseItem(true);
        Assert.Equal(0, UserData.GetItemNumber(3));
        Assert.Equal(0, UserData.selectedItem);
        Assert.False(Play.Find("ItemButton_3").transform.Find("Item_3").gameObject.activeSelf);
        Play.Game.LostItem(5);
        // Six items, less the used one and the lost one, leave a count of 4.
        Assert.Equal(4, UserData.GetInt("ItemCount"));
        play.Do("tap Corkscrew");
        // The corkscrew now fits and goes into the freed slot 3 as item 6.
        Assert.Equal(6, UserData.GetItemNumber(3));
    }

    [Fact]
    public void CorkscrewAndBottleCombineIntoTheMapEitherWay()
    {
        var play = new Play(SystemLanguage.English);
        play.Do(Play.Opening);
        Play.Game.GetItem(6);
        Play.Game.GetItem(7);
        // Opening the close-up of item 6 and tapping it alone changes nothing.
        play.Do("tap ItemButton_1; tap ItemButton_1; tap Item");
        Assert.Equal(6, UserData.GetItemNumber(1));
        // With item 7 selected, tapping the shown item combines the pair: slot 1 becomes item 8,
        // slot 2 empties and ItemSynthesis8Get is set.
        Assert.Contains("[text] Text: A treasure map came out!", play.Do("tap ItemButton_2; tap Item"));
        Assert.Equal(new[] { 8, 0 }, new[] { UserData.GetItemNumber(1), UserData.GetItemNumber(2) });
        Assert.True(UserData.GetFlag("ItemSynthesis8Get"));

        play.Do("tap ButtonClose");
        Play.Game.LostItem(8);
        // The same pair picked up in the other order, 7 in slot 1 and 6 in slot 2, also yields 8
        // in slot 1.
        Play.Game.GetItem(7);
        Play.Game.GetItem(6);
        play.Do("tap ButtonClose; tap ItemButton_1; tap ItemButton_1; tap ItemButton_2; tap Item");
        Assert.Equal(new[] { 8, 0 }, new[] { UserData.GetItemNumber(1), UserData.GetItemNumber(2) });
    }

    [Fact]
    public void WrongCodesAndItemsFailAndResetThePanels()
    {
        var play = new Play();
        play.Do(Play.Opening);
        Play.GoTo(6);
        // A single Btn1 tap is a wrong chest code: the failure text and the incorrect sound print
        // together, and the panels reset to their zero sprite.
        var chest = play.Do("tap TreasureChest; tap Btn1; tap ButtonOk");
        Assert.Contains("[text] Text: 違うみたいだ…\n[se] incorrect", chest);
        Assert.Contains("Panel1 sprite=TreasureChest_Btn0@Images/Room6_Texture", play.Do("show"));
        play.Do("tap ButtonBatsu");
        // The chain shows a locked text without the right item, and Sundries does not leave room
        // 6.
        Assert.Contains("[text] Text: 南京錠がかかっている", play.Do("tap Chain"));
        play.Do("tap Sundries");
        Assert.NotNull(Play.Find("Room6(Clone)"));

        Play.GoTo(2);
        // Panels 1, 6, 7 and 8 add one too many to the barrel set, so the barrel stays shut and
        // R2BarrelQuestClear stays false.
        play.Do("tap Barrel; tap Panel_1; tap Panel_6; tap Panel_7; tap Panel_8");
        Assert.Contains("[se] incorrect", play.Do("tap ButtonOk"));
        Assert.DoesNotContain("Barrel_On", play.Do("show"));
        Assert.False(UserData.GetFlag("R2BarrelQuestClear"));
        play.Do("tap ButtonBatsu");
        Assert.Contains("[text] Text: 「樽に閉じ込められちまった…出してくれ〜！」", play.Do("tap BossCatBody"));

        Play.GoTo(5);
        // Five Button2 presses fail, and so do the first four presses of the right code.
        play.Do("tap WallCabinet;" + Play.Repeat("tap Button2", 5) + "; tap ButtonOk; tap ButtonBatsu; tap WallCabinet; tap Button2; tap Button1; tap Button2; tap Button2");
        Assert.Contains("[se] incorrect", play.Do("tap ButtonOk"));
        play.Do("tap ButtonBatsu");
        Assert.Contains("[text] Text: 水が入っている", play.Do("tap Barrel; tap Surface"));

        Play.GoTo(10);
        // The room 10 box also resets its panels to Btn0 on a wrong answer.
        play.Do("tap Box; tap Panel1; tap Panel2");
        Assert.Contains("[se] incorrect", play.Do("tap ButtonOk"));
        Assert.Contains("Panel1 sprite=Box_Btn0", play.Do("show"));
        play.Do("tap ButtonBatsu");
        Play.GoTo(9);
        play.Do("tap Box;" + Digits("Btn", 9, 4, 3, 5, 1));
        // Each digit is stored as it is tapped; a wrong OK clears them, so digit 1 reads 0 again.
        Assert.Equal(1, UserData.GetBoxQuestAnswer(5));
        Assert.Contains("[se] incorrect", play.Do("tap ButtonOk"));
        Assert.Equal(0, UserData.GetBoxQuestAnswer(1));
        Play.GoTo(7);
        // The room 7 door and the room 11 switch box stay closed without their items, and no lever
        // appears.
        Assert.Contains("[text] Text: カギがかかっている", play.Do("tap DoorClose"));
        Play.GoTo(11);
        Assert.Contains("[text] Text: 何かをさしこめそうな穴がある", play.Do("tap SwitchBox; tap Box"));
        Assert.Null(Play.Find("LeverOff"));
    }

    [Fact]
    public void AnimationsTakeInputAwayAndGiveItBack()
    {
        var play = new Play();
        play.Do(Play.Opening + "; tap Cheese1; tap ButtonClose; tap ItemButton_1");
        // Calls the mouse's first trigger directly instead of tapping, so the feeding animation
        // starts while the test controls time.
        Play.Find("Mouse1").GetComponent<UnityEngine.EventSystems.EventTrigger>().triggers[0].callback.Invoke(null);
        // One second into the animation GameManager still reports it busy.
        Player.Run(1f, false);
        Assert.True(Play.Game.isAnimation);
        // A tap during the animation opens no Dishes close-up; by the end of this call the
        // animation is over and the fence collider exists.
        Assert.DoesNotContain("Detail_Dishes", play.Do("tap Dishes; show"));
        Assert.False(Play.Game.isAnimation);
        Assert.NotNull(Play.Find("FenceOpenCollider"));

        Play.GoTo(9);
        play.Do("tap TableSet; tap Bread1");
        // The bread animation hides DownButton until BreadAnim is tapped, which brings it back,
        // removes CatAnimation and leaves Bread2.
        Assert.Null(Play.Find("DownButton"));
        Assert.Contains("BreadAnimText sprite=BreadAnimText\n", play.Do("show"));
        play.Do("tap BreadAnim");
        Assert.NotNull(Play.Find("DownButton"));
        Assert.Null(Play.Find("CatAnimation"));
        Assert.NotNull(Play.Find("Bread2"));
    }
}
