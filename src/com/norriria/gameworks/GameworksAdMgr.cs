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

        private GameworksAdTemplate bannerAdTemplateTemplate = null;
        private GameworksAdTemplate instAdTemplateTemplate = null;
        private GameworksAdTemplate rewardAdTemplate = null;

        private bool isInit = false;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            if (isInit)
            {
                return;
            }
            isInit = true;
            // The name is set here, presumably so native code can address this object by name.
            gameObject.name = "GameworksAdMgr";
            if (bannerAdTemplateTemplate == null)
            {
                bannerAdTemplateTemplate = GetBannerPlugin();
                bannerAdTemplateTemplate.Init();
            }
            else
            {
                bannerAdTemplateTemplate.Init();
            }
            if (instAdTemplateTemplate == null)
            {
                instAdTemplateTemplate = GetInstPlugin();
                instAdTemplateTemplate.Init();

            }
            else
            {
                instAdTemplateTemplate.Init();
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
            if (UnityEngine.Application.isEditor || UnityEngine.Application.platform == RuntimePlatform.OSXEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
            {
                bannerAdTemplateTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
                return bannerAdTemplateTemplate;
            }

            mScriptableGWADConfig = GetConfig();
            if (mScriptableGWADConfig != null)
            {

                if (mScriptableGWADConfig.AndroidBannerPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    bannerAdTemplateTemplate = GetAdComponent<GameworksGWADSDKAndroid>(gameObject);
                }
                else if (mScriptableGWADConfig.AndroidBannerPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GOOGLE_ADMOB)
                {
                    bannerAdTemplateTemplate = GetAdComponent<GameworksAdmobAd>(gameObject);
                }
                else
                {
                    bannerAdTemplateTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
                }

            }
            else
            {
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                bannerAdTemplateTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
            }
            return bannerAdTemplateTemplate;
        }
        /// <summary>
        /// 获取插屏的插件
        /// </summary>
        /// <returns></returns>
        public GameworksAdTemplate GetInstPlugin()
        {
            if (UnityEngine.Application.isEditor || UnityEngine.Application.platform == RuntimePlatform.OSXEditor || UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
            {
                instAdTemplateTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
                return instAdTemplateTemplate;
            }

            mScriptableGWADConfig = GetConfig();
            if (mScriptableGWADConfig != null)
            {

                if (mScriptableGWADConfig.AndroidInstPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GWADSDK)
                {
                    instAdTemplateTemplate = GetAdComponent<GameworksGWADSDKAndroid>(gameObject);
                }
                else if (mScriptableGWADConfig.AndroidInstPlatform == ScriptableGWADConfig.E_AndroidAdPlatform.GOOGLE_ADMOB)
                {
                    instAdTemplateTemplate = GetAdComponent<GameworksAdmobAd>(gameObject);
                }
                else
                {
                    instAdTemplateTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
                }

            }
            else
            {
                Debug.LogWarning("Ad config ScriptableGWADConfig not found");
                instAdTemplateTemplate = GetAdComponent<GameworksAdPCStub>(gameObject);
            }
            return instAdTemplateTemplate;
        }

        /// <summary>
        /// The same selection rule as the banner, keyed on AndroidVideoPlatform.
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
            bool flag = false;
            return flag;
        }
    }
}
