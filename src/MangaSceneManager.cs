/*
 * Plays the opening or ending comic strip: the GameClear flag picks the strip, and Next and Return
 * slide it sideways one panel at a time with a DOTween move. clickCount is the index of the panel
 * in view and drives the target position, the scene change at the last panel and which of Return
 * and Previous is visible. The opening leads to GameScene with a banner ad after 7 panels, the
 * ending to ClearScene after 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// OP,EDのManager
/// </summary>
public class MangaSceneManager : LayoutController
{
    private AtlasSprite atlasSprite1;
    private AtlasSprite atlasSprite2;
    /// <summary>
    /// Either Opening or Ending, set in OnActiveLayout; the button handlers branch on this string.
    /// </summary>
    public string status;
    /// <summary>
    /// Transform of the active strip; every move targets it.
    /// </summary>
    private Transform moveTF;
    private int clickCount;
    public GameObject popup;

    /// <summary>
    /// Target x of the strip, moveDistance times clickCount; at -1000 per panel, panel 3 puts the
    /// strip at x = -3000.
    /// </summary>
    private float movePosition;

    public Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

    /// <summary>
    /// 移動幅
    /// </summary>
    private float moveDistance = -1000;

    public override IEnumerator OnActiveLayout()
    {
        ObjectController.GetAllGameObject(GameObject.Find("CanvasManga"));
        GO = ObjectController.ObjectGO;
        Sound.StopAllSound();
        Sound.PlayBGM("manga", 1.0f);

        //海外用
        if (Initializer.language == "Japanese")
        {   //日本語

        }
        else if (Initializer.language == "English")
        {   //英語

            atlasSprite1 = new AtlasSprite("Images/Overseas/Other1_Texture_OverSeas");
            atlasSprite2 = new AtlasSprite("Images/Overseas/Other2_Texture_OverSeas");

            SetImageOverseas();
        }
        else
        {   //中国語

            atlasSprite1 = new AtlasSprite("Images/Chinese/Other1_Texture_OverSeas");
            atlasSprite2 = new AtlasSprite("Images/Chinese/Other2_Texture_OverSeas");

            SetImageOverseas();
        }

        ClickEvent.SetOnClickEvent(GO["ButtonNext"], () => { OnClickButtonNext(); });
        ClickEvent.SetOnClickEvent(GO["ButtonReturn"], () => { OnClickButtonReturn(); });
        ClickEvent.SetOnClickEvent(GO["ButtonPrevious"], () => { OpenPopupSynopsis(); });

        // A cleared game shows the ending, otherwise the opening.
        if (UserData.GetFlag("GameClear"))
        {
            status = "Ending";
        }
        else
        {
            status = "Opening";
        }

        if (status == "Opening")
        {
            GO["Opening"].SetActive(true);
            GO["Ending"].SetActive(false);
            moveTF = GO["Opening"].transform;
        }

        else if (status == "Ending")
        {
            GO["Opening"].SetActive(false);
            GO["Ending"].SetActive(true);
            // The ending has no synopsis button, so it stays hidden for the whole scene.
            GO["ButtonPrevious"].SetActive(false);
            moveTF = GO["Ending"].transform;
        }

        // The strip restarts at panel 0 on each activation, matching clickCount.
        moveTF.localPosition = new Vector3(0, 0, 0);
        clickCount = 0;
        yield return null;
    }

    /// <summary>
    /// 画像を変更（海外用）
    /// </summary>
    private void SetImageOverseas()
    {
        // Sprite names run one behind object names: object OpeningManga_1 takes sprite
        // OpeningManga_0 from the second atlas, objects 2..7 take sprites 1..6 from the first, so
        // OpeningManga_4 shows OpeningManga_3.
        GO["OpeningManga_1"].GetComponent<SpriteRenderer>().sprite = atlasSprite2.GetSprite("OpeningManga_0");

        for (int i = 2; i <= 7; i++)
        {
            GO["OpeningManga_" + (i)].GetComponent<SpriteRenderer>().sprite = atlasSprite1.GetSprite("OpeningManga_" + (i - 1));
        }

        for (int i = 1; i <= 3; i++)
        {
            GO["EndingManga_" + (i)].GetComponent<SpriteRenderer>().sprite = atlasSprite2.GetSprite("EndingManga_" + i);
        }

        GO["ButtonNext"].GetComponent<SpriteRenderer>().sprite = atlasSprite1.GetSprite("ButtonNext");
        GO["ButtonReturn"].GetComponent<SpriteRenderer>().sprite = atlasSprite1.GetSprite("ButtonReturn");
        GO["ButtonPrevious"].GetComponent<SpriteRenderer>().sprite = atlasSprite1.GetSprite("ButtonPrevious");
    }


    /// <summary>
    /// Nextボタンがクリックされたときの処理
    /// </summary>
    public void OnClickButtonNext()
    {
        Sound.PlaySE("pyoko", 1.0f);

        if (status == "Opening")
        {
            // Opening panels are 0..6, so Next on panel 6 leaves for GameScene instead of moving.
            if (clickCount >= 6)
            {
                ChangeScene("GameScene");
                GameAdManager.Instance.ShowBanner();
                return;
            }
        }
        else if (status == "Ending")
        {
            // Ending panels are 0..2; Next on panel 2 goes to ClearScene.
            if (clickCount >= 2)
            {
                ChangeScene("ClearScene");
                return;
            }
        }

        // Incremented before computing the target, so from panel 0 the strip moves to x = -1000.
        clickCount++;

        movePosition = moveDistance * clickCount;

        //移動
        moveTF.DOLocalMove(new Vector3(movePosition, 0, 0), 0.5f);

        // Returnボタンの表示管理
        SetButtonReturn();
    }

    /// <summary>
    /// Returnボタンがクリックされたときの処理
    /// </summary>
    public void OnClickButtonReturn()
    {
        Sound.PlaySE("pyoko", 1.0f);

        // At panel 0 Return does nothing, which keeps clickCount from going negative.
        if (clickCount == 0)
        {
            //画像が最初の位置にあるとき
            return;
        }
        else
        {
            clickCount--;
        }

        movePosition = moveDistance * clickCount;

        //移動
        moveTF.DOLocalMove(new Vector3(movePosition, 0, 0), 0.5f);

        // Returnボタンの表示管理
        SetButtonReturn();
    }

    /// <summary>
    /// Returnボタンの表示の管理
    /// </summary>
    private void SetButtonReturn()
    {
        // In the opening, panel 0 swaps Return for the synopsis button; the ending only toggles
        // Return because Previous stays hidden.
        if (status == "Opening")
        {
            if (clickCount == 0)
            {
                GO["ButtonReturn"].SetActive(false);
                GO["ButtonPrevious"].SetActive(true);
            }
            else
            {
                GO["ButtonReturn"].SetActive(true);
                GO["ButtonPrevious"].SetActive(false);
            }
        }
        else if (status == "Ending")
        {
            if (clickCount == 0)
            {
                GO["ButtonReturn"].SetActive(false);
            }
            else
            {
                GO["ButtonReturn"].SetActive(true);
            }
        }
    }

    /// <summary>
    /// あらすじポップアップを開く
    /// </summary>
    public void OpenPopupSynopsis()
    {
        // Parented under popup with its local layout kept.
        GameObject popupObject = Instantiate(Resources.Load("Prefabs/Popup/Popup_Synopsis")) as GameObject;
        popupObject.transform.SetParent(popup.transform, false);
    }
}
