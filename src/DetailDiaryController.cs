/*
 * Shows a four-page diary close-up. The right button advances the page, wrapping from 4 back to 1,
 * and SetImage keeps only the current page object active. For English or any other non-Japanese
 * language, the diary text sprite is swapped for one from a language-specific atlas. A photo in
 * the diary can be taken once as item 11.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailDiaryController : LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    GameManager gameManager;
    AtlasSprite atlasSprite;
    int page;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;

        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // For Japanese no atlas is loaded and the layout's own sprite stays; only SetImageOverseas
        // reads atlasSprite.
        if (Initializer.language == "Japanese")
        {

        }
        else if (Initializer.language == "English")
        {
            atlasSprite = new AtlasSprite("Images/Overseas/Other2_Texture_Overseas");
            SetImageOverseas();
        }
        else
        {
            atlasSprite = new AtlasSprite("Images/Chinese/Other2_Texture_Overseas");
            SetImageOverseas();
        }
        gameManager.SetArrow("");
        // Every opening starts again at page 1.
        page = 1;
        SetImage();

        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => gameManager.HideDetail());
        ClickEvent.SetOnClickEvent(roomGO["ButtonRight"], () => MovePage(), true);
        ClickEvent.SetOnClickEvent(roomGO["DiaryPhoto"], () => GetItemPhoto());

        ChangeImagesByFlag();

        yield return null;
    }
    void SetImageOverseas()
    {
        roomGO["DiaryText"].GetComponent<SpriteRenderer>().sprite = atlasSprite.GetSprite("Pop_DiaryText");
    }
    void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("GetItemPhoto"))
        {
            roomGO["DiaryPhoto"].SetActive(false);
        }
    }

    void MovePage()
    {
        if (page < 4)
        {
            page++;
        }
        else
        {
            page = 1;
        }
        Sound.PlaySE("page", 1f);
        SetImage();
    }
    void SetImage()
    {
        // All four pages are hidden first, so exactly one Diary object is left active.
        for (int i = 1; i <= 4; i++)
        {
            roomGO["Diary" + i].SetActive(false);
        }
        roomGO["Diary" + page].SetActive(true);

        // The photo flag is reapplied after each page switch.
        ChangeImagesByFlag();
    }

    void GetItemPhoto()
    {
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
            return;
        }
        gameManager.GetItem(11);
        UserData.SetFlag("GetItemPhoto", true);
        gameManager.ShowTapText("GetItemPhoto1");
        ChangeImagesByFlag();
    }
}
