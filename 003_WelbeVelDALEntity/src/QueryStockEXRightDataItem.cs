using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述个股除权数据项。
    /// </summary>
    public class QueryStockEXRightDataItem
    {
        /// <summary>
        /// 除权除息日。
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// 送股比例。
        /// </summary>
        public decimal SendShare { get; set; }
        /// <summary>
        /// 配股数。
        /// </summary>
        public decimal WithShare { get; set; }
        /// <summary>
        /// 配股价。
        /// </summary>
        public decimal Shares { get; set; }
        /// <summary>
        /// 派现。
        /// </summary>
        public decimal DividendShare { get; set; }
    }
}
