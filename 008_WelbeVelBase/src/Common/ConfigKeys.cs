/*
 * Holds the names used to look up settings. Each constant's value is spelled exactly like its
 * name, so the name used in code is also the key stored in configuration. Documented keys include
 * an interval in seconds and an enum member name, which are stored as text under these keys.
 */
namespace WelbeVel.Common
{
    /// <summary>
    /// 配置项名称（Config/config.json中的键）。
    /// </summary>
    public static class ConfigKeys
    {
        /// <summary>
        /// 自选股分组服务类型："trader"走券商自选股服务，其它走行情自选股服务。
        /// </summary>
        public const string USER_STOCK_OPTIONAL_GROUP_SERVICE_TYPE = "USER_STOCK_OPTIONAL_GROUP_SERVICE_TYPE";

        /// <summary>
        /// 新用户的缺省自选股，以逗号分隔。
        /// </summary>
        public const string USER_STOCK_OPTIONAL_DEFAULT_STOCKS = "USER_STOCK_OPTIONAL_DEFAULT_STOCKS";

        /// <summary>
        /// These keys follow the same rule. Renaming a constant without its string, or changing the
        /// string alone, makes lookups against the configuration miss.
        /// </summary>
        public const string INFORMATION_SERVICE_HTTPS_MARKET = "INFORMATION_SERVICE_HTTPS_MARKET";

        public const string INFORMATION_SERVICE_HTTPS_STOCK = "INFORMATION_SERVICE_HTTPS_STOCK";

        public const string INFORMATION_DEALER = "INFORMATION_DEALER";

        public const string OPTIONAL_INFORMATION_SERVICE_HTTPS_STOCK = "OPTIONAL_INFORMATION_SERVICE_HTTPS_STOCK";

        public const string SHELL_MARQUEE_LIST_URL = "SHELL_MARQUEE_LIST_URL";

        public const string SHELL_MARQUEE_DETAIL_URL = "SHELL_MARQUEE_DETAIL_URL";

        public const string NOTICE_SERVICE_HTTPS = "NOTICE_SERVICE_HTTPS";

        public const string INFORMATION_DETAIL_TEMPLATE_FILENAME = "INFORMATION_DETAIL_TEMPLATE_FILENAME";

        public const string NEWSHAREINFO_HTTPS = "NEWSHAREINFO_HTTPS";

        /// <summary>
        /// 检查新公告的间隔（秒）。
        /// </summary>
        public const string JOB_CHECK_NOTICE_INTERVAL = "JOB_CHECK_NOTICE_INTERVAL";

        /// <summary>
        /// 消息中心的服务方式（MessageCenterServiceModeEnum的名称）。
        /// </summary>
        public const string MESSAGE_CENTER_SERVICE_MODE = "MESSAGE_CENTER_SERVICE_MODE";
    }
}
