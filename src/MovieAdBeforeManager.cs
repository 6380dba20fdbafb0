using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 動画を見せるか聞くシーンのManager
/// </summary>
public class MovieAdBeforeManager : LayoutController
{
    private AtlasSprite atlasSprite;
    public GameObject popup;

    /// <summary>
    /// 次のシーンを設定
    /// </summary>
    private static Action nextSceneAction;

    private Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        ObjectController.GetAllGameObject(GameObject.Find("CanvasMovieAdBefore"));
        GO = ObjectController.ObjectGO;

        // A video watched for a hint also sets watchVideo; this scene waits for its own video.
        GameAdManager.watchVideo = false;

        Sound.StopAllSound();

        Sound.PlaySE("Thinking", 1.0f);

        //海外用
        if (Initializer.language == "Japanese")
        {   //日本語

        }
        else if (Initializer.language == "English")
        {   //英語

            atlasSprite = new AtlasSprite("Images/Overseas/Other2_Texture_Overseas");
            SetImageOverseas();
        }
        else
        {   //中国

            // Any language other than Japanese and English uses the Chinese atlas.
            atlasSprite = new AtlasSprite("Images/Chinese/Other2_Texture_Overseas");
            SetImageOverseas();
        }

        yield return null;
    }

    /// <summary>
    /// 画像を変更（海外用）
    /// </summary>
    private void SetImageOverseas()
    {
        GO["MovieAdBeforeFukidashi"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("MovieAdBeforeFukidashi");
        GO["MovieAdBeforeText"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("MovieAdBeforeText");
    }

    void Update()
    {
        // Polled every frame until an ad callback sets watchVideo; MovieFinishAction clears it.
        if (GameAdManager.watchVideo == false)
        {
            return;
        }

        MovieFinishAction();
    }


    /// <summary>
    /// 動画広告を見終わったあと
    /// </summary>
    private void MovieFinishAction()
    {
        // Cleared so Update does not run this again on the next frame.
        GameAdManager.watchVideo = false;
        //ゲームオーバー画面へ遷移
        ChangeScene("GameOverScene");
    }

    #region ボタン
    /// <summary>
    ///　広告を見るボタン
    /// </summary>
    public void OnClickButtonOk()
    {
        Sound.PlaySE("pyoko", 1.0f);

        // Both callbacks set watchVideo, so Update moves to the game over scene whether or not the
        // video played. On failure the no-video popup is opened first.
        GameAdManager.Instance.ShowVideo(() =>
        {
            Debug.Log ("播放视频广告成功");
            GameAdManager.watchVideo = true;
        }, () =>
        {
            Debug.Log ("播放视频广告失败");
            OpenPopupNoMovie();
            GameAdManager.watchVideo = true;
        });
    }

    /// <summary>
    /// 動画ない場合のワンポップアップを開く
    /// </summary>
    private void OpenPopupNoMovie()
    {
        GameObject popupObj = Instantiate(Resources.Load("Prefabs/Popup/Popup_NoMovie")) as GameObject;
        popupObj.transform.SetParent(popup.transform, false);
    }
    #endregion
}
