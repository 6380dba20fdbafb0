/*
 * Sets up room 8. The stairs move to room 4, and the lantern opens its close-up. The room's match
 * box is hidden once the lantern close-up sets GetItemMatch, so both views agree.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room8Controller : LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    GameManager gameManager;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;

        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow("L");

        ClickEvent.SetOnClickEvent(roomGO["Stairs"], () =>
        {
            // No flag guards the stairs, so they always lead to room 4.
            UserData.nowRoomNumber = 4;
            gameManager.ChangeRoom(UserData.nowRoomNumber);
        });
        ClickEvent.SetOnClickEvent(roomGO["Lantern"], () => gameManager.ShowDetail("Lantern"));

        ChangeImagesByFlag();
        yield return null;
    }

    void ChangeImagesByFlag()
    {
        // This is the same flag the lantern close-up sets when the match is taken.
        if (UserData.GetFlag("GetItemMatch"))
        {
            roomGO["MatchBox"].SetActive(false);
        }
    }
}
