using WelbeVel.Model;
using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// API: 20000 股票历史数据.pdf
    /// 
    /// 描述获取指定时间内单只股票的K线数据的请求。
    /// </summary>
    public class QueryStockKLineDataRequest
    {
        /// <summary>
        /// 股票代码。
        /// </summary>
        public string StockLabel { get; set; }
        /// <summary>
        /// K线类型。
        /// 
        /// 1分、5分、15分、搬送时、日线、周线、月线。
        /// #Type Byte 1:分钟线; 2:5分钟线; 4:15分钟线
        /// #Type Byte 5:60分线; 6:日线; 7:周线
        /// #Type Byte 8:月线; 9:季线; 10:年线
        /// </summary>
        public KLineTypeEnum KLineType { get; set; }
        /// <summary>
        /// 截止日期。
        /// 
        /// 时时数据传入null。
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// 需要数据数量。
        /// </summary>
        public short DataCount { get; set; }
        /// <summary>
        /// 指数/股票标志。
        /// 
        /// 传入0时，表示股票，默认登录市场。
        /// 传入1时，表示指数，默认深圳市场。
        /// 传入2时，表示指数，默认上海市场。
        /// 
        /// #Type Byte
        /// </summary>
        public byte EXFlag { get; set; }

        /// <summary>
        /// Log text for a candlestick request.
        /// </summary>
        public string Obj2String()
        {
            // A null EndDate, used for live data, formats as an empty value. KLineType prints as
            // its enum name, not its number.
            return string.Format("code:{0}, KLineType:{1}, EndDate:{2}, DataCount:{3}, EXFlag:{4}", this.StockLabel, this.KLineType, this.EndDate, this.DataCount, this.EXFlag);
        }
    }
}
