/*
 * Shows the lantern close-up, where a match box can be taken once as item 4. The GetItemMatch flag
 * hides the box both here and in room 8.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailLanternController : LayoutController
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
        ClickEvent.SetOnClickEvent(roomGO["MatchBox"], () => GetItemMatch());

        // Applies saved flags on every opening, so a box already taken stays hidden.
        ChangeImagesByFlag();
        yield return null;
    }
    void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("GetItemMatch"))
        {
            roomGO["MatchBox"].SetActive(false);
        }
    }
    void GetItemMatch()
    {
        // With a full inventory nothing is given and the flag stays unset, so the box remains
        // clickable.
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
            return;
        }
        gameManager.GetItem(4);
        UserData.SetFlag("GetItemMatch", true);
        gameManager.ShowTapText("GetItemMatch");
        ChangeImagesByFlag();
    }
}
