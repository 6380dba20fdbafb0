/*
 * Sets up room 5. The barrel and the wall cabinet open close-ups, the rice ball and bottle can
 * each be taken once as items 2 and 7, and the white cat shows a line of text. ChangeImagesByFlag
 * swaps in the open cabinet once R5CabinetQuestClear is set and hides items already taken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Room5Controller : LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    GameManager gameManager;

    public override IEnumerator OnActiveLayout()
    {
        // Room layouts clear the detail state that close-ups set to true.
        UserData.isDetail = false;

        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Each room passes its own arrow letters; room 5 passes B.
        gameManager.SetArrow("B");

        ClickEvent.SetOnClickEvent(roomGO["Barrel"], () => gameManager.ShowDetail("Barrel"));
        ClickEvent.SetOnClickEvent(roomGO["WallCabinet"], () => gameManager.ShowDetail("WallCabinet"));
        ClickEvent.SetOnClickEvent(roomGO["RiceBall"], () => GetItemRiceBall());
        ClickEvent.SetOnClickEvent(roomGO["Bottle"], () => GetItemBottle());
        ClickEvent.SetOnClickEvent(roomGO["WhiteCat"], () =>gameManager.ShowTapText("OnClickWhiteCatR5"));

        ChangeImagesByFlag();

        yield return null;
    }
    void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("R5CabinetQuestClear"))
        {
            roomGO["WallCabinet"].SetActive(false);
            roomGO["WallCabinetOpen"].SetActive(true);
        }
        if (UserData.GetFlag("GetItemRiceBall"))
        {
            roomGO["RiceBall"].SetActive(false);
        }
        if (UserData.GetFlag("GetItemBottle"))
        {
            roomGO["Bottle"].SetActive(false);
        }
    }

    void GetItemRiceBall()
    {
        // When ItemMax is set, the item is refused and its flag stays unset, so the object can be
        // tapped again later.
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
            return;
        }
        gameManager.GetItem(2);
        UserData.SetFlag("GetItemRiceBall", true);
        gameManager.ShowTapText("GetItemRiceBall");
        ChangeImagesByFlag();
    }
    void GetItemBottle()
    {
        if (UserData.GetFlag("ItemMax"))
        {
            gameManager.IsItemMax();
            return;
        }
        // The bottle works like the rice ball but gives item 7 and sets its own flag.
        gameManager.GetItem(7);
        UserData.SetFlag("GetItemBottle", true);
        gameManager.ShowTapText("GetItemBottle");
        ChangeImagesByFlag();
    }

}
