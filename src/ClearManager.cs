/*
 * Drives the clear screen. On activation it gathers the named objects under CanvasClear and swaps
 * in localized button, mark and banner images for languages other than Japanese. For Japanese it
 * hides the banner instead. The click handlers then play a sound effect and either return to the
 * title scene or open an external link.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClearManager : LayoutController
{

    /// <summary>
    /// Name-to-object lookup taken from ObjectController after GetAllGameObject runs.
    /// SetImageOverseas and the banner step look objects up by name, so it must be filled before
    /// either of them runs.
    /// </summary>
    Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

    private AtlasSprite atlasSprite1;
    private AtlasSprite atlasSprite2;
    /// <summary>
    /// Loaded only for languages other than Japanese and English. SetImageOverseas checks it for
    /// null to decide whether to replace the other-app button image.
    /// </summary>
    private AtlasSprite atlasSprite3;

    //開始処理
    public override IEnumerator OnActiveLayout()
    {

        ObjectController.GetAllGameObject(GameObject.Find("CanvasClear"));
        GO = ObjectController.ObjectGO;

        //ローカライズ
        if (Initializer.language == "Japanese")
        {
            //Do nothing
        }
        else if (Initializer.language == "English")
        {
            // English loads two atlases. In this branch atlasSprite3 stays unset, so the other-app
            // button keeps its default image.
            atlasSprite1 = new AtlasSprite("Images/Overseas/Other1_Texture_OverSeas");
            atlasSprite2 = new AtlasSprite("Images/Overseas/Other2_Texture_OverSeas");
            SetImageOverseas();
        }
        else
        {
            // Any language other than Japanese or English falls through to here and gets the
            // Chinese atlases, plus a third one.
            atlasSprite1 = new AtlasSprite("Images/Chinese/Other1_Texture_OverSeas");
            atlasSprite2 = new AtlasSprite("Images/Chinese/Other2_Texture_OverSeas");
            atlasSprite3 = new AtlasSprite("Images/Chinese/GameUI_Texture_OverSeas");
            SetImageOverseas();
        }

        //日本のみバナー非表示
        if (Initializer.language == "Japanese")
        {
            // Japanese uses the default images and only hides the banner. Other languages keep the
            // banner and show the localized banner1 sprite.
            GO["Banner"].SetActive(false);
        }

        yield return null;
    }

    //海外画像セット
    private void SetImageOverseas()
    {

        GO["EndMark"].GetComponent<Image>().sprite = atlasSprite2.GetSprite("ClearFinishMark");
        GO["ButtonTop"].GetComponent<Image>().sprite = atlasSprite1.GetSprite("CrearButtonTop");

        GO["ButtonReview"].GetComponent<Image>().sprite = atlasSprite1.GetSprite("CrearButtonReview");
        GO["Banner"].GetComponent<Image>().sprite = atlasSprite2.GetSprite("banner1");
        if (atlasSprite3 != null)
        {
            GO["ButtonOtherApp"].GetComponent<Image>().sprite = atlasSprite3.GetSprite("ButtonOtherApp");
        }

    }



    public void OnClickButtonTop()
    {
        Sound.PlaySE("pyoko");
        ChangeScene("TitleScene");
    }

    public void OnClickButtonReview()
    {
        Sound.PlaySE("pyoko");
        Application.OpenURL(URL.GetStoreURL());
    }

    public void OnClickOtherApp()
    {
        Sound.PlaySE("pyoko");
        Application.OpenURL(URL.OtherAppURL());
    }


    public void OnClickHelpTheCat1URL()
    {
        Sound.PlaySE("pyoko");
        Application.OpenURL(URL.HelpTheCat1URL());

    }

    /// <summary>
    /// Unlike the other handlers, this one plays no sound effect before opening the link.
    /// </summary>
    public void OnClickBanner()
    {
        Application.OpenURL(URL.HelpTheCat3URL());
    }
}
