/*
 * Holds three tables of tap texts, in Japanese, English and Chinese, each mapping a text ID to a
 * line and a sound effect name, and hands out a copy of one entry for the current language. The
 * constructor fills all three tables with the same 37 IDs in the same order. GetTapTextData then
 * picks a table by Initializer.language and copies text and se into a new object. A new ID has to
 * go into all three tables, because the lookup has no fallback between languages and throws on a
 * missing key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts and sound effects shown by GameManager.ShowTapText, keyed by text ID, in three languages.
/// An empty text or se skips that part.
/// </summary>
public class TapTextSetting : MonoBehaviour
{
    /// <summary>
    /// Japanese table, chosen only when Initializer.language is exactly Japanese.
    /// </summary>
    public Dictionary<string, TapTextSettingBase> tapTextSetting;
    /// <summary>
    /// English table, chosen only for the exact value English, whatever the field name suggests.
    /// </summary>
    public Dictionary<string, TapTextSettingBase> tapTextSetting_Overseas;
    /// <summary>
    /// Chinese table, which is also the fallback for every other language value, so an unset (null)
    /// or misspelled language shows Chinese text.
    /// </summary>
    public Dictionary<string, TapTextSettingBase> tapTextSetting_Chinese;

    /// <summary>
    /// Each instance fills its own three dictionaries here. The fields are public, so other code
    /// may replace a table, and GetTapTextData reads whatever the field holds at call time.
    /// </summary>
    public TapTextSetting(){
        // One local is reused for all three tables; it points to a fresh dictionary before each
        // one, so the three fields never share a dictionary.
        Dictionary<string, TapTextSettingBase> tts_inst = new Dictionary<string, TapTextSettingBase>();
        // Dictionary.Add throws ArgumentException on a repeated key, so an ID duplicated within
        // one table stops construction.
        tts_inst.Add("GetItemCheese", new TapTextSettingBase{text = "チーズを手に入れた！",se = "get"});
        tts_inst.Add("UseItemCheeseBefore", new TapTextSettingBase{text = "ネズミがお腹をすかせているみたいだにゃ",se = ""});
        tts_inst.Add("OnClickWhiteCatR1", new TapTextSettingBase{text = "早くここから出るにゃ！",se = ""});
        // The quote marks belong to the text itself: spoken lines carry 「」 here, double quotes in
        // English and “” in Chinese, and are shown as written.
        tts_inst.Add("QuestClearBefore", new TapTextSettingBase{text = "「樽に閉じ込められちまった…出してくれ〜！」",se = ""});
        tts_inst.Add("GetItemKey", new TapTextSettingBase{text = "カギを手に入れた！",se = "get"});
        tts_inst.Add("OnClickMouseAfter", new TapTextSettingBase{text = "「おにぎりありがとう！」",se = ""});
        tts_inst.Add("OnClickMouseBefore", new TapTextSettingBase{text = "「おにぎりが食べたいなあ…」",se = ""});
        tts_inst.Add("UseItemRiceBall", new TapTextSettingBase{text = "「わーい！お礼にカギをあげる！」",se = ""});
        tts_inst.Add("OnClickWhiteCatR4", new TapTextSettingBase{text = "上にも下にも行けそうだにゃ",se = ""});
        tts_inst.Add("GetItemRiceBall", new TapTextSettingBase{text = "おにぎりを手に入れた！",se = "get"});
        tts_inst.Add("GetItemBottle", new TapTextSettingBase{text = "ボトルを手に入れた！",se = "get"});
        tts_inst.Add("OnClickWhiteCatR5", new TapTextSettingBase{text = "棚に何か入っていそうだにゃ",se = ""});
        tts_inst.Add("OnClickKeyClose", new TapTextSettingBase{text = "南京錠がかかっている",se = ""});
        // Of the 37 entries, the 13 GetItem IDs use get, this unlock uses open, QuestClear and
        // QuestFailure use correct and incorrect, and the other 21 have an empty se.
        tts_inst.Add("KeyOpen", new TapTextSettingBase{text = "カギが開いた！",se = "open"});
        tts_inst.Add("OnClickWhiteCatR6", new TapTextSettingBase{text = "あの宝箱、開けられないかにゃ？",se = ""});
        tts_inst.Add("OnClickDoorClose", new TapTextSettingBase{text = "カギがかかっている",se = ""});
        tts_inst.Add("OnClickCannonR7", new TapTextSettingBase{text = "大砲だ。火をつけるものがあれば…",se = ""});
        tts_inst.Add("UseItemMatch", new TapTextSettingBase{text = "しまった…！",se = ""});
        tts_inst.Add("GetItemMatch", new TapTextSettingBase{text = "マッチを手に入れた！",se = "get"});
        tts_inst.Add("GetItemCorkscrew", new TapTextSettingBase{text = "コルク抜きを手に入れた！",se = "get"});
        tts_inst.Add("GetItemPhoto1", new TapTextSettingBase{text = "日記に写真がはさまっていた！",se = "get"});
        tts_inst.Add("OnClickPicture", new TapTextSettingBase{text = "海賊たちの写真だ",se = ""});
        tts_inst.Add("GetItemBread", new TapTextSettingBase{text = "パンを手に入れた！",se = "get"});
        tts_inst.Add("QuestClear", new TapTextSettingBase{text = "カチッ！開いた！",se = "correct"});
        tts_inst.Add("QuestFailure", new TapTextSettingBase{text = "違うみたいだ…",se = "incorrect"});
        tts_inst.Add("GetItemSmallKey", new TapTextSettingBase{text = "小さなカギを手に入れた！",se = "get"});
        tts_inst.Add("OnClickSeagull", new TapTextSettingBase{text = "カモメがこっちを見ている…",se = ""});
        tts_inst.Add("OnClickWhiteCatR10", new TapTextSettingBase{text = "甲板に出られたにゃ！",se = ""});
        tts_inst.Add("OnClickPulley", new TapTextSettingBase{text = "何かをさしこめそうな穴がある",se = ""});
        tts_inst.Add("OnClickHole", new TapTextSettingBase{text = "甲板に穴が開いている",se = ""});
        tts_inst.Add("OnClickBossCatR10", new TapTextSettingBase{text = "「大砲の準備はできたか？」",se = ""});
        tts_inst.Add("OnClickCannonR10", new TapTextSettingBase{text = "大砲だ。火をつければ…",se = ""});
        tts_inst.Add("OnClickBarrel", new TapTextSettingBase{text = "水が入っている",se = ""});
        tts_inst.Add("GetItemMap1", new TapTextSettingBase{text = "宝の地図が出てきた！",se = "get"});
        tts_inst.Add("GetItemMap2", new TapTextSettingBase{text = "地図に道しるべが浮かび上がった！",se = "get"});
        tts_inst.Add("GetItemPhoto2", new TapTextSettingBase{text = "写真に文字が浮かび上がった！",se = "get"});
        // This is the last Japanese entry; the English and Chinese tables end with the same ID.
        tts_inst.Add("GetItemIronRod", new TapTextSettingBase{text = "金の棒を手に入れた！",se = "get"});
        // The field is set only once its table is complete.
        tapTextSetting =tts_inst;

        // A fresh dictionary is needed here: reusing the Japanese one would make the first English
        // Add hit an existing key and throw.
        tts_inst = new Dictionary<string, TapTextSettingBase>();
        tts_inst.Add("GetItemCheese", new TapTextSettingBase{text = "Got the cheese!",se = "get"});
        tts_inst.Add("UseItemCheeseBefore", new TapTextSettingBase{text = "The mouse looks hungry.",se = ""});
        tts_inst.Add("OnClickWhiteCatR1", new TapTextSettingBase{text = "Let's get out of here!",se = ""});
        tts_inst.Add("QuestClearBefore", new TapTextSettingBase{text = "\"I'm stuck in this barrel... Get me out!\"",se = ""});
        tts_inst.Add("GetItemKey", new TapTextSettingBase{text = "Got the key!",se = "get"});
        tts_inst.Add("OnClickMouseAfter", new TapTextSettingBase{text = "\"Thanks for the rice ball!\"",se = ""});
        tts_inst.Add("OnClickMouseBefore", new TapTextSettingBase{text = "\"I want a rice ball...\"",se = ""});
        tts_inst.Add("UseItemRiceBall", new TapTextSettingBase{text = "\"Yay! Take this key as thanks!\"",se = ""});
        tts_inst.Add("OnClickWhiteCatR4", new TapTextSettingBase{text = "We can go up or down from here.",se = ""});
        tts_inst.Add("GetItemRiceBall", new TapTextSettingBase{text = "Got a rice ball!",se = "get"});
        tts_inst.Add("GetItemBottle", new TapTextSettingBase{text = "Got a bottle!",se = "get"});
        tts_inst.Add("OnClickWhiteCatR5", new TapTextSettingBase{text = "There may be something in the cabinet.",se = ""});
        tts_inst.Add("OnClickKeyClose", new TapTextSettingBase{text = "It's locked with a padlock.",se = ""});
        tts_inst.Add("KeyOpen", new TapTextSettingBase{text = "It's unlocked!",se = "open"});
        tts_inst.Add("OnClickWhiteCatR6", new TapTextSettingBase{text = "Can we open that treasure chest?",se = ""});
        tts_inst.Add("OnClickDoorClose", new TapTextSettingBase{text = "The door is locked.",se = ""});
        tts_inst.Add("OnClickCannonR7", new TapTextSettingBase{text = "A cannon. If only I had something to light it...",se = ""});
        tts_inst.Add("UseItemMatch", new TapTextSettingBase{text = "Oh no...!",se = ""});
        tts_inst.Add("GetItemMatch", new TapTextSettingBase{text = "Got a match!",se = "get"});
        tts_inst.Add("GetItemCorkscrew", new TapTextSettingBase{text = "Got a corkscrew!",se = "get"});
        tts_inst.Add("GetItemPhoto1", new TapTextSettingBase{text = "A photo was tucked in the diary!",se = "get"});
        tts_inst.Add("OnClickPicture", new TapTextSettingBase{text = "A photo of the pirates.",se = ""});
        tts_inst.Add("GetItemBread", new TapTextSettingBase{text = "Got some bread!",se = "get"});
        tts_inst.Add("QuestClear", new TapTextSettingBase{text = "Click! It opened!",se = "correct"});
        tts_inst.Add("QuestFailure", new TapTextSettingBase{text = "That doesn't seem right...",se = "incorrect"});
        tts_inst.Add("GetItemSmallKey", new TapTextSettingBase{text = "Got a small key!",se = "get"});
        tts_inst.Add("OnClickSeagull", new TapTextSettingBase{text = "The seagull is staring at me...",se = ""});
        tts_inst.Add("OnClickWhiteCatR10", new TapTextSettingBase{text = "We made it up on deck!",se = ""});
        tts_inst.Add("OnClickPulley", new TapTextSettingBase{text = "There's a hole something could fit into.",se = ""});
        tts_inst.Add("OnClickHole", new TapTextSettingBase{text = "There's a hole in the deck.",se = ""});
        tts_inst.Add("OnClickBossCatR10", new TapTextSettingBase{text = "\"Is the cannon ready?\"",se = ""});
        tts_inst.Add("OnClickCannonR10", new TapTextSettingBase{text = "A cannon. If I could light it...",se = ""});
        tts_inst.Add("OnClickBarrel", new TapTextSettingBase{text = "It's full of water.",se = ""});
        tts_inst.Add("GetItemMap1", new TapTextSettingBase{text = "A treasure map came out!",se = "get"});
        tts_inst.Add("GetItemMap2", new TapTextSettingBase{text = "A route appeared on the map!",se = "get"});
        tts_inst.Add("GetItemPhoto2", new TapTextSettingBase{text = "Letters appeared on the photo!",se = "get"});
        tts_inst.Add("GetItemIronRod", new TapTextSettingBase{text = "Got a gold bar!",se = "get"});
        // The English entries keep the Japanese se values entry for entry, so the sound played
        // does not depend on language.
        tapTextSetting_Overseas =tts_inst;

        // Third fresh dictionary, filled with the same IDs and se values in the same order as the
        // other two.
        tts_inst = new Dictionary<string, TapTextSettingBase>();
        tts_inst.Add("GetItemCheese", new TapTextSettingBase{text = "得到了奶酪！",se = "get"});
        tts_inst.Add("UseItemCheeseBefore", new TapTextSettingBase{text = "小老鼠好像肚子饿了喵",se = ""});
        tts_inst.Add("OnClickWhiteCatR1", new TapTextSettingBase{text = "快从这里出去喵！",se = ""});
        // Full-width “” quotes need no escaping in a C# string, unlike the English table's double
        // quotes.
        tts_inst.Add("QuestClearBefore", new TapTextSettingBase{text = "“我被关在桶里了…快放我出去！”",se = ""});
        tts_inst.Add("GetItemKey", new TapTextSettingBase{text = "得到了钥匙！",se = "get"});
        tts_inst.Add("OnClickMouseAfter", new TapTextSettingBase{text = "“谢谢你的饭团！”",se = ""});
        tts_inst.Add("OnClickMouseBefore", new TapTextSettingBase{text = "“好想吃饭团啊…”",se = ""});
        tts_inst.Add("UseItemRiceBall", new TapTextSettingBase{text = "“太好了！这把钥匙送给你！”",se = ""});
        tts_inst.Add("OnClickWhiteCatR4", new TapTextSettingBase{text = "这里好像能上楼也能下楼喵",se = ""});
        tts_inst.Add("GetItemRiceBall", new TapTextSettingBase{text = "得到了饭团！",se = "get"});
        tts_inst.Add("GetItemBottle", new TapTextSettingBase{text = "得到了瓶子！",se = "get"});
        tts_inst.Add("OnClickWhiteCatR5", new TapTextSettingBase{text = "柜子里好像有什么东西喵",se = ""});
        tts_inst.Add("OnClickKeyClose", new TapTextSettingBase{text = "上了一把挂锁",se = ""});
        tts_inst.Add("KeyOpen", new TapTextSettingBase{text = "锁打开了！",se = "open"});
        tts_inst.Add("OnClickWhiteCatR6", new TapTextSettingBase{text = "那个宝箱能打开吗喵？",se = ""});
        tts_inst.Add("OnClickDoorClose", new TapTextSettingBase{text = "门锁着",se = ""});
        tts_inst.Add("OnClickCannonR7", new TapTextSettingBase{text = "是大炮。要是有点火的东西就好了…",se = ""});
        tts_inst.Add("UseItemMatch", new TapTextSettingBase{text = "糟糕…！",se = ""});
        tts_inst.Add("GetItemMatch", new TapTextSettingBase{text = "得到了火柴！",se = "get"});
        tts_inst.Add("GetItemCorkscrew", new TapTextSettingBase{text = "得到了开栓器！",se = "get"});
        tts_inst.Add("GetItemPhoto1", new TapTextSettingBase{text = "日记里夹着一张照片！",se = "get"});
        tts_inst.Add("OnClickPicture", new TapTextSettingBase{text = "是海盗们的照片",se = ""});
        tts_inst.Add("GetItemBread", new TapTextSettingBase{text = "得到了面包！",se = "get"});
        tts_inst.Add("QuestClear", new TapTextSettingBase{text = "咔嚓！打开了！",se = "correct"});
        tts_inst.Add("QuestFailure", new TapTextSettingBase{text = "好像不对…",se = "incorrect"});
        tts_inst.Add("GetItemSmallKey", new TapTextSettingBase{text = "得到了小钥匙！",se = "get"});
        tts_inst.Add("OnClickSeagull", new TapTextSettingBase{text = "海鸥在盯着我看…",se = ""});
        tts_inst.Add("OnClickWhiteCatR10", new TapTextSettingBase{text = "来到甲板上了喵！",se = ""});
        tts_inst.Add("OnClickPulley", new TapTextSettingBase{text = "有个好像能插进东西的洞",se = ""});
        tts_inst.Add("OnClickHole", new TapTextSettingBase{text = "甲板上有个洞",se = ""});
        tts_inst.Add("OnClickBossCatR10", new TapTextSettingBase{text = "“大炮准备好了吗？”",se = ""});
        tts_inst.Add("OnClickCannonR10", new TapTextSettingBase{text = "是大炮。要是能点火的话…",se = ""});
        tts_inst.Add("OnClickBarrel", new TapTextSettingBase{text = "里面装满了水",se = ""});
        tts_inst.Add("GetItemMap1", new TapTextSettingBase{text = "出现了一张藏宝图！",se = "get"});
        tts_inst.Add("GetItemMap2", new TapTextSettingBase{text = "地图上浮现出了路线！",se = "get"});
        tts_inst.Add("GetItemPhoto2", new TapTextSettingBase{text = "照片上浮现出了文字！",se = "get"});
        tts_inst.Add("GetItemIronRod", new TapTextSettingBase{text = "得到了金棒！",se = "get"});
        tapTextSetting_Chinese =tts_inst;
    }

    /// <summary>
    /// Returns a new object with the text for the current language; every other value than
    /// Japanese and English uses the Chinese table.
    /// </summary>
    public TapTextSettingBase GetTapTextData(string textID)
    {
        // A new object is made per call, so a caller that edits the returned text or se leaves the
        // stored entry unchanged.
        TapTextSettingBase taptext_inst = new TapTextSettingBase();
        // The comparison is exact and case-sensitive, so japanese or ja-JP does not match and
        // falls through to the Chinese table.
        if(Initializer.language == "Japanese"){
            // The indexer throws KeyNotFoundException for an ID missing from the chosen table;
            // each branch looks the ID up twice, once per field.
            taptext_inst.text = tapTextSetting[textID].text;
            taptext_inst.se = tapTextSetting[textID].se;
        } else if(Initializer.language == "English"){
            // Same two lookups in the English table; for example, GetItemKey gives Got the key!
            // with se get.
            taptext_inst.text = tapTextSetting_Overseas[textID].text;
            taptext_inst.se = tapTextSetting_Overseas[textID].se;
        } else {
            // Reached for any other language value, including null; for example, a language of
            // Korean with KeyOpen gives 锁打开了！ with se open.
            taptext_inst.text = tapTextSetting_Chinese[textID].text;
            taptext_inst.se = tapTextSetting_Chinese[textID].se;
        }
        return taptext_inst;
    }
}

/// <summary>
/// Data for one tap text: the line shown in the text area and the sound effect played with it.
/// </summary>
public class TapTextSettingBase
{
    /// <summary>
    /// Both fields stay null unless set; every entry built in TapTextSetting sets both to a string,
    /// possibly empty, so GetTapTextData returns no nulls unless a table was replaced.
    /// </summary>
    public string text;
    public string se;
}
