/*
 * Implements the ad template on top of the GWADSDK bridge. Show, hide, layout and init calls go to
 * GWADSDK.Instance, while the listener and request methods do nothing and video ads always report
 * as available. Interstitial and video share the bridge's single pair of stored actions, so the
 * latest show request decides which actions the native callbacks fire.
 */
using System;
using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// Android上的插件类
    /// </summary>
    [DisallowMultipleComponent]
    public class GameworksGWADSDKAndroid : GameworksAdTemplate
    {

        public GameworksGWADSDKAndroid()
        {
        }

        public override void Init()
        {
            InitAndroid();
        }

        public override void SetBannerLayout(GameworksAdBannerGravity gravity, int width, int height)
        {
            // Defaults to BOTTOM for any other gravity; width and height are ignored because the
            // bridge takes only a position.
            GWADSDK.GWADBannerGravity pos = GWADSDK.GWADBannerGravity.BOTTOM;
            if (gravity == GameworksAdBannerGravity.BOTTOM)
            {
                pos = GWADSDK.GWADBannerGravity.BOTTOM;
            }
            else if (gravity == GameworksAdBannerGravity.TOP)
            {
                pos = GWADSDK.GWADBannerGravity.TOP;
            }

            GWADSDK.Instance.SetBannerLayoutGravity(pos);
        }

        public override void SetBannerListener(IGameworksAdBannerListener adBannerListener)
        {
           
        }

        public override void RequestInterstitial()
        {
            
        }


        public override void RequestBanner()
        {
          
        }

        public override void RequestReward()
        {
        }

        public override void ShowBanner()
        {
            GWADSDK.Instance.ShowBannerAd();
        }

        public override void HideBanner()
        {
            GWADSDK.Instance.HideBannerAd();
        }


        public override void ShowInterstitial(Action successCallback, Action failCallback)
        {
            GWADSDK.Instance.ShowInterstitialAd(successCallback, failCallback);
        }

        public override void ShowRewardAd(Action successCallback, Action failCallback)
        {
            GWADSDK.Instance.ShowVideoAd(successCallback, failCallback);
        }

        private bool m_bInitialized = false;
        private void InitAndroid()
        {
            // The manager calls Init once per slot this component fills, so this guard keeps the
            // native initialize call to once per component.
            if(m_bInitialized)
            {
                return;
            }
            m_bInitialized = true;
            GWADSDK.Instance.Initialize();
        }

        public override bool IsVideoAdAvaliable()
        {
            return true;
        }

        public void SEND_GAME_PAUSE()
        {
            // Public entry points that switch the game's pause state on or off through
            // GameworksSystem.
            GameworksSystem.SetGamePauseActive(true);
        }

        public void SEND_GAME_LIVE()
        {
            GameworksSystem.SetGamePauseActive(false);
        }
       
      
    }
}
