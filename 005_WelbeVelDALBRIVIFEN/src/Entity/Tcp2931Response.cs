using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    /// <summary>
    /// The string fields, the order-book row count and the ratios listed above are not all mapped
    /// one to one; properties follow their own order and names, and the summary labels on Location
    /// and RecordNumber do not line up with the layout list. Ratios are in ten-thousandths.
    /// </summary>
    public class Tcp2931Response
    {
        /*
		string	股票代码
		string	股票名称
		CLEAR
		shot	当日实时交易五档买卖条数	
		--
		shot	买一进单比例(万分比) 
		shot	买大单出(万分比)
		shot	买超大单出
		shot	中单进(万分比)
		shot	卖大单进(万分比)
		shot	卖超大单进(万分比)
		shot	大买大卖(万分比)
		shot	大卖大买(万分比)
		shot	版本号
		shot	拆分的数据包的位置
		shot	数据包交易档数
		char	交易档类型 1=买入单 2=成交的买入 3=成交的卖出 1 4=卖出单
		shot	交易时间，根据类型可能表示买入多少分钟执行或者从买入到成交的时长
		int	手数，相当于1至5档交易的最近的5档的累计手数
     */

        /// <summary>
        /// 买一进单比例(万分比) 
        /// </summary>
        public short PurchaseInTheSingleProportion { get; set; }

        /// <summary>
        /// "买大单出(万分比)"
        /// </summary>
        public short BuyLargeSingleProportion { get; set; }

        /// <summary>
        /// 买超大单出
        /// </summary>
        public short BuyOutsizeSingleProportion { get; set; }

        /// <summary>
        /// 中单进(万分比)
        /// </summary>
        public short MediumOrderPercentageOfSales { get; set; }

        /// <summary>
        /// 卖大单进(万分比)
        /// </summary>
        public short SellALargeProportionOfOrders { get; set; }

        /// <summary>
        /// 卖超大单进(万分比)
        /// </summary>
        public short ProportionOfLargeOrdersSold { get; set; }

        /// <summary>
        /// 大买大卖(万分比)
        /// </summary>
        public short LargeNumberOfPurchases { get; set; }

        /// <summary>
        /// 大卖大买(万分比)
        /// </summary>
        public short SellInLargeNumbers { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public short VersionNumber { get; set; }

        /// <summary>
        /// 拆分的数据包的位置
        /// </summary>
        public short SpitGoodsNumber { get; set; }

        /// <summary>
        /// 数据包交易档数
        /// </summary>
        public short Location { get; set; }

        /// <summary>
        /// 记录条数
        /// </summary>
        public short RecordNumber { get; set; }

        /// <summary>
        /// 交易档类型 1=买入单 2=成交的买入 3=成交的卖出 1 4=卖出单
        /// </summary>
        public char Type { get; set; }

        /// <summary>
        /// 交易时间，根据类型可能表示买入多少分钟执行或者从买入到成交的时长
        /// </summary>
        public short Time { get; set; }

        /// <summary>
        /// 手数: lots summed over the most recent five order-book levels.
        /// </summary>
        public int Quantity { get; set; }
    }
}
