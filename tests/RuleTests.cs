/*
 * Checks rules in the game's helper classes that the scene tests depend on: how ObjectController
 * collects objects, how LayoutController fades between scenes, that every tap text id in the
 * source has text in each language, and how ClickEvent filters quick repeated taps.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Internal;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules in the project's own classes that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void ObjectControllerGivesEachCallItsOwnDictionaryWithInactiveObjects()
    {
        new Play().Do(Play.Opening);
        // GetAllGameObject replaces ObjectGO with a new dictionary on each call, filled only from
        // the given root and including inactive objects.
        ObjectController.GetAllGameObject(GameObject.Find("CanvasUI"));
        var ui = ObjectController.ObjectGO;
        ObjectController.GetAllGameObject(GameObject.Find("Room1(Clone)"));
        Assert.NotSame(ui, ObjectController.ObjectGO);
        Assert.False(ui["TextArea"].activeSelf);
        Assert.True(ui.ContainsKey("ItemSelect_6"));
        Assert.False(ObjectController.ObjectGO.ContainsKey("TextArea"));
        Assert.False(ObjectController.ObjectGO["MouseAfter"].activeSelf);
    }

    [Fact]
    public void ChangeSceneFadesToBlackLoadsThenFadesBack()
    {
        var play = new Play();
        var black = Play.Find("BlackOut(Clone)").GetComponent<Image>();
        LayoutController.ChangeScene("HintScene");
        // A quarter second in, the fade is about halfway and the old scene is still loaded.
        Player.Run(0.25f, false);
        Assert.True(BlackOutController.isBlackOuting);
        Assert.InRange(black.color.a, 0.3f, 0.7f);
        Assert.NotNull(Play.Find("TitleManager"));
        // The new scene loads while the screen is still black; only the fade back clears
        // isBlackOuting and the alpha.
        Player.Run(0.3f, false);
        Assert.Contains("[scene] HintScene", play.Log);
        Assert.True(BlackOutController.isBlackOuting);
        Player.Run(0f);
        Assert.False(BlackOutController.isBlackOuting);
        Assert.Equal(0f, black.color.a);
        Assert.Null(Play.Find("TitleManager"));
    }

    [Theory]
    [InlineData(SystemLanguage.Japanese)]
    [InlineData(SystemLanguage.English)]
    [InlineData(SystemLanguage.Chinese)]
    public void EveryTapTextIdHasATextInEachLanguage(SystemLanguage language)
    {
        var play = new Play(language);
        play.Do(Play.Opening);
        var setting = GameObject.Find("TapTextSetting").GetComponent<TapTextSetting>();
        // Collects every ShowTapText call with a literal word id from the source files; 37
        // distinct ids must each have text.
        var ids = Directory.GetFiles(Path.Combine(Assets.Root, "src"), "*.cs")
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), "ShowTapText\\(\"(\\w+)\"\\)").Select(m => m.Groups[1].Value)).Distinct().ToList();
        Assert.Equal(37, ids.Count);
        Assert.All(ids, id => Assert.NotEmpty(setting.GetTapTextData(id).text));

        Play.Game.ShowTapText("QuestClear");
        Assert.True(Play.Find("TextArea").activeSelf);
        // QuestClear also plays the correct sound, while OnClickHole prints only its text.
        Assert.EndsWith("[text] Text: " + setting.GetTapTextData("QuestClear").text + "\n[se] correct\n", play.Log);
        Play.Game.ShowTapText("OnClickHole");
        Assert.EndsWith("[text] Text: " + setting.GetTapTextData("OnClickHole").text + "\n", play.Log);
    }

    [Fact]
    public void ClickEventIgnoresQuickRepeatsUnlessTheControlIsForRepeatedTaps()
    {
        new Play();
        int plain = 0, repeated = 0;
        var button = new GameObject("Plain");
        var panel = new GameObject("Panel");
        ClickEvent.SetOnClickEvent(button, () => plain++);
        // The true argument marks the panel for repeated taps, so both quick clicks and the press
        // all count.
        ClickEvent.SetOnClickEvent(panel, () => repeated++, true);
        ClickEvent.SetOnPressEvent(panel, () => repeated += 10, true);
        void Tap(GameObject o, EventTriggerType type)
        {
            o.GetComponent<EventTrigger>().triggers.Where(t => t.eventID == type).ToList().ForEach(t => t.callback.Invoke(null));
        }
        Player.Run(1f, false);
        Tap(button, EventTriggerType.PointerClick);
        Tap(button, EventTriggerType.PointerClick);
        Tap(panel, EventTriggerType.PointerClick);
        Tap(panel, EventTriggerType.PointerClick);
        Tap(panel, EventTriggerType.PointerDown);
        Assert.Equal(1, plain);
        // The plain button took one of its two quick clicks; the panel took both clicks and the
        // press, 1 + 1 + 10 = 12.
        Assert.Equal(12, repeated);
        Player.Run(0.4f, false);
        // After 0.4 s the plain button accepts a tap again.
        Tap(button, EventTriggerType.PointerClick);
        Assert.Equal(2, plain);
    }
}
