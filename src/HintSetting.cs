/*
 * Holds the game's puzzle hints in three fixed tables, one each for Japanese, English and Chinese
 * text, keyed by hint IDs 1 through 10 and built once by the static constructor. Each lookup picks
 * a table by comparing Initializer.language with "Japanese" and then "English". Any other value,
 * null included, falls through to the Chinese table. GetHintData returns a copy of one hint, and
 * GetHintDataList returns the hints for one page of seven. GetMaxPage gives the page count that
 * bounds the page numbers GetHintDataList can serve.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HintSetting : MonoBehaviour
{
    /// <summary>
    /// Japanese hint table. All three tables are static, so every HintSetting component shares the
    /// same data, and each table holds the same ten IDs.
    /// </summary>
    static Dictionary<int, HintSettingBase> hintSetting;
    static Dictionary<int, HintSettingBase> hintSetting_Overseas;
    static Dictionary<int, HintSettingBase> hintSetting_Chinese;

    /// <summary>
    /// Runs once before the class is first used, so the tables are filled before any lookup. Each
    /// table must keep its IDs running from 1 without gaps, because GetHintDataList stops at the
    /// first ID above the table's Count and indexes every lower ID directly.
    /// </summary>
    static HintSetting(){
        Dictionary<int, HintSettingBase> hs_inst = new Dictionary<int, HintSettingBase>();
        hs_inst.Add(1, new HintSettingBase
        {
            hintTitle = "牢屋の出方",hintDetail = "チーズを手に入れましょう",
            hintMoreDetail = "ねずみにチーズをあげてみましょう"
        });

        hs_inst.Add(2, new HintSettingBase
        {
            hintTitle = "棚の謎",hintDetail = "剣が置いてある棚の模様をよく見てみましょう",
            hintMoreDetail = "剣置き場の柵のシミがヒントになっています。\n答えは「左・右・左・左・右」"
        });
        hs_inst.Add(3, new HintSettingBase
        {
            hintTitle = "大砲の前にある扉",hintDetail = "おにぎりを欲しがっている子はいませんでしたか？",
            hintMoreDetail = "ねずみにおにぎりを渡すと扉のカギがもらえます。\n大砲をうつと失敗するので注意。"
        });
        hs_inst.Add(4, new HintSettingBase
        {
            hintTitle = "宝箱の謎",hintDetail = "おにぎりを手に入れた部屋の棚から「ボトル」を入手します。\n海賊旗のある部屋の床に落ちている「コルク抜き」をアイテム合成しましょう。",
            hintMoreDetail = "宝の地図を樽の水に浸すと道が示されます\n答えは森・火山・川・湖"
        });
        hs_inst.Add(5, new HintSettingBase
        {
            hintTitle = "海賊旗の部屋にある箱",hintDetail = "同じ部屋にある日記に写真が挟まってます",
            hintMoreDetail = "写真を樽の水に浸すと絵柄が変化します、答えは\n剣→「魚」、「望遠鏡」→「ちくわ」、\n「カモメ」→カモメ、？→「カニ」"
        });

        hs_inst.Add(6, new HintSettingBase
        {
            hintTitle = "甲板への柵の開け方", hintDetail = "海賊旗のある部屋で手に入れたアイテムです",
            hintMoreDetail = "棚の謎を解いて手に入た小さなカギで開けられます"
        });
        hs_inst.Add(7, new HintSettingBase
        {
            hintTitle = "甲板の滑車の動かし方", hintDetail = "レバーのような部品があれば動きそうです",
            hintMoreDetail = "宝箱から手に入れた金の棒を使います。\nレバーを降ろしましょう"
        });
        hs_inst.Add(8, new HintSettingBase
        {
            hintTitle = "木箱の謎", hintDetail = "木箱に描いてあるマークをどこかで見ませんでしたか？",
            hintMoreDetail = "今まで見てきた部屋にあった海賊マークの合計数を入力します。\n答えは「０８」"
        });
        hs_inst.Add(9, new HintSettingBase
        {
            hintTitle = "樽に入った猫の謎", hintDetail = "甲板の木箱の中をよく見てみましょう",
            hintMoreDetail = "メモにかかれた数字が答えです\n答えは「１・６・８」"
        });
        hs_inst.Add(10, new HintSettingBase
        {
            hintTitle = "脱出の仕方", hintDetail = "大砲に使うマッチは階段の横にあるランプにあります。ただ、条件を満たしてないと…",
            hintMoreDetail = "猫を助ける前に大砲を使うと失敗するので注意。\n木箱の後ろの船をタップしたらクリアです。"
        });

        // hs_inst is only a builder variable. It gets a new dictionary after each table is stored,
        // so the three fields never point at the same dictionary.
        hintSetting = hs_inst;

        hs_inst = new Dictionary<int, HintSettingBase>();

        hs_inst.Add(1, new HintSettingBase
        {
            hintTitle = "Destination of a prison",hintDetail = "Let's get cheese",
            hintMoreDetail = "Give cheese to a mouse"
        });

        hs_inst.Add(2, new HintSettingBase
        {
            hintTitle = "Mystery of the shelf",hintDetail = "Shelves with swords are a hint",
            hintMoreDetail = "A stain on the fence of the sword shelter is a hint.The answer is left, right, left, left, right"
        });
        hs_inst.Add(3, new HintSettingBase
        {
            hintTitle = "Door before the cannon",hintDetail = "Who wanted rice balls?",
            hintMoreDetail = "You pass the rice ball to the rat and you will receive the key."
        });
        hs_inst.Add(4, new HintSettingBase
        {
            hintTitle = "Mystery of treasure chests",hintDetail = "Get a 'bottle' from the shelves in the room you picked on rice balls.We synthesize items 'corkscrew' falling on the floor of a room with pirate flag",
            hintMoreDetail = "Soaking the treasure map in the barrel water will show you the way.The answer is forest · volcano · river · lake"
        });
        hs_inst.Add(5, new HintSettingBase
        {
            hintTitle = "Box in the pirate flag room",hintDetail = "Pictures are caught in a diary in the same room",
            hintMoreDetail = "Let's use the photo for the water of the barrel! The answer is  'Sword' → 'fish','Telescope' → 'Chikuwa','Gulls' → 'Gulls','?' → 'crab'"
        });

        hs_inst.Add(6, new HintSettingBase
        {
            hintTitle = "How to open the padlock", hintDetail = "I got it in a room with a pirate flag",
            hintMoreDetail = "You can open it with a small key you get by solving the mystery of the shelf"
        }); 
        hs_inst.Add(7, new HintSettingBase
        {
            hintTitle = "How to move a pulley", hintDetail = "It seems to move if there are parts like a lever",
            hintMoreDetail = "I will use the gold rod I got from the treasure box."
        });
        hs_inst.Add(8, new HintSettingBase
        {
            hintTitle = "Mystery of a wooden box", hintDetail = "Did not you see the mark on the wooden box?",
            hintMoreDetail = "Enter the total number of marks in various rooms. The answer is '08'"
        });
        hs_inst.Add(9, new HintSettingBase
        {
            hintTitle = "How to help a cat", hintDetail = "Let's look inside the wooden box",
            hintMoreDetail = "The number in the memo is the answer. The answer is '1 · 6 · 8'"
        });
        hs_inst.Add(10, new HintSettingBase
        {
            hintTitle = "How to escape", hintDetail = "Let's use matches for cannons.",
            hintMoreDetail = "Match is on the lamp next to the stairs. Be careful not to use the cannon before helping the cat."
        });

        hintSetting_Overseas = hs_inst;

        hs_inst = new Dictionary<int, HintSettingBase>();
        hs_inst.Add(1, new HintSettingBase
        {
            hintTitle = "从牢房里出的方法",hintDetail = "拿到奶酪",
            hintMoreDetail = "把奶酪给小老鼠"
        });

        hs_inst.Add(2, new HintSettingBase
        {
            hintTitle = "柜子的秘密",hintDetail = "仔细观察放着剑的架子的样子",
            hintMoreDetail = "剑架的栏杆上的痕迹就是线索\n答案是「左・右・左・左・右」"
        });
        hs_inst.Add(3, new HintSettingBase
        {
            hintTitle = "大炮前的门",hintDetail = "谁想要饭团的啊?",
            hintMoreDetail = "把饭团给小老鼠的话可以得到门的钥匙\n注意开炮的话是会失败的哦"
        });
        hs_inst.Add(4, new HintSettingBase
        {
            hintTitle = "宝箱的秘密",hintDetail = "拿到饭团的那个屋里的书柜上，可以拿到瓶子\n与海贼旗帜的房间地上的开栓器合成的话",
            hintMoreDetail = "把藏宝图泡到桶中的水里就会出现路线了\n答案是森林・火山・川・湖"
        });
        hs_inst.Add(5, new HintSettingBase
        {
            hintTitle = "海盗旗房间的箱子",hintDetail = "这个屋里的一本日记里夹着一张照片",
            hintMoreDetail = "把这张照片泡到桶中的水里会发生变化哦\n答案是剑→「鱼」、「望远镜」→「竹轮」、\n「海鸥」→海鸥、？→「螃蟹」"
        });

        hs_inst.Add(6, new HintSettingBase
        {
            hintTitle = "怎么打开上甲板的舱门", hintDetail = "海盗旗的房间里可以得到钥匙",
            hintMoreDetail = "解开盒子的话可以得到小钥匙"
        });
        hs_inst.Add(7, new HintSettingBase
        {
            hintTitle = "操作甲板上的机关方法", hintDetail = "需要一个可以作为把手的东西",
            hintMoreDetail = "从宝箱里拿到的金棒就用在这里吧\n把把手按下去吧"
        });
        hs_inst.Add(8, new HintSettingBase
        {
            hintTitle = "木箱的秘密", hintDetail = "木箱上的标志是不是有点眼熟呢?",
            hintMoreDetail = "数一数所有房间里出现的标志一共有几个吧\n答案是'08'"
        });
        hs_inst.Add(9, new HintSettingBase
        {
            hintTitle = "怎么救桶里的猫", hintDetail = "仔细查看甲板上的木箱",
            hintMoreDetail = "上面写着数字就是答案哦\n '1 · 6 · 8'"
        });
        hs_inst.Add(10, new HintSettingBase
        {
            hintTitle = "逃脱的方法", hintDetail = "给大炮点火用的火柴在台阶旁的灯的下面。但是、条件不满足的话",
            hintMoreDetail = "在救出猫大哥前开炮的话就失败了哦\n最后点击木箱后面的木筏就成啦！"
        });

        hintSetting_Chinese = hs_inst;
    }

    /// <summary>
    /// Builds a new HintSettingBase and copies the three strings from the selected language's
    /// entry, so changing the result does not alter the table. An ID that is not a key throws
    /// KeyNotFoundException from the dictionary indexer.
    /// </summary>
    public HintSettingBase GetHintData(int hintID)
    {
        HintSettingBase hs_inst = new HintSettingBase();
        if(Initializer.language == "Japanese"){
            hs_inst.hintTitle = hintSetting[hintID].hintTitle;
            hs_inst.hintDetail = hintSetting[hintID].hintDetail;
            hs_inst.hintMoreDetail = hintSetting[hintID].hintMoreDetail;
        } else if(Initializer.language == "English"){
            hs_inst.hintTitle = hintSetting_Overseas[hintID].hintTitle;
            hs_inst.hintDetail = hintSetting_Overseas[hintID].hintDetail;
            hs_inst.hintMoreDetail = hintSetting_Overseas[hintID].hintMoreDetail;
        } else {
            hs_inst.hintTitle = hintSetting_Chinese[hintID].hintTitle;
            hs_inst.hintDetail = hintSetting_Chinese[hintID].hintDetail;
            hs_inst.hintMoreDetail = hintSetting_Chinese[hintID].hintMoreDetail;
        }
        return hs_inst;
    }

    /// <summary>
    /// Returns the hints for a 1-based page of up to seven entries. Example: page 2 gives
    /// firstHintID 7*(2-1)+1 = 8, and the loop tries IDs 8 to 14; with ten hints it stops after ID
    /// 10, giving three entries. Page 1 gives IDs 1 to 7.
    /// </summary>
    public Dictionary<int, HintSettingBase> GetHintDataList(int page){
        int firstHintID = 7 * (page - 1) + 1;
        Dictionary<int, HintSettingBase> hintTable = new Dictionary<int, HintSettingBase>();
        // The selected table is copied into hintTable first. The returned dictionary holds the
        // same HintSettingBase objects as the static table, not the copies that GetHintData makes.
        if(Initializer.language == "Japanese"){
            foreach(KeyValuePair<int, HintSettingBase> kvp in hintSetting){
                hintTable[kvp.Key] = kvp.Value;
            }
        } else if(Initializer.language == "English"){
            foreach(KeyValuePair<int, HintSettingBase> kvp in hintSetting_Overseas){
                hintTable[kvp.Key] = kvp.Value;
            }
        } else {
            foreach(KeyValuePair<int, HintSettingBase> kvp in hintSetting_Chinese){
                hintTable[kvp.Key] = kvp.Value;
            }
        }
        Dictionary<int, HintSettingBase> pageHints = new Dictionary<int, HintSettingBase>();
        // The bound firstHintID + 6 caps a page at seven IDs. The Count check assumes the IDs are
        // contiguous from 1, so once i passes the number of entries no later ID is tried. page
        // must be 1 or more: page 0 starts at 7*(-1)+1 = -6, which is not a key, and the indexer
        // throws.
        for(int i = firstHintID; i <= (firstHintID + 6); i++){
            if(i > (hintTable.Count)){
                break;
            }
            pageHints[i] = hintTable[i];
        }
        return pageHints;
    }

    /// <summary>
    /// Rounds the hint count up to whole pages of seven, using the Japanese table's count; the
    /// other tables hold the same IDs. With ten hints, 10 % 7 = 3, so the result is 10 / 7 + 1 = 2.
    /// Fourteen hints would give exactly 2, and an empty table gives 0.
    /// </summary>
    public static int GetMaxPage(){
        int count = hintSetting.Count;
        if(count % 7 == 0){
            count = count / 7;
        } else {
            count = count / 7 + 1;
        }
        return count;
    }
}

/// <summary>
/// Plain holder for one hint's three texts: a title, a first hint, and a more detailed follow-up
/// hint.
/// </summary>
public class HintSettingBase
{
    public string hintTitle;
    public string hintDetail;
    public string hintMoreDetail;
}
