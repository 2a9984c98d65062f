/*
 * Keeps a map from string keys to integer-to-integer column settings in memory and persists it as
 * JSON in a text file in the application base directory. The single shared instance loads the file
 * once when it is constructed. Each AddOrUpdate rewrites the whole file, while Get reads only
 * memory. Get hands back the stored dictionary itself, so editing it changes the in-memory
 * settings without saving them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TELNERIX.MCS.Common.Utils;
using TELNERIX.MCS.Common.Utils.Extension;

namespace TELNERIX.MCS.Common
{
    public class GridControlSettingManager
    {
        public static readonly GridControlSettingManager Instance = new GridControlSettingManager();
        private Dictionary<string, Dictionary<int, int>> dicSettings;
        private string path = AppDomain.CurrentDomain.BaseDirectory + "/GridControlSetting.txt";
        private GridControlSettingManager()
        {
            if (dicSettings == null)
                Read();
        }

        /// <summary>
        /// Replaces any existing entry for the key and then saves, so each call costs one full file
        /// write.
        /// </summary>
        public void AddOrUpdate(string key, Dictionary<int, int> dicCol)
        {
            if (dicSettings.ContainsKey(key))
                dicSettings[key] = dicCol;
            else
                dicSettings.Add(key, dicCol);
            Save();
        }

        public Dictionary<int, int> Get(string key)
        {
            if (dicSettings.ContainsKey(key))
                return dicSettings[key];
            else
                return new Dictionary<int, int>();
        }

        private void Save()
        {
            File.WriteAllText(path, dicSettings.ToJson());
        }

        private void Read()
        {
            if (File.Exists(path))
                dicSettings = File.ReadAllText(path).FromJson<Dictionary<string, Dictionary<int, int>>>();
            // A missing file, or a file that deserializes to null, leaves an empty map, so the
            // other methods never see null.
            if (dicSettings == null)
                dicSettings = new Dictionary<string, Dictionary<int, int>>();
        }

    }

}
