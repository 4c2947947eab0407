using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    #region 本地存储体
    /// <summary>
    /// Raw 2993 reply before scaling; TotalRowCount is the leading count from the reply.
    /// </summary>
    public class Tcp2993Response
    {
        /// <summary>
        /// 前端显示条数
        /// </summary>
        public short TotalRowCount { get; set; }

        /// <summary>
        /// 返回内容
        /// </summary>
        public List<Tcp2993ResponseItem> FundFOFLst { get; set; }
    }

    /// <summary>
    /// Raw fields in reply order. Prices are integers scaled by PriceDigit; the long fields hold
    /// raw values that FundService divides by fixed factors, for example NetValueRealTme by 10000.
    /// Amount and Volume are variable-width values that FundService expands with MWORD2Long.
    /// </summary>
    public class Tcp2993ResponseItem
    {
        /// <summary>
        /// 代码
        /// </summary>
        public String FundLabel { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public String FundName { get; set; }

        /// <summary>
        /// 跟踪指数
        /// </summary>
        public String FollowIndex { get; set; }

        /// <summary>
        /// 报价小数点位置
        /// </summary>
        public sbyte PriceDigit { get; set; }

        /// <summary>
        /// 昨收
        /// </summary>
        public int LastClosePrice { get; set; }

        /// <summary>
        /// 开
        /// </summary>
        public int OpenPrice { get; set; }

        /// <summary>
        /// 现
        /// </summary>
        public int NewPrice { get; set; }

        /// <summary>
        /// 高
        /// </summary>
        public int HighPrice { get; set; }

        /// <summary>
        /// 低
        /// </summary>
        public int LowPrice { get; set; }

        /// <summary>
        /// 额
        /// </summary>
        public long Amount { get; set; }

        /// <summary>
        /// 量
        /// </summary>
        public long Volume { get; set; }

        /// <summary>
        /// 基金单位净值(实时)
        /// </summary>
        public long NetValueRealTme { get; set; }

        /// <summary>
        /// 溢价
        /// </summary>
        public long Premium { get; set; }

        /// <summary>
        /// 指数涨幅
        /// </summary>
        public long IndexRoseRate { get; set; }

        /// <summary>
        /// 换手率
        /// </summary>
        public long TurnoverRate { get; set; }

        /// <summary>
        /// 量比
        /// </summary>
        public long VolPercentage { get; set; }

        /// <summary>
        /// 申购费率
        /// </summary>
        public long PurchaseFee { get; set; }

        /// <summary>
        /// 赎回费率
        /// </summary>
        public long RedemptionFee { get; set; }
    }
    #endregion
}
