/*
 * Shows a picture close-up. Apart from the close button, the only interaction is that tapping the
 * photo shows the OnClickPicture text, and no flag changes anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailPhotoController : LayoutController
{
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    GameManager gameManager;

    public override IEnumerator OnActiveLayout()
    {
        // Set before anything else so UserData reports a detail view; the room controllers set it
        // back to false when a room activates.
        UserData.isDetail = true;

        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow("");

        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => gameManager.HideDetail());
        ClickEvent.SetOnClickEvent(roomGO["Photo"], () => gameManager.ShowTapText("OnClickPicture"));

        ChangeImagesByFlag();
        yield return null;
    }

    /// <summary>
    /// Empty: no flag alters this view.
    /// </summary>
    void ChangeImagesByFlag()
    {
    }
}
