using WelbeVel.Base;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询FOF基金行情列表
    /// </summary>
    public class QueryFundFOFItem
    {
        /// <summary>
        /// 基金代码	string	　	基金代码
        /// </summary>
        public string FundLabel { get; set; }
        /// <summary> 
        /// 基金名称	string	　	基金名称
        /// </summary>
        public string FundName { get; set; }
        /// <summary>
        /// 跟踪指数	string	　	跟踪指数
        /// </summary>
        public string FollowIndex { get; set; }
        /// <summary>
        /// 交易价精度	uchar	　	交易价精度
        /// </summary>
        public byte PriceDigit { get; set; }
        /// <summary>
        /// 昨收	uint	　	昨收
        /// </summary>
        public decimal LastClosePrice { get; set; }
        /// <summary>
        /// 今开	uint	　	今开
        /// </summary>
        public decimal OpenPrice { get; set; }
        /// <summary>
        /// 最新	uint	　	最新
        /// </summary>
        public decimal NewPrice { get; set; }
        /// <summary>
        /// 最高	uint	　	最高
        /// </summary>
        public decimal HighPrice { get; set; }
        /// <summary>
        /// 最低	uint	　	最低
        /// </summary>
        public decimal LowPrice { get; set; }
        /// <summary>
        /// 金额	uint	　	金额
        /// </summary>
        public long Amount { get; set; }
        /// <summary>
        /// 总量	uint	　	总量
        /// </summary>
        public long Volume { get; set; }
        /// <summary>
        /// 基金净值	uint	　	基金净值
        /// </summary>
        public decimal NetValueRealTme { get; set; }
        /// <summary>
        /// 溢价率	uint	　	溢价率
        /// </summary>
        public decimal Premium { get; set; }
        /// <summary>
        /// 指数涨幅	uint	　	指数涨幅
        /// </summary>
        public decimal IndexRoseRate { get; set; }
        /// <summary>
        /// 换手率	uint	　	换手率
        /// </summary>
        public decimal TurnoverRate { get; set; }
        /// <summary>
        /// 量比	uint	　	量比
        /// </summary>
        public decimal VolPercentage { get; set; }
        /// <summary>
        /// 申购费用	uint	　	申购费用
        /// </summary>
        public decimal PurchaseFee { get; set; }

        /// <summary>
        /// 赎回费用	uint	　	赎回费用
        /// </summary>
        public decimal RedemptionFee { get; set; }
    }
}
