/*
 * Bundles callbacks that set the shared GameManager animation flag, switch scenes, show or hide
 * tap text and play sound effects. GameManager is looked up by name in Start, so none of these
 * methods may run before Start has finished.
 */
using UnityEngine;

public class BirdAnimationController : MonoBehaviour
{
    private GameManager gameManager;
    // Start is called before the first frame update
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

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
    
    private void ShowText()
    {
        gameManager.ShowTapText("UseItemMatch");
    }

    private void HideText()
    {
        gameManager.HideTapText();
    }

    private void SetSoundChick()
    {
        Sound.PlaySE("chick", 1f);
    }

    private void SetSoundStupid()
    {
        Sound.PlaySE("stupid", 1f);
    }
}
