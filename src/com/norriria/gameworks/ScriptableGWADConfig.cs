/*
 * Holds which platform serves each Android ad kind, plus ad IDs parsed from a JSON string into a
 * key map. Until LoadConfigureJson runs, every key gives an empty string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// 广告配置（Resources/GWAdConfigData）：Android上各类广告使用的平台，和按key保存的广告ID
    /// </summary>
    public class ScriptableGWADConfig : ScriptableObject
    {
        public enum E_AndroidAdPlatform
        {
            NONE,
            GWADSDK,
            GOOGLE_ADMOB,
        }

        public E_AndroidAdPlatform AndroidBannerPlatform;
        public E_AndroidAdPlatform AndroidInstPlatform;
        public E_AndroidAdPlatform AndroidVideoPlatform;

        /// <summary>
        /// 广告ID的JSON，例如 {"admob.appid": "..."}
        /// </summary>
        public string adConfigureJson;

        private Dictionary<string, string> adConfigureIDs = new Dictionary<string, string>();

        public void LoadConfigureJson()
        {
            // Replaces the whole map on each call; invalid JSON makes DeserializeObject throw
            // before the assignment, so the old map stays.
            adConfigureIDs = JsonConvert.DeserializeObject<Dictionary<string, string>>(adConfigureJson);
        }

        /// <summary>
        /// 没有配置的key返回空字符串
        /// </summary>
        public string GetAdConfigureID(string key)
        {
            string id;
            // For example, after loading JSON that sets only admob.appid to x, that key gives x
            // and tracker.channel gives an empty string.
            return adConfigureIDs.TryGetValue(key, out id) ? id : string.Empty;
        }
    }
}
