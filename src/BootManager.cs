/*
 * Waits across scene loads until Initializer reports it is initialized, then loads TitleScene and
 * destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using com.norriria.advertising;
using System.Collections;
using UnityEngine.SceneManagement;

public class BootManager : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        // Polls once per frame, so DontDestroyOnLoad keeps this object alive while waiting.
        StartCoroutine(WaitInitialize());
    }

    IEnumerator WaitInitialize()
    {
        while (!Initializer.isInitialized)
        {
            yield return null;
        }

        SceneManager.LoadScene("TitleScene");

        Destroy(gameObject);
    }
}
