/*
 * Sets up room 3, where the player feeds the mouse and takes the key. Giving item 2 to MouseAnim
 * triggers the mouse's "Move" animation. MouseObjectAnimationController then calls
 * MouseAnimationStart and MouseAnimationEnd, and the end call records UseItemRiceBall and swaps
 * the mouse objects. Taking the key adds item 3, unless the ItemMax flag blocks it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class Room3Controller : LayoutController
{
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    private GameManager gameManager;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        // Arrow "A" is set again by MouseAnimationEnd after the animation had set "N".
        gameManager.SetArrow("A");
        ClickEvent.SetOnClickEvent(roomGO["MouseAnim"], delegate
        {
            if (gameManager.isAnimation) return;
            UseItemRiceBall();
        });
        ClickEvent.SetOnClickEvent(roomGO["Key"], delegate
        {
            if (gameManager.isAnimation) return;
            GetItemKey();
        });
        ClickEvent.SetOnClickEvent(roomGO["Mouse"], delegate
        {
            if (gameManager.isAnimation) return;
            // Tapping the mouse does nothing until the key has been taken.
            if (!UserData.GetFlag("GetItemKey"))return;
            gameManager.ShowTapText("OnClickMouseAfter");
        });

        ChangeImagesByFlag();

        yield return null;
    }

    private void ChangeImagesByFlag()
    {
        if (UserData.GetFlag("UseItemRiceBall"))
        {
            roomGO["MouseObject"].SetActive(false);
            roomGO["MouseObjectAfter"].SetActive(true);
        }
        if (UserData.GetFlag("GetItemKey"))
        {
            roomGO["Key"].SetActive(false);
        }
    }
    private void UseItemRiceBall()
    {
        // Any other item, or none, only shows the pre-feeding mouse text.
        if (UserData.selectedItem != 2)
        {
            gameManager.ShowTapText("OnClickMouseBefore");
            return;
        }
        gameManager.UseItem(true);
        // The flag is not set here, only at the end of the animation through MouseAnimationEnd. If
        // the animation does not reach its stop hook, the step is not recorded.
        roomGO["MouseObject"].GetComponent<Animator>().SetTrigger("Move");
    }

    public void MouseAnimationStart(){
        gameManager.SetArrow("N");
    }
    public void MouseAnimationEnd(){
        gameManager.SetArrow("A");
        UserData.SetFlag("UseItemRiceBall", true);
        ChangeImagesByFlag();
    }
    private void GetItemKey()
    {
        // When the ItemMax flag is set, the key stays in place and no flag is set, so the player
        // can try again later.
        if(UserData.GetFlag("ItemMax")){
            gameManager.IsItemMax();
            return;
        }
        gameManager.GetItem(3);
        UserData.SetFlag("GetItemKey", true);
        gameManager.ShowTapText("GetItemKey");
        // Hides the key object now that GetItemKey is set.
        ChangeImagesByFlag();
    }

}
