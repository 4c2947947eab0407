namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 获取跑马灯签名返回
    /// </summary>
    public class MarqueeSignResponse
    {
        /// <summary>
        /// 签名base64
        /// </summary>
        public string sign { get; set; }

        /// <summary>
        /// 时间戳
        /// </summary>
        public string timestamp { get; set; }
    }
}
