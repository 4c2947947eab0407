namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 上传用户每天第一次登录日志请求
    /// </summary>
    public class UploadUserEveryDayFirstLoginLogBRIVIFENRequest
    {
        /// <summary>
        /// 获取或设置 - 账号
        /// </summary>
        public string accountNo { set; get; }
        /// <summary>
        /// 获取或设置 - 设备号
        /// </summary>
        public string deviceNo { get; set; }
        /// <summary>
        /// 获取或设置 - 商户号
        /// </summary>
        public string merchantNo { set; get; }
        /// <summary>
        /// 获取或设置 - 平台
        /// </summary>
        public string platform { get; set; }
        /// <summary>
        /// 获取或设置 - 产品
        /// </summary>
        public string product { get; set; }
        /// <summary>
        /// 获取或设置 - 请求时间
        /// </summary>
        public string requestTime { get; set; }
        /// <summary>
        /// 获取或设置 - 版本号（缺省）
        /// </summary>
        public string versionNo { get; set; }
    }
}
