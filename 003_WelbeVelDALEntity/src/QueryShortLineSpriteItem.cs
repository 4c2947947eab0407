using WelbeVel.Model;
using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 表示查询短线精灵响应中的条目。
    /// </summary>
    public class QueryShortLineSpriteItem
    {
        /***
         * 股票代码。
         */
        public string StockLabel { get; set; }
        /// <summary>
        /// 股票的名称。
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 事件的类型。
        /// </summary>
        public Byte ShortLineSpriteType { get; set; }

        /// <summary>
        /// 延时的分钟数。
        /// </summary>
        public Int16 DelayMinutes { get; set; }
        /// <summary>
        /// 数量对应的数值。
        /// </summary>
        public Int32 Quantity { get; set; }
        /// <summary>
        /// 短线精灵的索引。
        /// </summary>
        public int ServiceIndex { get; set; }

        /// <summary>
        /// Short log key in the form delay-code-type-quantity, for example "5-X-3-100".
        /// </summary>
        public override string ToString()
        {
            // The cast writes the event type as a number rather than as a byte name. A null
            // StockLabel shows up as an empty segment.
            return string.Format("{0}-{1}-{2}-{3}", this.DelayMinutes, this.StockLabel, (int)this.ShortLineSpriteType, this.Quantity);
        }
    }
}
