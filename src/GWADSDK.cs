/*
 * Bridges Unity to a native Android ad manager and turns its callbacks back into C# actions and
 * banner listener calls. One persistent instance lives in s_instance: Instance creates a
 * GameObject when none exists, Awake registers it, and any later duplicate destroys itself. Each
 * bridge method gets the Java singleton through GetInstance on the class named by MGR_CLASS_NAME,
 * then invokes one method on it by name. Show methods store the caller's actions, and the
 * show-failed and ad-closed callbacks later invoke them.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class GWADSDK : MonoBehaviour, IGWADSDKCallback
{
    /// <summary>
    /// the GWADBanner gravity type
    /// </summary>
    public enum GWADBannerGravity
    {
        TOP = 48,
        BOTTOM = 87,
    }

    /// <summary>
    /// unity native manager name string
    /// </summary>
    public const string MGR_CLASS_NAME = "com.norriria.gameworks_adsdk.gwadsdkunitybridge.UnityBridge";

    private static GWADSDK s_instance;

    /// <summary>
    /// sign whether this manager is initialized
    /// </summary>
    private bool m_bInitialized = false;

    /// <summary>
    /// Shared by interstitial and video requests: each Show call overwrites both, so only the most
    /// recent request's actions are invoked. They stay set after firing until the next Show call
    /// replaces them.
    /// </summary>
    private System.Action successAction;
    private System.Action failAction;

    private IGWADSDKBannerCallback bannerListener;
    ///
    /// mono life cycle
    ///
    #region mono life cycle

    public static GWADSDK Instance
    {
        get
        {
            // AddComponent runs Awake at once on the new active object, which stores it in
            // s_instance, so later reads return that same component.
            if (s_instance == null)
            {
                return new GameObject("GWADUnityMgr").AddComponent<GWADSDK>();
            }
            return s_instance;
        }
    }

    public static bool Initialized { get { return Instance.m_bInitialized; } }

    private void Awake()
    {
        // A second component, such as one placed in a scene after Instance created one, destroys
        // its whole GameObject and leaves the first registered.
        if (s_instance != null)
        {
            GameObject.Destroy(gameObject);
            return;
        }

        s_instance = this;
        // Keeps the manager across scene loads, so the stored actions and banner listener survive
        // scene changes.
        GameObject.DontDestroyOnLoad(gameObject);

        m_bInitialized = true;
    }

    private void OnEnable()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }

        if (!m_bInitialized)
        {
            return;
        }
    }

    private void OnDestroy()
    {
        // Only the registered instance clears the static field, so a destroyed duplicate cannot
        // unregister the live one.
        if (s_instance != this)
        {
            return;
        }

        s_instance = null;

        if (!m_bInitialized)
        {
            return;
        }
    }

    #endregion
    
    ///
    /// bridge methods
    ///
    #region class methods

    public void Initialize()
    {
        AndroidJavaObject jo = new AndroidJavaObject(MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
        jo.Call("initialize");
    }

    public void EnableDebugOutput()
    {
        AndroidJavaObject jo = new AndroidJavaObject(MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
        jo.Call("enableDebugOutput");
    }

    public void ShowInterstitialAd(Action successCallback, Action failCallback)
    {
        this.successAction = successCallback;
        this.failAction = failCallback;
        AndroidJavaObject jo = new AndroidJavaObject(MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
        jo.Call("showInterstitialAd");
    }

    public void ShowVideoAd(Action successCallback, Action failCallback)
    {
        this.successAction = successCallback;
        this.failAction = failCallback;
        AndroidJavaObject jo = new AndroidJavaObject(MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
        jo.Call("showVideoAd");
    }

    public void ShowTestPanel()
    {
        AndroidJavaObject jo = new AndroidJavaObject(MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
        jo.Call("showTestPanel");
    }

    public void SetBannerListener(IGWADSDKBannerCallback listener)
    {
        this.bannerListener = listener;
    }

    public void SetBannerLayoutGravity(GWADBannerGravity gravity)
    {
        AndroidJavaObject jo = new AndroidJavaObject(MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
        jo.Call("setBannerLayoutGravity", (int)gravity);
    }

    /// <summary>
    /// 显示banner广告
    /// </summary>
    public void ShowBannerAd()
    {
        AndroidJavaObject jo = new AndroidJavaObject(MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
        jo.Call("showBannerAd");
    }

    /// <summary>
    /// 隐藏banner广告
    /// </summary>
    public void HideBannerAd()
    {
        AndroidJavaObject jo = new AndroidJavaObject(MGR_CLASS_NAME).CallStatic<AndroidJavaObject>("GetInstance");
        jo.Call("hideBannerAd");
    }

    #endregion

    ///
    /// native callback methods
    ///
    #region BridgeCallbacks

    public void onShowSuccessCallback(string pStr)
    {
    }

    public void onShowFailedCallback(string pStr)
    {
        Debug.Log("onShowFailedCallback");

        // A failure with no fail action ever stored is only logged.
        if (failAction != null)
        {
            failAction();
        }
        else
        {
            Debug.Log("onShowFailedCallback - failAction is null");
        }
    }

    public void onADCompleteCallback(string pStr)
    {
        Debug.Log("onADCompleteCallback");
    }

    public void onADClickCallback(string pStr)
    {
        Debug.Log("onADClickCallback");
    }

    public void onADCloseCallback(string pStr)
    {
        Debug.Log("onADCloseCallback");
        // Closing the ad counts as success for interstitial and video alike, whichever request
        // stored the actions last.
        if (successAction != null)
        {
            successAction();
        }
        else
        {
            Debug.Log("onADCloseCallback - failAction is null");
        }
    }

    public void onBannerLoadedCallback(string pStr)
    {
    }

    public void onBannerShowCallback(string pStr)
    {
        // Banner events are forwarded with the native string unchanged; with no listener set they
        // are dropped.
        if (bannerListener != null)
        {
            bannerListener.onBannerShow(pStr);
        }
    }

    public void onBannerCloseCallback(string pStr)
    {
        if (bannerListener != null)
        {
            bannerListener.onBannerClose(pStr);
        }
    }

    public void onBannerErrorCallback(string pStr)
    {
        if (bannerListener != null)
        {
            bannerListener.onBannerError(pStr);
        }
    }



    #endregion
}
