/*
 * Serves banner, interstitial and rewarded video ads through the Google Mobile Ads plugin, reading
 * unit IDs from the shared configuration through AdmobConfig. Init checks the IDs once, turning
 * off each ad type whose ID is empty or "0", and initializes the SDK only when an app ID is
 * present. Init loads no ads: ShowBanner creates the banner view lazily and HideBanner destroys
 * it. RequestInterstitial and RequestReward load the other two types and are called again after
 * each close. Caller actions are kept in fields and fired from the plugin's ad events, and failed
 * loads are retried after a delay from one shared retry budget.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.norriria.gameworks
{
    public class GameworksAdmobAd : GameworksAdTemplate
    {
        private BannerView bannerView;
        private InterstitialAd interstitialAd;
        private RewardBasedVideoAd rewardBasedVideoAd;

        private AdRequest interstitialRequest;
        private AdRequest VideoRequest;

        private bool mInitialized = false;

        private IGameworksAdBannerListener gameworksAdBannerListener;

        /// <summary>
        /// Layout applied when a banner view is constructed; changing it while a view exists has no
        /// effect until HideBanner discards that view.
        /// </summary>
        private AdPosition baseGravity = AdPosition.Bottom;
        private AdSize baseAdSize = AdSize.Banner;

        #region Common

        public class AdmobConfig
        {
            public static string GetAppId()
            {
                return GameworksAdMgr.GetConfig().GetAdConfigureID("admob.appid");
            }
            public static string GetBannerId()
            {
                return GameworksAdMgr.GetConfig().GetAdConfigureID("admob.banner");
            }
            public static string GetInstId()
            {
                return GameworksAdMgr.GetConfig().GetAdConfigureID("admob.inst");

            }
            public static string GetVideoId()
            {
                return GameworksAdMgr.GetConfig().GetAdConfigureID("admob.video");
            }
        }

        #endregion



        /// <summary>
        /// These flags start true and CheckAllID only clears them, so an ID found missing stays
        /// disabled for the life of this component.
        /// </summary>
        bool bHasAppId = true;
        bool bHasBannerId = true;
        bool bHasInstId = true;
        bool bHasVideoId = true;
        void CheckAllID()
        {
            // An empty or "0" app ID disables every ad type, even one whose own unit ID is set.
            // For example, app ID "0" with a banner ID still leaves bHasBannerId false, and Init
            // then returns before initializing the SDK.
            if (string.IsNullOrEmpty(AdmobConfig.GetAppId()) || AdmobConfig.GetAppId() == "0")
            {
                bHasAppId = false;
                bHasBannerId = false;
                bHasInstId = false;
                bHasVideoId = false;
            }
            else
            {
                if (string.IsNullOrEmpty(AdmobConfig.GetBannerId()) || AdmobConfig.GetBannerId() == "0")
                {
                    bHasBannerId = false;
                }
                if (string.IsNullOrEmpty(AdmobConfig.GetInstId()) || AdmobConfig.GetInstId() == "0")
                {
                    bHasInstId = false;
                }
                if (string.IsNullOrEmpty(AdmobConfig.GetVideoId()) || AdmobConfig.GetVideoId() == "0")
                {
                    bHasVideoId = false;
                }
            }
        }


        public override void Init()
        {
            CheckAllID();
            if (!bHasAppId)
            {
                return;
            }

            Debug.Log("GameworksAdmobAd::Init()");
            // mInitialized is read only by ShowRewardAd; banners and interstitials depend on their
            // ID flags instead.
            mInitialized = true;

            GoogleMobileAds.Api.MobileAds.Initialize(GameworksAdmobAd.AdmobConfig.GetAppId());


        }

        public override void SetBannerListener(IGameworksAdBannerListener adBannerListener)
        {
            gameworksAdBannerListener = adBannerListener;

        }
        public override void SetBannerLayout(GameworksAdBannerGravity gravity, int width, int height)
        {
            if (gravity == GameworksAdBannerGravity.BOTTOM)
            {
                baseGravity = AdPosition.Bottom;
            }
            else if (gravity == GameworksAdBannerGravity.TOP)
            {
                baseGravity = AdPosition.Top;
            }
            // Only four sizes are recognized: 320x50, 320x90 and 320x100 all map to SmartBanner,
            // and 320x250 to MediumRectangle. Any other size keeps the previous value, which
            // starts as AdSize.Banner; gravities other than TOP and BOTTOM likewise keep the
            // previous position.
            if (width == 320 && height == 50)
            {
                baseAdSize = AdSize.SmartBanner;
            }
            else if (width == 320 && height == 90)
            {
                baseAdSize = AdSize.SmartBanner;
            }
            else if (width == 320 && height == 100)
            {
                baseAdSize = AdSize.SmartBanner;
            }
            else if (width == 320 && height == 250)
            {
                baseAdSize = AdSize.MediumRectangle;
            }
        }

        public override void RequestBanner()
        {
            if (!bHasBannerId)
            {
                return;
            }
            // Returns early when a view exists, so handlers are attached once per view; the view
            // is only created here and is loaded later by ShowBanner.
            if (bannerView != null)
                return;


            bannerView = new BannerView(AdmobConfig.GetBannerId(), baseAdSize, baseGravity);

            bannerView.OnAdLoaded += HandleOnBannerAdLoaded;
            bannerView.OnAdFailedToLoad += HandleOnBannerAdFailedToLoad;
            bannerView.OnAdOpening += HandleOnBannerAdOpened;
            bannerView.OnAdClosed += HandleOnBannerClosed;
        }




        public override void RequestInterstitial()
        {

            if (!bHasInstId)
            {
                return;
            }

            // Each call makes a new interstitial object and replaces the field, so the previous ad
            // is destroyed before this is called again, as the close handler and reloadInstAd do.
            interstitialAd = new InterstitialAd(AdmobConfig.GetInstId());

            interstitialAd.OnAdLoaded += HandleOnInstAdLoaded;
            interstitialAd.OnAdFailedToLoad += HandleOnInstAdFailedToLoad;
            interstitialAd.OnAdOpening += HandleOnInstAdOpened;
            interstitialAd.OnAdClosed += HandleOnInstAdClosed;

            interstitialRequest = new AdRequest.Builder().Build();
            interstitialAd.LoadAd(interstitialRequest);
        }

        public override void RequestReward()
        {
            if (!bHasVideoId)
            {
                return;
            }
            // RewardBasedVideoAd.Instance is a single shared object, so handlers are removed
            // before being added again; without this, each reload would stack another copy of
            // every handler.
            rewardBasedVideoAd = RewardBasedVideoAd.Instance;
            rewardBasedVideoAd.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            rewardBasedVideoAd.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideoAd.OnAdClosed -= HandleRewardBasedVideoClosed;
            rewardBasedVideoAd.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideoAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideoAd.OnAdClosed += HandleRewardBasedVideoClosed;

            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideoAd.LoadAd(request, AdmobConfig.GetVideoId());
        }

        public override bool IsVideoAdAvaliable()
        {
            if (!bHasVideoId)
            {
                return false;
            }
            if (rewardBasedVideoAd != null)
                return rewardBasedVideoAd.IsLoaded();
            return false;
        }
        Action onVideoComplete;
        Action onVideoFail;
        public override void ShowRewardAd(Action successCallback, Action failCallback)
        {
            // Failure is reported at once when no video was requested, the SDK was not
            // initialized, or there is no video ID; the actions are not stored in that case.
            if (rewardBasedVideoAd == null || !mInitialized || !bHasVideoId)
            {
                failCallback();
                return;
            }

            Debug.Log("GameworksAdmobAds: show video ad " + rewardBasedVideoAd.IsLoaded());

            onVideoComplete = successCallback;
            onVideoFail = failCallback;

            if (rewardBasedVideoAd.IsLoaded())
            {
                rewardBasedVideoAd.Show();
            }
            else
            {
                onVideoFail();
            }
        }
        public override void ShowBanner()
        {
            if (!bHasBannerId)
            {
                return;
            }
            // RequestBanner leaves bannerView unset only when bHasBannerId is false, which was
            // checked above, so a view exists after this call.
            if (bannerView == null)
            {
                RequestBanner();
            }
            // A new request is loaded on every call, so each ShowBanner on an existing view
            // fetches a fresh ad.
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }


        public override void HideBanner()
        {
            if (!bHasBannerId)
            {
                return;
            }
            if (bannerView != null)
            {
                // Destroying rather than hiding means the next ShowBanner builds a new view,
                // picking up any layout set in between.
                bannerView.Destroy();
            }
            bannerView = null;
        }
        Action onInstComplete;
        Action onInstFail;
        public override void ShowInterstitial(Action successCallback, Action failCallback)
        {
            // Cleared before showing, so a close without an open event for this request reports
            // nothing.
            isInstOpened = false;
            onInstComplete = successCallback;
            onInstFail = failCallback;
            // No interstitial exists until RequestInterstitial has run, since Init does not call
            // it.
            if (interstitialAd == null || !bHasInstId)
            {
                onInstFail();
                return;
            }

            Debug.Log("GameworksAdmobAds: show inst ad " + interstitialAd.IsLoaded());
            if (interstitialAd.IsLoaded())
            {
                interstitialAd.Show();
            }
            else
            {
                onInstFail();
            }
        }


        #region AdmobBanner

        void HandleOnBannerClosed(object sender, System.EventArgs e)
        {
            //on close banner ad
            if (gameworksAdBannerListener != null)
            {
                gameworksAdBannerListener.OnBannerClosed("admob");
            }
        }

        void HandleOnBannerAdOpened(object sender, System.EventArgs e)
        {
            //on banner open
            Debug.Log("[Admob]HandleOnBannerAdOpened event received");
            if (gameworksAdBannerListener != null)
            {
                // The plugin's opening event is reported to the listener as a click, tagged
                // "admob".
                gameworksAdBannerListener.OnBannerClicked("admob");
            }
        }

        void HandleOnBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            Debug.Log("[Admob]HandleOnBannerAdFailedToLoad event received");
            if (gameworksAdBannerListener != null)
            {
                // Load failures pass the plugin's error message instead of the "admob" tag the
                // other banner events use.
                gameworksAdBannerListener.OnBannerFailed(e.Message);
            }
            
        }

        void HandleOnBannerAdLoaded(object sender, System.EventArgs e)
        {

            //on banner ad loaded
            Debug.Log("[Admob]HandleOnBannerAdLoaded event received");
            if (gameworksAdBannerListener != null)
            {
                gameworksAdBannerListener.OnBannerLoaded("admob");
            }
        }

        #endregion


        #region AdmobInterstitial

        bool isInstOpened = false;

        void HandleOnInstAdClosed(object sender, System.EventArgs e)
        {
            Debug.Log("[Admob]HandleOnInstAdClosed event received");

            // The shown ad object is discarded and a new one requested straight away, so the next
            // ShowInterstitial can find one already loaded.
            interstitialAd.Destroy();
            RequestInterstitial();
            // Actions fire only if the open event was seen; both are then cleared so a later close
            // cannot fire them twice. With no success action stored, the fail action is used.
            if (isInstOpened)
            {
                if(onInstComplete!=null)
                {
                    onInstComplete();
                    onInstFail=null;
                    onInstComplete=null;
                }
                else
                {
                    onInstFail();
                    onInstFail=null;
                    onInstComplete=null;
                }
            }

            isInstOpened = false;
        }

        void HandleOnInstAdOpened(object sender, System.EventArgs e)
        {
            Debug.Log("[Admob]HandleOnInstAdOpened event received");
            isInstOpened = true;
        }

        /// <summary>
        /// One budget shared by interstitial and video load failures and never refilled here; for
        /// example, three interstitial failures leave only two retries for video.
        /// </summary>
        int inst_retry_times = 5;
        void HandleOnInstAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            Debug.Log("[Admob]HandleOnInstAdFailedToLoad event received" + e.Message);

            if (inst_retry_times > 0)
            {
                inst_retry_times--;
                StartCoroutine(reloadInstAd());
            }
        }

        void HandleOnInstAdLoaded(object sender, System.EventArgs e)
        {

            Debug.Log("[Admob]HandleOnInstAdLoaded event received");

        }

        #endregion


        #region AdmobReward

        void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
        {
            Debug.Log("[Admob]HandleRewardBasedVideoFailedToLoad" + e.Message);

            // Once the budget is spent no further reload is scheduled, and IsVideoAdAvaliable
            // stays false until something calls RequestReward.
            if (inst_retry_times > 0)
            {
                inst_retry_times--;
                StartCoroutine(reloadVideoAd());
            }
        }

        void HandleRewardBasedVideoLoaded(object sender, System.EventArgs e)
        {
            Debug.Log("[Admob]HandleRewardBasedVideoLoaded event received");
        }

        void HandleRewardBasedVideoClosed(object sender, System.EventArgs e)
        {
            Debug.Log("[Admob]HandleRewardBasedVideoClosed event received");

            // Success is reported on every close; both actions are then cleared and the next video
            // is loaded.
            if (onVideoComplete != null)
            {
                onVideoComplete();
            }
            onVideoComplete = null;
            onVideoFail = null;
            RequestReward();
        }

        #endregion

        /// <summary>
        /// Waits 10 s, then reloads; the failed interstitial is destroyed first, as on close. The
        /// retry is spent when it is scheduled, so a budget of 5 gives at most 5 retries, about 50 s
        /// in total.
        /// </summary>
        IEnumerator reloadInstAd()
        {
            yield return new WaitForSeconds(10f);
            interstitialAd.Destroy();
            RequestInterstitial();
            yield return 0;
        }
        /// <summary>
        /// Waits 10 s and loads a new video; unlike reloadInstAd nothing is destroyed first, as the
        /// video object is shared.
        /// </summary>
        IEnumerator reloadVideoAd()
        {
            yield return new WaitForSeconds(10f);
            RequestReward();
            yield return 0;
        }

    }
}
