namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    /*
     * ＜个股基本指标_通用行情(r_t0_ggjbzb)＞
	string	股票代码
	string	股票名称
	byte	股票类型
	byte	报价小数点位置
	shot	单位(内码=106 与T0 106 不一样)
	int	昨收价
	int	向上封顶价
	int	向下封底价
	uint	流通股数
	uint	总股本
	byte	是否融资融券(融资融券标志)
	int	交易单位(仅可委买、卖，返回股数)
	byte	扩展类型代码
	short	扩展标记
	int	AH股溢价率
	string	AH股代码
	short	做市商数量
	byte	转让方式
	long	是否可冲抵保证金（深市返回股数），转债不返回
	short	延时时间
	string	国籍
	string	货币代码
	byte	交易状态
     */

    public class Tcp5939Response
    {
        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockLabel { get; set; }

        /// <summary>
        ///股票名称 
        /// </summary>
        public string StockName { get; set; }

        /// <summary>
        /// 股票类型
        /// </summary>
        public byte StockType { get; set; }

        /// <summary>
        /// 报价小数点
        /// </summary>
        public byte PriceDigit { get; set; }

        /// <summary>
        /// 单位(内码=106 与T0 106 不一样)
        /// </summary>
        public short VolUnit { get; set; }

        /// <summary>
        /// 昨收价
        /// </summary>
        public int LastClosePrice { get; set; }

        /// <summary>
        /// 向上封顶价
        /// </summary>
        public int AdvStopPrice { get; set; }

        /// <summary>
        /// 向下封底价
        /// </summary>
        public int DecStopPrice { get; set; }

        /// <summary>
        /// 流通股数
        /// </summary>
        public uint FloatIssued { get; set; }

        /// <summary>
        /// 总股本
        /// </summary>
        public uint TotalIssued { get; set; }

        /// <summary>
        /// 是否融资融券(融资融券标志)
        /// </summary>
        public byte FlagMarginTrading { get; set; }

        /// <summary>
        /// 交易单位(仅可委买、卖，返回股数)
        /// </summary>
        public int TradeVolUnit { get; set; }

        /// <summary>
        /// 扩展类型代码
        /// </summary>
        public byte ZQKZFL { get; set; }

        /// <summary>
        /// 扩展标记
        /// </summary>
        public short ZQBJ { get; set; }

        /// <summary>
        /// AH股溢价率
        /// </summary>
        public int AHPremiumRate { get; set; }

        /// <summary>
        /// AH股代码
        /// </summary>
        public string AHStockLabel { get; set; }

        /// <summary>
        /// 做市商数量
        /// </summary>
        public short DealerNumber { get; set; }

        /// <summary>
        /// 转让方式
        /// </summary>
        public byte TransferMethod { get; set; }

        /// <summary>
        ///是否可冲抵保证金（深市返回股数），转债不返回
        /// </summary>
        public long ZQKZBJ { get; set; }

        /// <summary>
        /// 延时时间
        /// </summary>
        public short DelayMinutes { get; set; }

        /// <summary>
        /// 国籍
        /// </summary>
        public string Nationality { get; set; }

        /// <summary>
        /// 货币代码
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// 交易状态
        /// </summary>
        public byte TradingStatus { get; set; }
    }
}
