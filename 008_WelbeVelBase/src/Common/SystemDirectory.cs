/*
 * Resolves the per-brand folder under the user's roaming application data and creates it.
 */
using System;
using System.IO;

namespace WelbeVel.Common
{
    /// <summary>
    /// 程序使用的目录。
    /// </summary>
    public static class SystemDirectory
    {
        /// <summary>
        /// 用户应用数据目录下以品牌命名的子目录，不存在时创建。
        /// </summary>
        public static string GetAppDataDirectory(string brand)
        {
            // A null or empty brand falls back to the WelbeVel folder.
            string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), string.IsNullOrEmpty(brand) ? "WelbeVel" : brand);
            // Does nothing when the folder already exists, so repeated calls are harmless.
            Directory.CreateDirectory(directory);
            return directory;
        }
    }
}
