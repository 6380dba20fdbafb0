/*
 * Sets up room 6. The chained sundries pile leads to room 10 only after the small key, item 13,
 * has been used on the chain. The mark and the treasure chest open close-ups, and the white cat
 * shows text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room6Controller : LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    GameManager gameManager;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;

        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow("R");

        ClickEvent.SetOnClickEvent(roomGO["Sundries"], () =>
        {
            // Until UseItemSmallKey is set, tapping the sundries does nothing.
            if (!UserData.GetFlag("UseItemSmallKey")) return;
            // nowRoomNumber is updated first and then passed to ChangeRoom.
            UserData.nowRoomNumber = 10;
            gameManager.ChangeRoom(UserData.nowRoomNumber);
        });
        ClickEvent.SetOnClickEvent(roomGO["Mark"], () => gameManager.ShowDetail("Mark"));
        ClickEvent.SetOnClickEvent(roomGO["TreasureChest"], () => gameManager.ShowDetail("Chest"));
        ClickEvent.SetOnClickEvent(roomGO["Chain"], () => UseItemSmallKey());
        ClickEvent.SetOnClickEvent(roomGO["WhiteCat"], () => gameManager.ShowTapText("OnClickWhiteCatR6"));

        ChangeImagesByFlag();

        yield return null;
    }
    void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("UseItemSmallKey"))
        {
            roomGO["Chain"].SetActive(false);
        }
    }



    void UseItemSmallKey()
    {
        // Any selected item other than 13 only shows the locked-chain text and leaves the flag
        // unset.
        if (UserData.selectedItem != 13)
        {
            gameManager.ShowTapText("OnClickKeyClose");
            return;
        }
        gameManager.UseItem(true);
        UserData.SetFlag("UseItemSmallKey", true);
        gameManager.ShowTapText("KeyOpen");
        ChangeImagesByFlag();
    }
}
