using UnityEngine;

/// <summary>
/// ゲームのユーザーの進行状況を保存できるシステム
/// クリア情報、進行具合、アイテム所持条件、セリフの出力状態が保存されます
/// </summary>
public class UserData : MonoBehaviour
{
    /// <summary>
    /// 選択中のアイテム
    /// </summary>
    public static int selectedItem;

    /// <summary>
    /// 現在まで訪れた部屋の数
    /// バックで加算
    /// </summary>
    public static int nowRoomNumber = 0;

    /// <summary>
    /// アイテム詳細の表示中か
    /// </summary>
    public static bool isDetail;

    //---------------------------フラグ管理
    /// <summary>
    /// 特定のフラグがあるか取得
    /// </summary>
    public static bool GetFlag(string progress)
    {
        // A flag missing from PlayerPrefs reads as false.
        return GetBool(string.Empty + progress, false);
    }

    /// <summary>
    /// 特定のフラグがあるかの設定
    /// </summary>
    public static void SetFlag(string progress, bool flag = true)
    {
        SetBool(string.Empty + progress, flag);
    }

    /// <summary>
    /// PlayerPrefs取得
    /// </summary>
    public static int GetInt(string name)
    {
        // PlayerPrefs returns 0 for a missing key.
        return PlayerPrefs.GetInt(name);
    }

    /// <summary>
    /// PlayerPrefs保存
    /// </summary>
    public static void SetInt(string name, int number)
    {
        PlayerPrefs.SetInt(name, number);
    }

    /// <summary>
    /// アイテムの所持数を取得
    /// </summary>
    public static int GetItemNumber(int itemBagNumber)
    {
        // Key is "Item" plus the bag number, so bag 3 reads "Item3".
        return PlayerPrefs.GetInt("Item" + itemBagNumber);
    }

    /// <summary>
    /// アイテムの所持数を取得
    /// </summary>
    public static void SetItemNumber(int itemBagNumber, int itemNumber)
    {
        PlayerPrefs.SetInt("Item" + itemBagNumber, itemNumber);
    }

    /// <summary>
    /// プレイ回数を取得
    /// </summary>
    public static int GetPlayCount()
    {
        return PlayerPrefs.GetInt("PlayCount");
    }

    /// <summary>
    /// プレイ回数を設定
    /// </summary>
    public static void SetPlayCount()
    {
        // Adds one to the stored count per call; the first call stores 1.
        PlayerPrefs.SetInt("PlayCount", GetPlayCount() + 1);
    }

    /// <summary>
    /// レビューを促すポップアップが表示されたか
    /// </summary>
    public static bool IsGetNoReviewPopup()
    {
        return GetBool("GetNoReviewPopup", false);
    }

    /// <summary>
    /// レビューを促すポップアップが表示されたか
    /// </summary>
    public static void SetGetNoReviewPopup(bool flag = true)
    {
        SetBool("GetNoReviewPopup", flag);
    }

    /// <summary>
    /// 謎解き答え取得
    /// </summary>
    public static int GetBoxQuestAnswer(int number)
    {
        return PlayerPrefs.GetInt("BoxQuestNumber" + number);
    }

    /// <summary>
    /// 謎解き答え保存
    /// </summary>
    public static void SetBoxQuestAnswer(int number, int count)
    {
        PlayerPrefs.SetInt("BoxQuestNumber" + number, count);
    }

    /// <summary>
    /// PlayerPrefs
    /// boolをget
    /// </summary>
    private static bool GetBool(string key, bool defaultValue)
    {
        // Stored as int 1 or 0, and any stored value other than 1 reads as false. Flags share the
        // PlayerPrefs key space with the int keys, so a flag name must not match one of them.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    /// <summary>
    /// PlayerPrefs
    /// bool set
    /// </summary>
    private static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
