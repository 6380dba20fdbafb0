/*
 * Sets up room 4 as a junction. The door leads to room 5 and the stairs to room 8, each move
 * stored in UserData.nowRoomNumber before GameManager.ChangeRoom. The white cat shows a tap text.
 * Unlike the other rooms, none of these handlers check isAnimation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class Room4Controller : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        gameManager.SetArrow("L");
        ClickEvent.SetOnClickEvent(roomGO["Door"], delegate
        {
            // The room number is stored before ChangeRoom, so the current room is already 5 when
            // the change runs.
            UserData.nowRoomNumber = 5;
            gameManager.ChangeRoom(UserData.nowRoomNumber);
        });
        ClickEvent.SetOnClickEvent(roomGO["Stairs"], delegate
        {
            UserData.nowRoomNumber = 8;
            gameManager.ChangeRoom(UserData.nowRoomNumber);
        });
        ClickEvent.SetOnClickEvent(roomGO["WhiteCat"], delegate
        {
            gameManager.ShowTapText("OnClickWhiteCatR4");
        });

        ChangeImagesByFlag();

        yield return null;
    }

    private void ChangeImagesByFlag()
    {

    }
}
