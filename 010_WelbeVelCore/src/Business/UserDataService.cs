/*
 * Reading falls back to a fresh UserAppData on any expected failure, while saving serializes the
 * context's current UserAppData under a lock.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using WelbeVel.Base.Helpers;
using WelbeVel.Base.Log;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 用户数据：UserAppData以JSON保存为当前用户数据目录下的UserAppData.json。
    /// </summary>
    public class UserDataService
    {
        public const string UserAppDataFileName = "UserAppData.json";

        private readonly ClientAppContext clientAppContext;
        private readonly object saveLock = new object();

        public UserDataService(ClientAppContext clientAppContext)
        {
            this.clientAppContext = clientAppContext;
        }

        /// <summary>
        /// Recomputed on each access, so it follows a change of the current user.
        /// </summary>
        private string UserAppDataFilePath => Path.Combine(clientAppContext.CurUserInfo.UserDataFilePath, UserAppDataFileName);

        /// <summary>
        /// 没有文件或文件读不了时返回新的用户数据。
        /// </summary>
        public UserAppData LoadLocalUserAppData()
        {
            try
            {
                if (File.Exists(UserAppDataFilePath))
                    return NewtonJsonHelper.ToObject<UserAppData>(File.ReadAllText(UserAppDataFilePath, Encoding.UTF8)) ?? new UserAppData();
            }
            catch (Exception ex) when (ex is IOException || ex is JsonException || ex is UnauthorizedAccessException)
            {
                Logger.Error("读取用户数据失败：" + UserAppDataFilePath, ex);
            }
            return new UserAppData();
        }

        public void SaveLocalUserAppData()
        {
            // The lock keeps two saves through this instance from writing the file at the same
            // time; write errors propagate to the caller.
            lock (saveLock)
            {
                File.WriteAllText(UserAppDataFilePath, clientAppContext.UserAppData.ToJson(), Encoding.UTF8);
            }
        }
    }
}
