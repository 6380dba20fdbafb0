/*
 * Hooks for the deck cannon animation on the room 11 layout. Each hook drives the shared
 * GameManager: some toggle isAnimation and the arrow, and some show or hide tap text. The
 * game-over hook leaves for "MovieAdBeforeScene". The clear hook records the match as used and
 * asks the parent Room11Controller to refresh its objects. The rest only play sounds.
 */
using UnityEngine;
using DG.Tweening;

public class DeckCannonAnimationController : MonoBehaviour
{

    private GameManager gameManager;
    private Room11Controller roomController;
    private GameObject parent;
    // Use this for initialization
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // Uses the direct parent rather than the root, so this object must sit right under the
        // object that carries Room11Controller, or roomController stays null.
        parent = transform.parent.gameObject;
        roomController = parent.GetComponent<Room11Controller>();
    }

    private void HideArrow()
    {
        gameManager.isAnimation = true;
        gameManager.SetArrow("N");
    }

    private void ChangeSceneGameOver()
    {
        gameManager.isAnimation = false;
        LayoutController.ChangeScene("MovieAdBeforeScene");
    }

    private void ChangeSceneClear()
    {
        // The flag must be set before AnimationClearAfter, because
        // Room11Controller.ChangeImagesByFlag reads UseItemMatch to hide DeckCannonAnimation and
        // show DeckCannonAfterObject.
        UserData.SetFlag("UseItemMatch", true);
        gameManager.isAnimation = false;
        gameManager.SetArrow("L");
        roomController.AnimationClearAfter();
    }

    private void ShowText()
    {
        gameManager.ShowTapText("UseItemMatch");
    }

    private void HideText(){
        gameManager.HideTapText();
    }
    private void SetSoundStupid() //// Animation側から呼び出し
    {
        Sound.PlaySE("stupid", 1f);
    }

    private void SetSoundCannon() // Animation側から呼び出し
    {
        Sound.PlaySE("cannon", 1f);
    }

    private void SetSoundPunch() // Animation側から呼び出し
    {
        Sound.PlaySE("punch", 1f);
    }
}
