namespace WelbeVel.Model
{
    /// <summary>
    /// 历史分时的一个点。
    /// </summary>
    public class HistoryTimeSharingItem
    {
        /// <summary>
        /// 时间（HHmm）。
        /// </summary>
        public int DateTime { get; set; }

        public decimal NewPrice { get; set; }

        public decimal AveragePrice { get; set; }

        public long Volume { get; set; }

        /// <summary>
        /// 持仓量。
        /// </summary>
        public int Position { get; set; }
    }
}
