/*
 * Stores an ad-removal choice and, unless ads are removed, starts the ad manager and requests
 * banner, interstitial and reward ads. Init must run first: RequestAds and ShowInterstitial return
 * early while isInit is false. RequestAds also starts an asynchronous config fetch whose positive
 * show rate replaces the shared static interstitial counter. A coroutine can hide the banner for a
 * while. Reward video calls go straight to the plugin.
 */
using System.Collections;
using UnityEngine;
using System;
using com.norriria.gameworks;
using com.norriria.gameworks.webview;



public class GameAdManager : SingletonMono<GameAdManager>
{
    /// <summary>
    /// Set only when Init finds ads not removed.
    /// </summary>
    private bool isInit = false;
    /// <summary>
    /// Holds the "gw_ad_remove" pref, where 1 means removed.
    /// </summary>
    private bool isAdRemoved = false;
    /// <summary>
    /// Starts at 5 and changes only when FetchAdConfig parses a positive rate.
    /// </summary>
    private static int mDefaultInstCounter = 5;
    public static bool watchVideo = false;
    public static bool iswatched = false;

    public static int InstCounter
    {
        get { return mDefaultInstCounter; }
    }

    public bool IsAdRemoved()
    {
        return true;
    }
    public void Init()
    {
        // A missing key reads as 0, so a fresh install shows ads.
        int adRemoved = XPlayerPrefs.GetInt("gw_ad_remove", 0);
        isAdRemoved = (adRemoved == 1);
        // Returning here leaves isInit false, so RequestAds logs an error and ShowInterstitial
        // does nothing.
        if(isAdRemoved)
        {
            return;
        }

        Debug.Log("GameAdManager init");
        isInit = true;
        SingletonMono<GameworksAdMgr>.Instance.Init();
        RequestAds();
    }

    public void SetAdRemove(bool removed)
    {
        // Saved at once so the choice outlasts a restart; this only updates the flag and calls no
        // banner method.
        XPlayerPrefs.SetInt("gw_ad_remove", removed ? 1 : 0);
        XPlayerPrefs.Save();
        isAdRemoved = removed;
    }

    public void RequestAds()
    {
        if (!isInit)
        {
            Debug.LogError("GameAdManager is not init, return");
            return;
        }
        if (isAdRemoved)
        {
            return;
        }

        FetchAdConfig();
        Debug.Log("GameAdManager RequestAds");
        SingletonMono<GameworksAdMgr>.Instance.GetBannerPlugin().SetBannerLayout(GameworksAdBannerGravity.BOTTOM, 320, 50);
        SingletonMono<GameworksAdMgr>.Instance.GetBannerPlugin().RequestBanner();
        SingletonMono<GameworksAdMgr>.Instance.GetInstPlugin().RequestInterstitial();
        SingletonMono<GameworksAdMgr>.Instance.GetRewardPlugin().RequestReward();
    }

    public void ShowBanner()
    {
        Debug.Log("[GameAdManager]Show Banner ad");
        SingletonMono<GameworksAdMgr>.Instance.GetBannerPlugin().ShowBanner();
    }

    public void RemoveBanner()
    {
        Debug.Log("[GameAdManager]Show Banner ad");
        SingletonMono<GameworksAdMgr>.Instance.GetBannerPlugin().HideBanner();
    }


    public void HideBannerForSeconds(int seconds)
    {
        if(isAdRemoved)
        {
            return;
        }

        Debug.Log("Hide Banner ad");
        StartCoroutine(doHide(seconds));
    }

    /// <summary>
    /// Waits one frame, hides the banner, then waits the given seconds plus one more before showing
    /// it again; with seconds = 3 it reappears about 4 s after the hide. Each call runs its own
    /// coroutine.
    /// </summary>
    IEnumerator doHide(int seconds)
    {
        yield return null;
        SingletonMono<GameworksAdMgr>.Instance.GetBannerPlugin().HideBanner();
        yield return new WaitForSeconds(seconds);
        yield return new WaitForSeconds(1f);
        SingletonMono<GameworksAdMgr>.Instance.GetBannerPlugin().ShowBanner();
    }

    public void ShowInterstitial() {
        if (!isInit)
        {
            Debug.Log("GameAdManager is not init, return");
            return;
        }
        if (isAdRemoved)
        {
            return;
        }

        Debug.Log("Show Interstitial ad");

        SingletonMono<GameworksAdMgr>.Instance.GetInstPlugin().ShowInterstitial(() =>
        {
            //广告显示完成回调
        }, () =>
        {
            //广告被忽略或失效回调
        });
    }

    /// <summary>
    /// Has no init or removal check.
    /// </summary>
    public void ShowVideo(Action successAction, Action failAction)
    {
        SingletonMono<GameworksAdMgr>.Instance.GetRewardPlugin().ShowRewardAd(successAction, failAction);
    }

    public bool getRewardOK()
    {
        return SingletonMono<GameworksAdMgr>.Instance.GetRewardPlugin().IsVideoAdAvaliable();
    }

    /// <summary>
    /// Results arrive later through the callbacks.
    /// </summary>
    void FetchAdConfig()
    {
        string channelID = SingletonMono<GameworksTrackerMgr>.Instance.GetChannelID();
        string bundleName = "com.pujiadev.skipwork";
        WelletecAdAdc.FetchWelletecAdcInfo(bundleName, channelID, delegate(SimpleWebview.WebAdInfo info) {
            if (info != null)
            {
                int ret = -1;
                // TryParse sets ret to 0 on failure, so "abc", "0" or "-2" keep the current
                // counter, while "3" sets it to 3.
                int.TryParse(info.cfg_show_rate, out ret);
                if (ret > 0)
                {
                    Debug.LogWarningFormat("[FetchAdConfig] fetch adc info, inst count :{0}, bundleID:{1}, channelID:{2}", ret, bundleName, channelID);
                    mDefaultInstCounter = ret;
                }
            }
        }, delegate(string err) {
            // The counter keeps its earlier value on error.
            Debug.LogErrorFormat("[FetchAdConfig] ERROR {0}", err);
        });
    }

}
