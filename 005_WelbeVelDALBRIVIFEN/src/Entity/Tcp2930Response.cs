namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    /// <summary>
    /// Only the per-order statistics are mapped here; the stock code, name and row count in the
    /// layout above have no property. The layout lists 单差 as sshort, which matches ddx;
    /// SingularDifferential carries the same label as int.
    /// </summary>
    public class Tcp2930Response
    {
        /*
		string	股票代码
		string	股票名称
		short	前端显示条数
		CLEAR
		MWORD	累计卖出(手)
		MWORD	平均卖出价
		MWORD	累计买入(手)
		MWORD	平均买入价
		sshort	单差
		MWORD	特大单出
		MWORD	特大单进
		MWORD	大单出
		MWORD	大单进
		MWORD	中单出
		MWORD	中单进
		MWORD	小单出
		MWORD	小单进
		MWORD	小单
     */

        /// <summary>
        /// 累计卖出(手)
        /// </summary>
        public int AggregateSell { get; set; }

        /// <summary>
        /// 平均卖出价
        /// </summary>
        public int AveragePriceSell { get; set; }

        /// <summary>
        /// 累计买入(手)
        /// </summary>
        public int AggregateBuy { get; set; }

        /// <summary>
        /// 平均买入价
        /// </summary>
        public int AveragePriceBuy { get; set; }

        /// <summary>
        /// 单差
        /// </summary>
        public short ddx { get; set; }

        /// <summary>
        /// 单差
        /// </summary>
        public int SingularDifferential { get; set; }

        /// <summary>
        /// 特大单出
        /// </summary>
        public int OutsizePay { get; set; }

        /// <summary>
        /// 特大单进
        /// </summary>
        public int OutsizeSale { get; set; }

        /// <summary>
        /// 大单出
        /// </summary>
        public int BigPay { get; set; }

        /// <summary>
        /// 大单进
        /// </summary>
        public int BigSale { get; set; }

        /// <summary>
        /// 中单出
        /// </summary>
        public int MediumPay { get; set; }

        /// <summary>
        /// 中单进
        /// </summary>
        public int MediumSale { get; set; }

        /// <summary>
        /// 小单出
        /// </summary>
        public int LittlePay { get; set; }

        /// <summary>
        /// 小单进
        /// </summary>
        public int SmallSingle { get; set; }
    }
}
