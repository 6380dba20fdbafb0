/*
 * Runs one-time startup: records the device language, creates objects that persist across scene
 * loads, starts sound and the ad manager, then removes its own object. The static isInitialized
 * flag turns later calls into no-ops, so persistent objects are not duplicated.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// タイトルが呼ばれて一番最初に実行される
/// スクリプトは別のオブジェクトにセットし、全シーンに継続してオブジェクトが読まれるように
/// チュートリアルもここで見るとややこしくならない
/// </summary>
public class Initializer : MonoBehaviour
{
    public enum PlatformMode
    {
        Auto = 0,

        Editor = 1,

        Android = 2,

        iOS = 3,
    }

    public static String language;


    public static bool isInitialized = false;

    private static PlatformMode _platformMode;
    /// <summary>
    /// The getter returns Android whatever was assigned; the setter only writes _platformMode,
    /// which the getter does not read.
    /// </summary>
    public static PlatformMode platformMode
    {
        get
        {
            return PlatformMode.Android;
        }
        set
        {
            _platformMode = value;
        }
    }

    void Start()
    {
        if (isInitialized)
        {
            return;
        }
        Time.timeScale = 1f;

        //langugeには設定してある言語が格納されているので、Appの表示言語の参考にされたら良いと思います
        language = Application.systemLanguage.ToString();
        isInitialized = true;

        var adController = new GameObject("AdController");
        adController.AddComponent<WelletecRec>();
        DontDestroyOnLoad(adController);

        var videoScript = new GameObject("VideoScript");
        videoScript.AddComponent<VideoScript>();
        DontDestroyOnLoad(videoScript);

        GameObject blackOut = Instantiate(Resources.Load("Prefabs/BlackOut")) as GameObject;
        DontDestroyOnLoad(blackOut);

        Sound.Initialize();

        // Destroy is deferred to the end of the frame, so the ad manager init below still runs.
        Destroy(gameObject);

        GameAdManager.Instance.Init();
    }
}
