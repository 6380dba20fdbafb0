/*
 * Shares a game-over line together with the store URL. The text is picked by exact match on
 * Initializer.language, and any value other than Japanese or English, including null, gets the
 * Chinese text.
 */
using UnityEngine;

/// <summary>
/// ゲームオーバー画面のシェアボタン
/// </summary>
public class ShareController : MonoBehaviour
{
    public void OnClickShare()
    {
        string text;
        if (Initializer.language == "Japanese")
        {
            text = "脱出に失敗したにゃ…もう一度チャレンジ！";
        }
        else if (Initializer.language == "English")
        {
            text = "I failed to escape... One more try!";
        }
        else
        {
            text = "逃脱失败了喵…再挑战一次！";
        }
        SocialConnector.SocialConnector.Share(text, URL.GetStoreURL());
    }
}
