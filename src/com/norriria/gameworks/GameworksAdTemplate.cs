using System;
using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// 对广告的统一抽象，具体平台广告应当继承这个类，并实现成具体逻辑
    /// </summary>
    public abstract class GameworksAdTemplate : MonoBehaviour, IGameworksAdTemplate
    {
        /// <summary>
        /// 初始化方法
        /// </summary>
        public abstract void Init();

        /// <summary>
        /// 以banner设置广告监听方法，为MonoBehavior的方法
        /// </summary>
        /// <param name="adBannerListener"></param>
        public abstract void SetBannerListener(IGameworksAdBannerListener adBannerListener);

        /// <summary>
        /// 请求广告时传入设置banner广告属性
        /// </summary>
        /// <param name="gravity">广告放在哪个位置</param>
        /// <param name="width">广告宽度</param>
        /// <param name="height">广告高度</param>
        public abstract void SetBannerLayout(GameworksAdBannerGravity gravity, int width, int height);

        /// <summary>
        /// 请求banner方法
        /// 只能被插件类调用
        /// </summary>
        public abstract void RequestBanner();

        /// <summary>
        /// 请求插屏广告
        /// 内部
        /// </summary>
        public abstract void RequestInterstitial();

        /// <summary>
        /// 请求激励视频
        /// 内部
        /// </summary>
        public abstract void RequestReward();

        /// <summary>
        /// 检测视频广告是否正确加载
        /// false表示无法显示视频广告
        /// </summary>
        /// <returns></returns>
        public abstract bool IsVideoAdAvaliable();


        /// <summary>
        /// 展示视频广告
        /// 如果广告错误以回调通知
        /// failCallback
        /// </summary>
        public abstract void ShowRewardAd(Action successCallback, Action failCallback);


        /// <summary>
        /// 展示banner广告
        /// </summary>
        public abstract void ShowBanner();

        /// <summary>
        /// 隐藏banner广告
        /// </summary>
        public abstract void HideBanner();

        /// <summary>
        /// 展示插屏广告
        /// 如果广告错误以回调通知
        /// failCallback
        /// </summary>
        public abstract void ShowInterstitial(Action successCallback, Action failCallback);


        /// <summary>
        /// These flags are only stored and read back here. Nothing in the show methods shown
        /// consults them.
        /// </summary>
        private bool couldShowBanner = true;
        private bool couldShowInterstitial = true;
        /// <summary>
        /// 设置悬浮广告可用性
        /// </summary>
        /// <param name="couldShow"></param>
        public void SetBannerAvaliable(bool couldShow)
        {
            couldShowBanner = couldShow;
        }


        /// <summary>
        /// 设置插屏广告可用性
        /// </summary>
        /// <param name="couldShow"></param>
        public void SetInterstitialAvaliable(bool couldShow)
        {
            couldShowInterstitial = couldShow;
        }

        /// <summary>
        /// 获取banner广告的当前状态
        /// </summary>
        public bool CouldShowBanner
        {
            get { return couldShowBanner; }
        }

        public bool CouldShowInterstitial
        {
            get { return couldShowInterstitial; }
        }
    }
}
