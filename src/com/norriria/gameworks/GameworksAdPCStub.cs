/*
 * Stands in for real ads where none are served. Init only logs a warning, and the request, banner
 * and listener methods do nothing. Video ads always report as available, and both show methods
 * call the success action immediately and never the fail action, so game flows that wait on an ad
 * continue at once.
 */
using System;
using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// PC端的功能空置类
    /// </summary>
    [DisallowMultipleComponent]
    public class GameworksAdPCStub : GameworksAdTemplate
    {
        public override void Init()
        {
            Debug.LogWarning("[GameworksAdPCStub::Init] Init GameworksAdPCStub");
        }

        public override void RequestBanner()
        {
           
        }

        public override void RequestInterstitial()
        {
            
        }

        public override void RequestReward()
        {
            
        }

        public override void ShowRewardAd(Action successCallback, Action failCallback)
        {
            if (successCallback != null)
            {
                successCallback();
            }
        }

        public override void ShowBanner()
        {
            
        }

        public override void HideBanner()
        { 
           
        }

        public override void ShowInterstitial(Action successCallback, Action failCallback)
        {
            if (successCallback != null)
            {
                successCallback();
            }
        }
  
        public override void SetBannerListener(IGameworksAdBannerListener adBannerListener)
        {
            
        }
        public override void SetBannerLayout(GameworksAdBannerGravity gravity, int width, int height)
        {
           
        }

        /// <summary>
        /// Always true, so callers that check availability before a rewarded video take the success
        /// path.
        /// </summary>
        public override bool IsVideoAdAvaliable()
        {
            return true;
        }
    }
}
