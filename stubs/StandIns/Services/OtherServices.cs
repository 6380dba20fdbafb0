// Stand-ins for the outside services the game calls: the share sheet (SocialConnector), the remote
// ad configuration server (WelletecAdAdc, SimpleWebview.WebAdInfo), the store's billing
// (GameIAPManager: answers unpaid) and the store's rating dialog (GameworksAppRate).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.Internal;

namespace SocialConnector
{
    public static class SocialConnector
    {
        /// <summary>The phone's share sheet: prints what it would share.</summary>
        public static void Share(string text, string url = null, string textureUrl = null)
        {
            Player.Print("share", text + (url == null ? "" : " " + url));
        }
    }
}

namespace com.norriria.gameworks.webview
{
    public class SimpleWebview
    {
        public class WebAdInfo
        {
            public string cfg_show_rate;
        }
    }

    /// <summary>
    /// The remote ad configuration: answers after a short delay from the JSON file the settings name
    /// (by default stubs/Assets/adc.json), keyed "bundle/channel"; fails while offline.
    /// </summary>
    public static class WelletecAdAdc
    {
        public static void FetchWelletecAdcInfo(string bundleName, string channelID, Action<SimpleWebview.WebAdInfo> onSuccess, Action<string> onError)
        {
            Player.Schedule(0.3f, () =>
            {
                string file = Player.Settings.AdConfigFile ?? Path.Combine(Assets.Root, "stubs", "Assets", "adc.json");
                if (!Player.Settings.Online || !File.Exists(file))
                {
                    onError(Player.Settings.Online ? "no answer from the ad config server" : "network unreachable");
                    return;
                }
                var answers = JsonSerializer.Deserialize<Dictionary<string, SimpleWebview.WebAdInfo>>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true });
                answers.TryGetValue(bundleName + "/" + channelID, out var info);
                onSuccess(info);
            });
        }
    }
}

namespace com.norriria.gameworks
{
    /// <summary>The store's billing: nothing has been bought.</summary>
    public static class GameIAPManager
    {
        public static void Init() { Player.Print("billing", "store connected: no purchases"); }
    }

    /// <summary>The store's rating dialog.</summary>
    public static class GameworksAppRate
    {
        public static void Init() { }

        public static void ShowRateApp() { Player.Print("store", "rating dialog: enjoying the game? rate it in the store"); }
    }
}
