/*
 * Chooses and initializes one ad implementation component for each of banner, interstitial and
 * rewarded video. Init runs once, and for each slot a Get*Plugin method picks the component. In
 * the editor that is the PC stub; otherwise it is the class named by the slot's platform setting
 * in the configuration asset, or the stub when the setting is unknown or the asset is missing.
 * Components are added to this manager's own GameObject and reused, so slots set to the same
 * platform share one component. The configuration is loaded lazily from Resources and cached in a
 * static field shared by all callers.
 */
namespace com.norriria.gameworks
{
    using UnityEngine;

    /// <summary>
    /// 游戏广告SDK入口类
    /// </summary>
    public class GameworksAdMgr : SingletonMono<GameworksAdMgr>
    {
        public GameworksAdMgr()
        {

        }

        /// <summary>
        /// 保存广告的配置
        /// </summary>
        private static ScriptableGWADConfig mScriptableGWADConfig = null;

        /// <summary>
        /// 获取广告配置类
        /// </summary>
        /// <returns></returns>
        public static ScriptableGWADConfig GetConfig()
        {
            // The asset is loaded once, and LoadConfigureJson runs only on that first successful
            // load. If no asset named GWAdConfigData is found in Resources, null is returned and
            // the load is tried again on the next call.
            if (mScriptableGWADConfig == null)
            {
                mScriptableGWADConfig = Resources.Load<ScriptableGWADConfig>("GWAdConfigData");
                if (mScriptableGWADConfig != null)
                {
                    mScriptableGWADConfig.LoadConfigureJson();
                }
            }
            return mScriptableGWADConfig;
        }

        /// <summary>
        /// Filled either here in Init or earlier by a direct call to the matching Get*Plugin
        /// method, which also assigns the field.
        /// </summary>
        private GameworksAdTemplate bannerAdTemplate = null;
        private GameworksAdTemplate instAdTemplate = null;
        private GameworksAdTemplate rewardAdTemplate = null;

        private bool isInit = false;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Guards against repeated calls; isInit is never reset, so the plugins cannot be
            // chosen again through Init.
            if (isInit)
            {
                return;
            }
            isInit = true;
            gameObject.name = "GameworksAdMgr";
            if (bannerAdTemplate == null)
            {
                // When two slots resolve to the same component, its Init runs once for each of
                // them. GameworksGWADSDKAndroid ignores the repeats, while the other
                // implementations run their Init again.
                bannerAdTemplate = GetBannerPlugin();
                bannerAdTemplate.Init();
            }
            else
            {
                bannerAdTemplate.Init();
            }
            if (instAdTemplate == null)
            {
                instAdTemplate = GetInstPlugin();
                instAdTemplate.Init();

            }
            else
            {
                instAdTemplate.Init();
            }

            if (rewardAdTemplate == null)
            {
                rewardAdTemplate = GetRewardPlugin();
                rewardAdTemplate.Init();
            }
            else
            {
                rewardAdTemplate.Init();
            }
            Debug.Log("[GameworksAdMgr]ENABLE_AD_TEST is disabled, if you wanner show ad TEST,add ENABLE_AD_TEST to Unity build options");
            Debug.Log("[GameworksAdMgr]ENABLE_AD_LOG is disabled, if you wanner show ad log,add ENABLE_AD_LOG to Unity build options");

        }
        /// <summary>
        /// 获取或绑定一个插件脚本
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="go"></param>
        /// <returns></returns>
        private static T GetAdComponent<T>(GameObject go) where T : Component
        {
            // Reuses an existing component of type T on the object, so repeated plugin lookups
            // never add a second copy.
            T t = go.GetComponent<T>();
            if (t == null)
            {
                t = go.AddComponent<T>();
            }
            return t;
        }
        /// <summary>
        /// 获取banner的插件
        /// </summary>
        /// <returns></returns>
        public GameworksAdTemplate GetBannerPlugin()
        {
            // In the editor the stub is always used, whatever the configuration says.
            if (UnityEngine.Application.isEditor || UnityEngine.Application.platform == RuntimePlatform.OSXEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
            {
                bannerAdTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
                return bannerAdTemplate;
            }

            // Outside the editor the Android-named setting decides on every platform. For example,
            // AndroidBannerPlatform set to GOOGLE_ADMOB yields the GameworksAdmobAd component on
            // this object.
            mScriptableGWADConfig = GetConfig();
            if (mScriptableGWADConfig != null)
            {

                if (mScriptableGWADConfig.AndroidBannerPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    bannerAdTemplate = GetAdComponent<GameworksGWADSDKAndroid>(gameObject);
                }
                else if (mScriptableGWADConfig.AndroidBannerPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GOOGLE_ADMOB)
                {
                    bannerAdTemplate = GetAdComponent<GameworksAdmobAd>(gameObject);
                }
                else
                {
                    bannerAdTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
                }

            }
            else
            {
                // A missing configuration asset is not fatal: the slot falls back to the stub,
                // whose show methods report success.
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                bannerAdTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
            }
            return bannerAdTemplate;
        }
        /// <summary>
        /// 获取插屏的插件
        /// </summary>
        /// <returns></returns>
        public GameworksAdTemplate GetInstPlugin()
        {
            if (UnityEngine.Application.isEditor || UnityEngine.Application.platform == RuntimePlatform.OSXEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
            {
                instAdTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
                return instAdTemplate;
            }

            mScriptableGWADConfig = GetConfig();
            if (mScriptableGWADConfig != null)
            {

                // Reads AndroidInstPlatform: GWADSDK selects the native bridge class, GOOGLE_ADMOB
                // the AdMob class, and anything else the stub.
                if (mScriptableGWADConfig.AndroidInstPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    instAdTemplate = GetAdComponent<GameworksGWADSDKAndroid>(gameObject);
                }
                else if (mScriptableGWADConfig.AndroidInstPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GOOGLE_ADMOB)
                {
                    instAdTemplate = GetAdComponent<GameworksAdmobAd>(gameObject);
                }
                else
                {
                    instAdTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
                }

            }
            else
            {
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                instAdTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
            }
            return instAdTemplate;
        }

        /// <summary>
        /// Same selection as the banner and interstitial lookups, driven by AndroidVideoPlatform
        /// and stored in rewardAdTemplate.
        /// </summary>
        public GameworksAdTemplate GetRewardPlugin()
        {
            if (UnityEngine.Application.isEditor || UnityEngine.Application.platform == RuntimePlatform.OSXEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
            {
                rewardAdTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
                return rewardAdTemplate;
            }

            mScriptableGWADConfig = GetConfig();
            if (mScriptableGWADConfig != null)
            {

                if (mScriptableGWADConfig.AndroidVideoPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    rewardAdTemplate = GetAdComponent<GameworksGWADSDKAndroid>(gameObject);
                }
                else if (mScriptableGWADConfig.AndroidVideoPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GOOGLE_ADMOB)
                {
                    rewardAdTemplate = GetAdComponent<GameworksAdmobAd>(gameObject);
                }
                else
                {
                    rewardAdTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
                }

            }
            else
            {
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                rewardAdTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
            }
            return rewardAdTemplate;
        }



        static bool IsModernModels()
        {
            return false;
        }
    }
}
