using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 获取自选基金排序值
    /// </summary>
    public class QueryStockOptionalSortValueResponse
    {
        /// <summary>
        /// 获取排序值字段
        /// </summary>
        public short SortFieldId { get; set; }

        /// <summary>
        /// 获取排序值字段对应的总值
        /// </summary>
        public int Crc { get; set; }

        /// <summary>
        /// 排序值
        /// </summary>
        public List<SortValue> Values { get; set; }
    }

    /// <summary>
    ///  排序值
    /// </summary>
    public class SortValue
    {
        /// <summary>
        /// 基金代码
        /// </summary>
        public string StockLabel { get; set; }

        /// <summary>
        /// 排序值
        /// </summary>
        public long? Value { get; set; }
    }
}
