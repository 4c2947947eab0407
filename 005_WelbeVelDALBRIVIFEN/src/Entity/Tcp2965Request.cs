namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    /// <summary>
    /// 2965请求
    /// </summary>
    public class Tcp2965Request
    {
        /// <summary>
        /// 市场代码
        /// </summary>
        public string StockType { get; set; }

        /// <summary>
        /// 开始行数
        /// </summary>
        public short StartRow { get; set; }
    }
}
