/*
 * Runs the barrel close-up, where items dropped into the water turn into new items. The water
 * surface is the only item target: it takes item 8 and shows a map whose arrow fades in, or takes
 * item 11 and cross-fades it into a second photo. While either one is showing, tapping the surface
 * collects it as item 9 or item 12. Flags record each step, and ChangeImagesByFlag rebuilds the
 * view from them, both on opening and three seconds after each fade.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailWaterBarrelController : LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    GameManager gameManager;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;

        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow("");

        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => gameManager.HideDetail());
        ClickEvent.SetOnClickEvent(roomGO["Surface"], () =>
        {
            // The map is checked first, so if both are active, the map is collected before the
            // photo.
            if (roomGO["Map"].activeSelf)
            {
                GetItemMap2();
            }
            else if (roomGO["PhotoBase"].activeSelf)
            {
                GetItemPhoto2();
            }
            else if (!roomGO["Map"].activeSelf
                  && !roomGO["PhotoBase"].activeSelf)//結晶おいてない状態
            {
                // With nothing placed, the selected item decides: 8 places the map, 11 places the
                // photo, and anything else shows the barrel text.
                if (UserData.selectedItem == 8)
                {
                    UseItemMap();
                }
                else if (UserData.selectedItem == 11)
                {
                    UseItemPhoto1();
                }
                else
                {
                    gameManager.ShowTapText("OnClickBarrel");
                }
            }
        });

        ChangeImagesByFlag();

        yield return null;
    }
    void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("UseItemMap"))
        {
            roomGO["Map"].SetActive(true);
        }
        if (UserData.GetFlag("MapFade"))
        {
            // Sets the arrow's final, fully opaque colour directly, so a reopened close-up shows
            // it without running the fade again.
            roomGO["Arrow"].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
        if (UserData.GetFlag("GetItemMap2"))
        {
            // Checked after UseItemMap, so a collected map stays hidden even though UseItemMap is
            // still set.
            roomGO["Map"].SetActive(false);
        }
        if (UserData.GetFlag("UseItemPhoto1"))
        {
            roomGO["PhotoBase"].SetActive(true);
        }
        if (UserData.GetFlag("PhotoFade"))
        {
            roomGO["Photo1"].SetActive(false);
            // Photo1 is hidden and Photo2 gets its faded-in alpha of 1, so a reopened close-up shows
            // the new photo and never a transparent one.
            roomGO["Photo2"].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }
        if (UserData.GetFlag("GetItemPhoto2"))
        {
            // Checked after UseItemPhoto1 for the same reason, so a collected photo does not
            // reappear.
            roomGO["PhotoBase"].SetActive(false);
        }
    }

    void UseItemMap()
    {
        gameManager.UseItem(true);
        UserData.SetFlag("UseItemMap", true);
        Sound.PlaySE("water-drop", 1f);

        // Shows the map before the fade starts. MapFade is not set yet, so the arrow keeps its
        // starting colour and the tween brings it to full opacity over 3 seconds.
        ChangeImagesByFlag();
        ArrowFade();
    }
    void ArrowFade()
    {
        var arrowImage = roomGO["Arrow"].GetComponent<SpriteRenderer>();
        arrowImage.DOFade(1f, 3f);
        UserData.SetFlag("MapFade", true);
        // Invoke looks up the method by its name, so renaming ChangeImagesByFlag would silently
        // stop this delayed redraw.
        Invoke("ChangeImagesByFlag", 3f);
    }
    void GetItemMap2()
    {
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
            return;
        }
        gameManager.GetItem(9);
        UserData.SetFlag("GetItemMap2", true);
        gameManager.ShowTapText("GetItemMap2");
        ChangeImagesByFlag();
    }
    void UseItemPhoto1()
    {
        gameManager.UseItem(true);
        UserData.SetFlag("UseItemPhoto1", true);
        Sound.PlaySE("water-drop", 1f);

        ChangeImagesByFlag();
        // The photo is placed first, then the two images are cross-faded over 3 seconds.
        PhotoFade();
    }
    void PhotoFade()
    {
        var photo1Image = roomGO["Photo1"].GetComponent<SpriteRenderer>();
        var photo2Image = roomGO["Photo2"].GetComponent<SpriteRenderer>();
        photo1Image.DOFade(0f, 3f);
        photo2Image.DOFade(1f, 3f);
        UserData.SetFlag("PhotoFade", true);

        // After the 3-second tweens, the redraw hides Photo1 and fixes Photo2 at full opacity.
        Invoke("ChangeImagesByFlag", 3f);
    }
    void GetItemPhoto2()
    {
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
            return;
        }
        gameManager.GetItem(12);
        UserData.SetFlag("GetItemPhoto2", true);
        gameManager.ShowTapText("GetItemPhoto2");
        ChangeImagesByFlag();
    }
}
