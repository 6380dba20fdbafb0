/*
 * Shows the mark close-up, which has only a close button. It marks the game as being in a detail
 * view, passes an empty arrow string and wires the close button to GameManager.HideDetail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailMarkController : LayoutController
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

        ChangeImagesByFlag();
        yield return null;
    }
    /// <summary>
    /// Empty: this close-up has no flag-dependent images.
    /// </summary>
    void ChangeImagesByFlag()
    {
    }
}
