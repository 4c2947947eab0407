using WelbeVel.Base;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询FOF基金行情列表的请求参数
    /// </summary>
    public class QueryFundFOFRequest
    {
        /// <summary>
        /// 排序字段Id 默认为1总金额	uchar	1	可能的取值
        /// 1000 - 在市场按品种排序交易数据表中的 Index不能在 0~255之间
        /// 1 - F_Amount(交易数据表SQ_Trade::uint) 总金额
        /// 2 - F_NewPrice(交易数据表SQ_Trade::uint) 最新价
        /// 3 - F_TurnoverRate(交易数据表SQ_Trade::int) 换手率
        /// 4 - F_VolPercentage(交易数据表SQ_Trade::uint) 量比
        /// 5 - F_NetValueRealTme(交易数据表SQ_Trade::uint) 基金净值 
        /// 6 - F_Premium(交易数据表SQ_Trade::uint) 溢价率
        /// 7 - F_LastNetAssetVal 昨净值 
        /// 8 - F_IndexRoseRate 指数涨幅
        /// 9 - F_LastClosePrice 昨收盘价
        /// 10 - F_ClosePrice 收盘价
        /// 11 - F_Volume 总量
        /// 12 - F_HighPrice
        /// 13 - F_LowPrice
        /// 14 - F_OpenPrice
        /// </summary>
        public byte SortFieldId { get; set; }
        /// <summary>
        /// 排序方式 0 升序  1降序	uchar	1	可能的取值
        /// 0 - topfenBase.SORT_TYPE_ASC 升序
        /// 1 - topfenBase.SORT_TYPE_DES 降序
        /// </summary>
        public byte SortType { get; set; }
        /// <summary>
        /// 起始位置	ushort	2	0 起始
        /// </summary>
        public short StartSeq { get; set; }
        /// <summary>
        /// 请求数量	ushort	2	最大请求值：400
        /// </summary>
        public short RowCount { get; set; }
    }
    /// <summary>
    /// 查询FOF基金行情列表的请求返回参数
    /// </summary>
    public class QueryFundFOFResponse
    {
        /// <summary>
        /// 总数	ushort	2
        /// </summary>
        public short TotalRowCount { get; set; }
        /// <summary>
        /// FOF基金行情列表
        /// </summary>
        public List<QueryFundFOFItem> FundFOFLst { get; set; }

    }
}
