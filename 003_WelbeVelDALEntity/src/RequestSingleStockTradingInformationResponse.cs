using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询单个股票个人股交易信息的响应。
    /// </summary>
    public class RequestSingleStockTradingInformationResponse
    {
        /// <summary>
        /// 在个人购买中所占比例。
        /// </summary>
        public Int16 PurchaseInTheSingleProportion { get; set; }
        /// <summary>
        /// 大单买入比例。
        /// </summary>
        public Int16 BuyLargeSingleProportion { get; set; }
        /// <summary>
        /// 巨单买入比例。
        /// </summary>
        public Int16 BuyOutsizeSingleProportion { get; set; }
        /// <summary>
        /// 中的订单百分比 的销售。
        /// </summary>
        public Int16 MediumOrderPercentageOfSales { get; set; }
        /// <summary>
        /// 大订单销售的一部分。
        /// </summary>
        public Int16 SellALargeProportionOfOrders { get; set; }
        /// <summary>
        /// 大订单占比的销售。
        /// </summary>
        public Int16 ProportionOfLargeOrdersSold { get; set; }
        /// <summary>
        /// 大笔购买次数。
        /// </summary>
        public Int16 LargeNumberOfPurchases { get; set; }
        /// <summary>
        /// 大量出售。
        /// </summary>
        public Int16 SellInLargeNumbers { get; set; }
        /// <summary>
        /// 版本号。
        /// </summary>
        public Int16 VersionNumber { get; set; }
        /// <summary>
        /// 吐量。
        /// </summary>
        public Int16 SpitGoodsNumber { get; set; }
        /// <summary>
        /// 数据位置。
        /// </summary>
        public Int16 Location { get; set; }
        /// <summary>
        /// 记录数。
        /// </summary>
        public Int16 RecordNumber { get; set; }
        /// <summary>
        /// 数据类型(一分钟还是一笔)。
        /// </summary>
        public Char Type { get; set; }
        /// <summary>
        /// Time of this record. Type tells whether the record covers one minute or one tick.
        /// </summary>
        public Int16 Time { get; set; }
        /// <summary>
        /// 数量。
        /// </summary>
        public Int32 Quantity { get; set; }
    }
}
