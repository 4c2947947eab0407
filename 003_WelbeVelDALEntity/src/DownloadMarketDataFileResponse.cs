namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 下载行情数据文件响应
    /// </summary>
    public class DownloadMarketDataFileResponse
    {
        /// <summary>
        /// 获取或设置 - 文件校验码
        /// </summary>
        public int Crc { get; set; }
        /// <summary>
        /// 获取或设置 - 文件长度
        /// </summary>
        public int FileLength { get; set; }
        /// <summary>
        /// 获取或设置 - 文件内容
        /// </summary>
        public string FileContent { get; set; }
    }
}
