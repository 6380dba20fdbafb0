/*
 * Links the cannon's game-over sequence to the game. It sets GameManager.isAnimation, which room
 * 7's click handlers check before acting, and it shows or hides tap text, plays sounds and finally
 * switches scene.
 */
using UnityEngine;

public class CannonAnimationController : MonoBehaviour
{
    GameManager gameManager;
    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void HideArrow()
    {
        gameManager.isAnimation = true;
        gameManager.SetArrow("N");
    }
    void ChangeSceneGameOver()
    {
        // The flag is cleared before the scene change so that click handlers respond again
        // afterwards.
        gameManager.isAnimation = false;
        LayoutController.ChangeScene("MovieAdBeforeScene");
    }

    void ShowText()
    {
        gameManager.ShowTapText("UseItemMatch");
    }
    void HideText()
    {
        gameManager.HideTapText();
    }
    void SetSoundStupid()
    {
        Sound.PlaySE("stupid", 1f);
    }
    void SetSoundCannon()
    {
        Sound.PlaySE("cannon", 1f);
    }
}
