using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询证券自选股事件提醒数据
    /// </summary>
    public class QueryStockEventReminderResponse
    {

        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockLabel { get; set; }

        /// <summary>
        /// 自选股数据
        /// </summary>
        public List<EventReminderData> Datas { get; set; }
    }

    /// <summary>
    /// 股票事件提醒数据
    /// </summary>
    public class EventReminderData
    {
        /// <summary>
        /// 时间
        /// </summary>
        public Int32 Time { get; set; }

        /// <summary>
        /// 股票事件类型
        /// </summary>
        public Int32 StockEventType { get; set; }

        /// <summary>
        /// 股票事件名称
        /// </summary>
        public string StockEventTypeName { get; set; }

        /// <summary>
        /// 事件标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 事件详情
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 跳转URL
        /// </summary>
        public string JumpURL { get; set; }
    }
}
