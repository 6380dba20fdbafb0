/*
 * Sets up the title screen: scans the front and back canvases into two lookups, updates saved
 * counters, restarts title music, swaps in localized art for non-Japanese languages and, after a
 * clear, offers the review popup. Start and Continue both branch on the saved GameStart flag,
 * sending a new player to the opening comic and otherwise to a confirm popup or straight into the
 * game. The other buttons open external pages through URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// タイトル画面のManager
/// </summary>
public class TitleManager : LayoutController
{
    private AtlasSprite atlasSprite1;
    private AtlasSprite atlasSprite2;
    public GameObject popup;

    /// <summary>
    /// フロント画像が入ったキャンバスにあるオブジェクトのディレクトリ
    /// </summary>
    private Dictionary<string, GameObject> frontGO = new Dictionary<string, GameObject>();

    /// <summary>
    /// 背景画像が入ったキャンバスにあるオブジェクトのディレクトリ
    /// </summary>
    private Dictionary<string, GameObject> backGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        // Each lookup is taken right after the scan of its own canvas, before the next scan runs.
        ObjectController.GetAllGameObject(GameObject.Find("CanvasFront"));
        frontGO = ObjectController.ObjectGO;

        ObjectController.GetAllGameObject(GameObject.Find("CanvasBack"));
        backGO = ObjectController.ObjectGO;


        //ヒントからゲームを再開したか？
        UserData.SetFlag("IsHint", false);

        // Incremented on every title visit; a missing key reads as 0, so the first visit stores 1.
        int pausedCount = UserData.GetInt("PausedCount");
        pausedCount++;
        UserData.SetInt("PausedCount", pausedCount);

        //広告が出ているかもしれないので、止める
        Sound.StopAllSound();
        Sound.PlayBGM("Title", 1.0f);

        // Also counts each title visit, under the PlayCount key.
        UserData.SetPlayCount();

        //海外用
        if (Initializer.language == "Japanese")
        {   //日本語

        }
        else if (Initializer.language == "English")
        {   //英語

            atlasSprite1 = new AtlasSprite("Images/Overseas/Other1_Texture_Overseas");

            atlasSprite2 = new AtlasSprite("Images/Overseas/Other2_Texture_Overseas");

            SetImageOverseas();
        }
        else
        {   //中国

            atlasSprite1 = new AtlasSprite("Images/Chinese/Other1_Texture_Overseas");

            atlasSprite2 = new AtlasSprite("Images/Chinese/Other2_Texture_Overseas");

            SetImageOverseas();
        }

        // クリア後のタイトルでは、「今後表示しない」が選ばれるまでレビューを促す
        if (UserData.GetFlag("GameClear") && !UserData.IsGetNoReviewPopup())
        {
            OpenPopupReview();
        }

        yield return null;
    }

    /// <summary>
    /// 画像を変更（海外用）
    /// </summary>
    private void SetImageOverseas()
    {
        // The logo lives on the back canvas; buttons and the banner are on the front one.
        backGO["Logo"].GetComponent<SpriteRenderer>().sprite = atlasSprite2.GetSprite("Logo");

        frontGO["ButtonStart"].GetComponent<Image>().sprite = atlasSprite1.GetSprite("ButtonStart");
        frontGO["ButtonContinue"].GetComponent<Image>().sprite = atlasSprite1.GetSprite("ButtonContinue");
        frontGO["Banner"].GetComponent<Image>().sprite = atlasSprite2.GetSprite("banner");
        frontGO["ButtonFirstGame"].GetComponent<Image>().sprite = atlasSprite1.GetSprite("ButtonFirstGame");
        frontGO["PrivacyPolicy"].GetComponent<Image>().sprite = atlasSprite1.GetSprite("PrivacyPolicy_en");
    }

    /// <summary>
    /// 「はじめから」ボタンが押された時
    /// </summary>
    public void OnClickStart()
    {
        // With no saved game Start goes straight to the opening; with one, the player confirms
        // first.
        if (UserData.GetFlag("GameStart") == false)
        {
            ChangeScene("MangaScene");
        }
        else
        {
            OpenPopupContinue();
        }
    }

    /// <summary>
    /// 「つづきから」ボタンが押された時
    /// </summary>
    public void OnClickContinue()
    {
        //ゲームのデータがないときはつづきからを選択できない
        if (UserData.GetFlag("GameStart") == false)
        {
            //ゲームスタートのオープニング再生
            ChangeScene("MangaScene");
        }
        else
        {
            //つづきからスタート
            ChangeScene("GameScene");
            // The banner ad is shown only when resuming an existing game.
            GameAdManager.Instance.ShowBanner();
        }
    }

    /// <summary>
    /// 他アプリを見るボタン
    /// </summary>
    public void OnClickOtherApp()
    {

        Sound.PlaySE("pyoko", 1.0f);
            Application.OpenURL(URL.OtherAppURL());
    }

    /// <summary>
    ///ヘルプ・ザ・キャット1のURLを開く
    /// </summary>
    public void OnClickHelpTheCat1URL()
    {
        Sound.PlaySE("pyoko", 1.0f);
        Application.OpenURL(URL.HelpTheCat1URL());
    }

    /// <summary>
    /// 広告バナー
    /// </summary>
    public void OnClickBanner()
    {
        Sound.PlaySE("pyoko", 1.0f);
        // Opens the same page as OnClickHelpTheCat1URL.
        Application.OpenURL(URL.HelpTheCat1URL());
    }

    /// <summary>
    /// プライバシーポリシー
    /// </summary>
    public void OnClickPrivacyPolicy()
    {
        Sound.PlaySE("pyoko", 1.0f);
        Application.OpenURL(URL.PrivacyPolicyURL());
    }

    /// <summary>
    /// 最初から始めるかの確認ポップアップを開く
    /// </summary>
    public void OpenPopupContinue()
    {
        // Popups are parented under popup with their local layout kept.
        GameObject popupObj = Instantiate(Resources.Load("Prefabs/Popup/Popup_Continue")) as GameObject;
        popupObj.transform.SetParent(popup.transform, false);
    }

    /// <summary>
    /// 最後にレビューを促すポップアップが表示された時に表示する
    /// </summary>
    public void OpenPopupReview()
    {
        GameObject popupObj = Instantiate(Resources.Load("Prefabs/Popup/Popup_Review")) as GameObject;
        popupObj.transform.SetParent(popup.transform, false);
    }
}
