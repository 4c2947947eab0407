using WelbeVel.Base;
using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 获取分时走势
    /// </summary>
    public class QueryMinuteTrendDataItem
    {
        /// <summary>
        /// 数据时间 hhmmss时间格式	uint	4
        /// </summary>
        public Int32 TrendTime { get; set; }
        /// <summary>
        /// 当前价	uint	4
        /// </summary>
        public Int32 NewPrice { get; set; }
        /// <summary>
        /// 成交量	uint	4
        /// </summary>
        public uint Volume { get; set; }
        /// <summary>
        /// 均价	uint	4
        /// </summary>
        public Int32 AveragePrice { get; set; }
        /// <summary>
        /// 走势点位置标记，用 topfenConst.MINUTE_TREND_POSITION_BREAK 来判断数据前后是否断档 ，用 topfenConst.MINUTE_TREND_POSITION_FIRST 判断是否是当天开盘前的第一个价格，这样可以坐标轴显示收盘价的位置及价格。	int32	4
        /// </summary>
        public Int32 Position { get; set; }
    }
    /// <summary>
    /// 分时走势请求
    /// </summary>
    public class QueryMinuteTrendDataRequest
    {
        /// <summary>
        /// 商品代码	string	不超过16个字符	代码长度少于16字节，以\0终结；若代码长度超过16字节，后面超出的字符不发送（服务器端也做截断处理）
        /// </summary>
        public string StockLabel { get; set; }
        /// <summary>
        /// 起始行数	ushort	2	起始行数，0 开始
        /// </summary>
        public Int16 StartRow { get; set; }
        /// <summary>
        /// 请求分时数据的分值	uchar	1	0 - topfenConst.TIMETREND_TIMETYPE_MINUTE 1分钟;1 - topfenConst.TIMETREND_TIMETYPE_5MINUTE 5分钟
        /// </summary>
        public byte TrendTime { get; set; }

    }
}
