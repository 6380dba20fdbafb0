/*
 * Hooks for the boss animation: the start hook raises GameManager.isAnimation, which room click
 * handlers check before acting, and sets arrow "N"; the finish hook lowers the flag and sets arrow
 * "R".
 */
using UnityEngine;
using DG.Tweening;

public class BossAnimationController : MonoBehaviour
{
    private GameManager gameManager;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find returns null when no object is named "GameManager", so GetComponent
        // would then throw here.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void StartAnimation()
    {
        gameManager.isAnimation = true;
        gameManager.SetArrow("N");
    }

    private void FinishAnimation()
    {
        gameManager.isAnimation = false;
        gameManager.SetArrow("R");
    }

    private void SetSoundKrohige() // Animation側から呼び出し
    {
        Sound.PlaySE("kurohige", 1f);
    }
}
