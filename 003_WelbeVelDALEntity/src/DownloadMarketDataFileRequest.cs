namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 下载行情数据文件请求
    /// </summary>
    public class DownloadMarketDataFileRequest
    {
        /// <summary>
        /// 获取或设置 - 文件校验码
        /// </summary>
        public int crc { get; set; }
        /// <summary>
        /// 获取或设置 - 文件名
        /// </summary>
        public string filename { get; set; }
    }
}
