using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// AI助手
    /// </summary>
    public class QueryAiResearchUserEquityResponse
    {
        /// <summary>
        /// 是否过期
        /// </summary>
        public bool isExpired { get; set; }

        /// <summary>
        /// 产品ID
        /// </summary>
        public string productId { get; set; }

        /// <summary>
        /// 剩余天数
        /// </summary>
        public Int32 remainingDays { get; set; }

        /// <summary>
        /// 产品URL
        /// </summary>
        public string prodUrl { get; set; }

        /// <summary>
        /// 广告URL
        /// </summary>
        public string adUrl { get; set; }

        /// <summary>
        /// APPID
        /// </summary>
        public string sid { get; set; }

        /// <summary>
        /// 渠道来源
        /// </summary>
        public string srcuser { get; set; }

        /// <summary>
        /// 设备类型 1-PC端 ；2-移动端
        /// </summary>
        public string devtype { get; set; }
    }
}
