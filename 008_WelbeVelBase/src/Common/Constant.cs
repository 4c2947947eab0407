using System.Collections.Generic;

namespace WelbeVel.Common
{
    /// <summary>
    /// 固定常量。
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// 用户登录日志上传的AES密钥。
        /// </summary>
        public const string UserLogUploadAesKey = "WelbeVelLogs2026";

        /// <summary>
        /// 用户登录日志上传的平台标识。
        /// </summary>
        public const string UserLogUploadPlatform = "PC";

        /// <summary>
        /// 品牌相关常量。
        /// </summary>
        public static readonly Dictionary<string, object> BrandConstant = new Dictionary<string, object>
        {
            { "MessageCenter_ProjectCode", "WelbeVel" },
            { "MessageCenter_PcCentral_ProjectName", "WelbeVel PC" }
        };
    }
}
