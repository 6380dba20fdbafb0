// Stand-in for Unity's Java bridge (AndroidJavaObject) and for the native ad SDK behind it: the
// SDK's UnityBridge answers through UnitySendMessage to the GWADUnityMgr object, after a delay.
using System;
using UnityEngine.Internal;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const string AdBridge = "com.norriria.gameworks_adsdk.gwadsdkunitybridge.UnityBridge";
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            // Only GetInstance on the ad bridge class succeeds, and it returns this same object,
            // where Unity calls the Java method and wraps its result in a new object.
            if (className != AdBridge || methodName != "GetInstance") throw new InvalidOperationException("no Java class " + className);
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "initialize":
                    Player.Print("ad", "native ad SDK initialized");
                    break;
                case "setBannerLayoutGravity":
                    Player.Print("ad", "native banner gravity " + args[0]);
                    break;
                case "showBannerAd":
                    Player.Print("ad", Player.Settings.Online ? "native banner shown" : "native banner failed: offline");
                    Answer(Player.Settings.Online ? "onBannerShowCallback" : "onBannerErrorCallback", "banner");
                    break;
                case "hideBannerAd":
                    Player.Print("ad", "native banner hidden");
                    Answer("onBannerCloseCallback", "banner");
                    break;
                case "showInterstitialAd":
                case "showVideoAd":
                    string kind = methodName == "showVideoAd" ? "video" : "interstitial";
                    if (!Player.Settings.Online)
                    {
                        Answer("onShowFailedCallback", kind);
                        break;
                    }
                    Player.Print("ad", "native " + kind + " playing");
                    Answer("onADCloseCallback", kind, 1f);
                    break;
                default:
                    throw new InvalidOperationException("no method " + methodName + " in " + className);
            }
        }

        static void Answer(string callback, string value, float delay = 0.2f)
        {
            Player.Schedule(delay, () => GameObject.Find("GWADUnityMgr")?.SendMessage(callback, value));
        }
    }
}
