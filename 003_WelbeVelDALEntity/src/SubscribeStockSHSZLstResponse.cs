using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 请求上证/深证订阅行情明细需要的返回数据体
    /// </summary>
    public class SubscribeStockSHSZLstResponse
    {
        /// <summary>
        /// 字段a意，由于该字段是变更上送，因此返回表示操作行为的字段
        /// </summary>
        public int FieldAttn { get; set; }

        /// <summary>
        /// 向后返回的数据条数，最大100
        /// </summary>
        public Int16 TotalRowCount { get; set; }

        /// <summary>
        /// 与上证/深证订阅行情明细相关的数据
        /// </summary>
        public List<SubscribeStockSHSZLstItem> SubscribeStockSHSZLst { get; set; }
    }
}
