namespace WelbeVel.DAL.Entity
{
    /// <summary>
    ///查询跑马灯数据返回
    /// </summary>
    public class MarqueeDataResponse
    {
        /// <summary>
        /// 审核时间
        /// </summary>
        public string checkTime { get; set; }

        /// <summary>
        /// id+审核时间+操作时间 得出的唯一ID号
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 渠道
        /// </summary>
        public string source { get; set; }

        /// <summary>
        /// 跑马灯内容
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        public string operateTime { get; set; }
    }
}
