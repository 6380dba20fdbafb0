/*
 * Keeps integer values in memory and persists them as one JSON object under a single PlayerPrefs
 * key. Init reads that key back, SetInt changes only memory, and nothing is stored until Save
 * writes the whole map.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// SDK自己的存档，整体作为一个JSON保存在PlayerPrefs里。使用前要先Init
    /// </summary>
    public static class XPlayerPrefs
    {
        private const string SAVE_KEY = "XPlayerPrefs";

        private static Dictionary<string, int> values = new Dictionary<string, int>();

        public static void Init()
        {
            // The default {} gives an empty map on first run, so GetInt then returns each caller's
            // default.
            values = JsonConvert.DeserializeObject<Dictionary<string, int>>(PlayerPrefs.GetString(SAVE_KEY, "{}"));
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void Save()
        {
            PlayerPrefs.SetString(SAVE_KEY, JsonConvert.SerializeObject(values));
            PlayerPrefs.Save();
        }
    }
}
