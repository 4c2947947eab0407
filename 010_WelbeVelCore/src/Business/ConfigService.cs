/*
 * Loads one flat string-to-string JSON file from a config directory once, at construction, and
 * serves lookups from memory. A missing file or a null deserialization result leaves an empty
 * table. GetString turns absent keys, null keys and null values into an empty string, and
 * GetInt32DefaultValue builds on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelbeVel.Base.Helpers;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 配置项：读取程序目录下Config/config.json（键到字符串值的JSON对象）。
    /// </summary>
    public class ConfigService
    {
        public const string ConfigFileName = "config.json";

        private readonly Dictionary<string, string> values;

        public ConfigService(string configDirectory)
        {
            string path = Path.Combine(configDirectory, ConfigFileName);
            values = File.Exists(path)
                ? NewtonJsonHelper.ToObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        /// <summary>
        /// 没有该项时返回空串。
        /// </summary>
        public string GetString(string key)
        {
            return key != null && values.TryGetValue(key, out string value) && value != null ? value : string.Empty;
        }

        public int GetInt32DefaultValue(string key, int defaultValue)
        {
            // Example: a value of "30" gives 30, while an absent key or "abc" gives defaultValue.
            return int.TryParse(GetString(key), out int value) ? value : defaultValue;
        }

        /// <summary>
        /// 改写一项（只在内存中）。
        /// </summary>
        public void SetString(string key, string value)
        {
            // Overwrites or adds the key; a null key makes the Dictionary indexer throw.
            values[key] = value;
        }
    }
}
