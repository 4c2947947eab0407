using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述股市行情点P的订阅消息实体。
    /// 
    /// API: 1、30005_股票历史汇总数据.pdf
    /// </summary>
    public class SubscribeStockSHSZLstItem
    {
        /// <summary>
        /// 序号
        /// </summary>
        public Int32 Seq { get; set; }
        /// <summary>
        /// 股票代码。
        /// </summary>
        public string StockLabel { get; set; }
        /// <summary>
        /// 股票名称。
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 证券种类。
        /// </summary>
        public byte StockType { get; set; }
        /// <summary>
        /// 价格精度。
        /// </summary>
        public byte PriceDigit { get; set; }
        /// <summary>
        /// 量单位。
        /// </summary>
        public Int16 VolUnit { get; set; }
        /// <summary>
        /// 流通股本。
        /// </summary>
        public UInt32 FloatIssued { get; set; }
        /// <summary>
        /// 发行总量。
        /// </summary>
        public UInt32 TotalIssued { get; set; }
        /// <summary>
        /// 昨收价。
        /// </summary>
        public Int32 LastClosePrice { get; set; }
        /// <summary>
        /// 最高限价。
        /// </summary>
        public Int32 AdvStopPrice { get; set; }
        /// <summary>
        /// 最低限价。
        /// </summary>
        public Int32 DecStopPrice { get; set; }
        /// <summary>
        /// Last settlement price. It applies to futures, alongside the shared fields that hold
        /// after-hours or position values.
        /// </summary>
        public Int32 LastSettlementPrice { get; set; }
        /// <summary>
        /// 盘后成交量/上场持仓量。
        /// </summary>
        public UInt32 AfterHoursVolOrLastPosition { get; set; }
        /// <summary>
        /// 时间。
        /// </summary>
        public int DynamicDataTime { get; set; }
        /// <summary>
        /// 开盘价。
        /// </summary>
        public Int32 OpenPrice { get; set; }
        /// <summary>
        /// 最高价。
        /// </summary>
        public Int32 HighPrice { get; set; }
        /// <summary>
        /// 最低价。
        /// </summary>
        public Int32 LowPrice { get; set; }
        /// <summary>
        /// 最新价。
        /// </summary>
        public Int32 NewPrice { get; set; }
        /// <summary>
        /// 均价。
        /// </summary>
        public Int32 AveragePrice { get; set; }
        /// <summary>
        /// 成交量。
        /// </summary>
        public UInt32 Volume { get; set; }
        /// <summary>
        /// 分笔成交量。
        /// </summary>
        public UInt32 NewTickVol { get; set; }
        /// <summary>
        /// 成交额。
        /// </summary>
        public UInt32 Amount { get; set; }
        /// <summary>
        /// 内盘成交量。
        /// </summary>
        public UInt32 InnerVol { get; set; }
        /// <summary>
        /// 盘后成交价/现持仓量。
        /// </summary>
        public UInt32 AfterHoursPriceOrPosition { get; set; }
        /// <summary>
        /// 今结算价。
        /// </summary>
        public Int32 SettlePrice { get; set; }
        /// <summary>
        /// 卖1价。
        /// </summary>
        public Int32 SellPrice1 { get; set; }
        /// <summary>
        /// 买1价。
        /// </summary>
        public Int32 BuyPrice1 { get; set; }
        /// <summary>
        /// 卖1量。
        /// </summary>
        public UInt32 SellVol1 { get; set; }
        /// <summary>
        /// 买1量。
        /// </summary>
        public UInt32 BuyVol1 { get; set; }
        /// <summary>
        /// 卖2价。
        /// </summary>
        public Int32 SellPrice2 { get; set; }
        /// <summary>
        /// 买2价。
        /// </summary>
        public Int32 BuyPrice2 { get; set; }
        /// <summary>
        /// 卖2量。
        /// </summary>
        public UInt32 SellVol2 { get; set; }
        /// <summary>
        /// 买2量。
        /// </summary>
        public UInt32 BuyVol2 { get; set; }
        /// <summary>
        /// 卖3价。
        /// </summary>
        public Int32 SellPrice3 { get; set; }
        /// <summary>
        /// 买3价。
        /// </summary>
        public Int32 BuyPrice3 { get; set; }
        /// <summary>
        /// 卖3量。
        /// </summary>
        public UInt32 SellVol3 { get; set; }
        /// <summary>
        /// 买3量。
        /// </summary>
        public UInt32 BuyVol3 { get; set; }
        /// <summary>
        /// 卖4价。
        /// </summary>
        public Int32 SellPrice4 { get; set; }
        /// <summary>
        /// 买4价。
        /// </summary>
        public Int32 BuyPrice4 { get; set; }
        /// <summary>
        /// 卖4量。
        /// </summary>
        public UInt32 SellVol4 { get; set; }
        /// <summary>
        /// 买4量。
        /// </summary>
        public UInt32 BuyVol4 { get; set; }
        /// <summary>
        /// 卖5价。
        /// </summary>
        public Int32 SellPrice5 { get; set; }
        /// <summary>
        /// 买5价。
        /// </summary>
        public Int32 BuyPrice5 { get; set; }
        /// <summary>
        /// 卖5量。
        /// </summary>
        public UInt32 SellVol5 { get; set; }
        /// <summary>
        /// 买5量。
        /// </summary>
        public UInt32 BuyVol5 { get; set; }
        /// <summary>
        /// 量比。
        /// </summary>
        public Int16 VolPercentage { get; set; }
        /// <summary>
        /// 涨速。
        /// </summary>
        public Int16 RaisingSpeed { get; set; }
        /// <summary>
        /// 换手率。
        /// </summary>
        public Int16 TurnoverRate { get; set; }
        /// <summary>
        /// 振幅。
        /// </summary>
        public Int32 Amplitude { get; set; }
        /// <summary>
        /// 今年度涨幅。
        /// </summary>
        public Int32 ThisYearRoseRate { get; set; }
        /// <summary>
        /// 30日涨幅。
        /// </summary>
        public Int32 Rose30Day { get; set; }
        /// <summary>
        /// 7日涨幅。
        /// </summary>
        public Int32 Rose7Day { get; set; }
        /// <summary>
        /// 融资融券信息。
        /// </summary>
        public byte FlagMarginTrading { get; set; }
        /// <summary>
        /// 最近信息地雷时间。
        /// </summary>
        public Int32 InformationLandminesTime { get; set; }
        /// <summary>
        /// 交易状态。
        /// </summary>
        public Int16 TradingStatus { get; set; }
    }
}
