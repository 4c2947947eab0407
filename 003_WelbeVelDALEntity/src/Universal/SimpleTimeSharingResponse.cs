using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity.Universal
{
    /// <summary>
    /// 分时返回数据实体 c_2640     01560 (_sz1, _sh1),
    /// </summary>
    public class SimpleTimeSharingResponse
    {
        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockLabel { get; set; }

        /// <summary>
        /// 总记录数
        /// </summary>
        public Int16 TotalCount { get; set; }

        /// <summary>
        /// 起始行
        /// </summary>
        public Int16 StartRow { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public Int32 Count { get; set; }

        /// <summary>
        /// 最新价格的集合
        /// </summary>
        public List<Decimal> NewPrices { get; set; }
    }
}
