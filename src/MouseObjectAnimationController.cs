/*
 * Animation hooks for the mouse object in room 3. Start and stop hooks set GameManager.isAnimation
 * and forward to Room3Controller, which sets the arrow and, at the end, records the rice ball as
 * used. Other hooks show or hide the rice ball tap text and play the mouse sound.
 */
using UnityEngine;

public class MouseObjectAnimationController : MonoBehaviour
{
    private GameObject parent;
    private Room3Controller room3Controller;
    private GameManager gameManager;

    void Start(){
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void OnEnable()
    {
        // Looks up the controller on the root of the hierarchy, so the top-level object must carry
        // Room3Controller. The lookup repeats on every enable.
        parent = transform.root.gameObject;
        room3Controller = parent.GetComponent<Room3Controller>();
    }
    private void StartAnimation()
    {
        gameManager.isAnimation = true;
        room3Controller.MouseAnimationStart();
    }
    private void StopAnimation()
    {
        // MouseAnimationEnd sets UseItemRiceBall and swaps MouseObject for MouseObjectAfter.
        // Ending the animation is therefore what completes the rice ball step.
        gameManager.isAnimation = false;
        room3Controller.MouseAnimationEnd();
    }
    private void ShowText()
    {
        gameManager.ShowTapText("UseItemRiceBall");
    }
    private void HideText(){
        gameManager.HideTapText();
    }

    private void SetSoundMouse() // Animation側から呼び出し
    {
        Sound.PlaySE("mouse", 1f);
    }
}
