using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述复权除数项。
    /// </summary>
    public class QueryStockXRDataItem
    {
        /// <summary>
        /// Rights adjustment date. Multiplier and Addend apply from this date on.
        /// </summary>
        public DateTime DateTime { get; set; }
        /// <summary>
        /// 乘数。
        /// </summary>
        public double  Multiplier { get; set; }
        /// <summary>
        /// 加数。
        /// </summary>
        public double Addend { get; set; }
    }
}
