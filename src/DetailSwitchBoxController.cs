/*
 * Runs the switch box detail. The player fits item 10 into the box, which reveals a lever, and
 * pulling the lever records OnClickLever. Both steps are kept as UserData flags, and
 * ChangeImagesByFlag turns the flags into object visibility each time the detail opens or a flag
 * changes. Room11Controller reads the same two flags to show the switch state and to start the
 * deck cannon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class DetailSwitchBoxController : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow(string.Empty);
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], delegate
        {
            gameManager.HideDetail();
        });
        ClickEvent.SetOnClickEvent(roomGO["Box"], delegate
        {
            UseItemIronRod();
        });
        ClickEvent.SetOnClickEvent(roomGO["LeverOff"], delegate
        {
            OnClickLever();
        });

        ChangeImagesByFlag();

        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        // LeverOff is switched on only here, so it becomes visible only once the rod has been
        // used.
        if (UserData.GetFlag("UseItemIronRod"))
        {
            roomGO["LeverOff"].SetActive(true);
        }
        // This check runs after the rod check, so when both flags are set LeverOff ends up hidden
        // and LeverOn shown.
        if (UserData.GetFlag("OnClickLever"))
        {
            roomGO["LeverOff"].SetActive(false);
            roomGO["LeverOn"].SetActive(true);
        }
    }
    private void UseItemIronRod()
    {
        // With any other item selected, the box shows the "OnClickPulley" hint, but only while the
        // rod is not yet in place. After that the tap does nothing.
        if (UserData.selectedItem != 10)
        {
            if (UserData.GetFlag("UseItemIronRod"))
            {
                return;
            }
            gameManager.ShowTapText("OnClickPulley");
            return;
        }
        gameManager.UseItem(true);
        UserData.SetFlag("UseItemIronRod", true);
        Sound.PlaySE("mono_in", 1f);
        ChangeImagesByFlag();
    }
    private void OnClickLever()
    {
        // Pulling the lever needs no item. Its flag later enables the deck cannon animation in
        // Room11Controller.
        UserData.SetFlag("OnClickLever", true);
        Sound.PlaySE("lever", 1f);
        ChangeImagesByFlag();
    }
}
