using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 债券走势数据项
    /// </summary>
    public class QueryBondTrendDataItem
    {
        /// <summary>
        /// 获取或设置 - 交易时间戳：统一为秒（转换成UTC按标准转换，不考虑时区）
        /// </summary>       
        public Int32 TrendTime { get; set; }
        /// <summary>
        /// 获取或设置 - 新价格,如果YieldMark为0，则Price为价格；如果YieldMark为1，则Price为合作到期日的收益；如果YieldMark为2，则Price为价格。
        /// </summary>        
        public Int32 NewPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 成交量
        /// </summary>
        public Int64 Volume { get; set; }
        /// <summary>
        /// 获取或设置 - 均价,当YieldMark为2时，无此字段
        /// </summary>
        public Int32 AveragePrice { get; set; }
        /// <summary>
        /// 获取或设置 - 收益或估值
        /// </summary>
        public Int32 Yield { get; set; }
    }
}
