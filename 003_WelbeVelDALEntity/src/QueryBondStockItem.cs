using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 债券股票对象
    /// </summary>
    public class QueryBondStockItem
    {
        #region 基本信息
        /// <summary>
        /// 获取或设置 - 证券代码
        /// </summary>
        public String StockLabel { get; set; }
        /// <summary>
        /// 获取或设置 - 证券名称
        /// </summary>
        public String StockName { get; set; }
        /// <summary>
        /// 获取或设置 - 证券类型
        /// </summary>
        public Byte StockType { get; set; }
        /// <summary>
        /// 获取或设置 - 价格小数位：缺省为3
        /// </summary>
        public Byte PriceDigit { get; set; }
        #endregion

        #region OCHL
        /// <summary>
        /// 获取或设置 - 昨日收盘价
        /// </summary>
        public Int32 LastClosePrice { get; set; }
        /// <summary>
        /// 获取或设置 - 开盘价
        /// </summary>
        public Int32 OpenPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 最高价
        /// </summary>
        public Int32 HighPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 最低价
        /// </summary>
        public Int32 LowPrice { get; set; }
        #endregion 

        #region 现量
        /// <summary>
        /// 获取或设置 - 价格（最新）
        /// » 加入利息模式：新价格= 100+到上一个数据更新时刻止的利息 ;
        /// » 去除利息模式：新价格=100；
        /// » 实际价格模式：新价格= 实际价格;
        /// </summary>
        public Int32 NewPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 均价
        /// （备注：成交额/成交量，如果计算功能无法做除法，则该均价以0返回）
        /// </summary>
        public Int32 AveragePrice { get; set; }
        /// <summary>
        /// 获取或设置 - 涨停价
        /// </summary>
        public Int32 AdvStopPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 跌停价
        /// </summary>
        public Int32 DecStopPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 总手
        /// </summary>
        public Int32 Volume { get; set; }
        /// <summary>
        /// 获取或设置 - 总额（单位：元）
        /// </summary>
        public Int32 Amount { get; set; }
        /// <summary>
        /// 获取或设置 - 现价精度顶盘
        /// </summary>
        public Int32 MatchNewPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 成交额
        /// </summary>
        public Int32 MatchAmount { get; set; }
        /// <summary>
        /// 获取或设置 - 成交量
        /// </summary>
        public Int32 MatchVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 交易时间(带日期：日*1000000+小时*10000+分钟*100+秒)
        /// </summary>
        public Int32 DealDatetime { get; set; }
        /// <summary>
        /// 获取或设置 - 计价方式(0-加权平均；1-最后一笔)
        /// </summary>
        public Byte DealMode { get; set; }
        /// <summary>
        /// 获取或设置 - 价格类型(0成交价；1收益率)
        /// </summary>
        public Byte ValuationMode { get; set; }
        /// <summary>
        /// 获取或设置 - 最新收益率价格或最新成交净价
        /// </summary>
        public Int32 DealNewPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 成交笔数
        /// </summary>
        public Int32 DealLots { get; set; }
        /// <summary>
        /// 获取或设置 - 挂买档剩余申报量
        /// </summary>
        public Int32 BuyDeclareLots { get; set; }
        /// <summary>
        /// 获取或设置 - 挂卖档剩余申报量
        /// </summary>
        public Int32 SellDeclareLots { get; set; }
        /// <summary>
        /// 获取或设置 - 状态（最新状态）
        /// </summary>
        public Byte TradingStatus { get; set; }
        /// <summary>
        /// 获取或设置 - 点击状态（最新状态）
        /// </summary>
        public Byte ClickStatus { get; set; }
        /// <summary>
        /// 获取或设置 - 询价状态（最新状态）
        /// </summary>
        public Byte ConsultStatus { get; set; }
        /// <summary>
        /// 获取或设置 - 报价状态（最新状态）
        /// </summary>
        public Byte EnquiryStatus { get; set; }
        /// <summary>
        /// 获取或设置 - 意向状态（最新状态）
        /// </summary>
        public Byte BidStatus { get; set; }
        /// <summary>
        /// 获取或设置 - 点击-匹配状态（最新状态）
        /// </summary>
        public Byte MatchStatus { get; set; }
        /// <summary>
        /// 获取或设置 - 询价-报价-点击-匹配-意向通用状态（最新状态）
        /// </summary>
        public Byte IntentionStatus { get; set; }
        /// <summary>
        /// 获取或设置 - 属性 BIT0:0不加权，1加权
        ///           BIT1:0计算为价格，1计算为收益
        ///           BIT2:0不含息，1含息
        ///           BIT3:0全价，1净价
        ///           BIT4 0:价格 1：收益
        /// </summary>
        public Byte PropertyMark { get; set; }
        /// <summary>
        /// 获取或设置 - 到期收益率
        /// </summary>
        public Int32 Yield { get; set; }
        /// <summary>
        /// 获取或设置 - 百元利息额
        /// </summary>
        public Int32 HundredInterest { get; set; }
        /// <summary>
        /// 获取或设置 - 剩余年限
        /// </summary>
        public Int32 RemainMaturity { get; set; }
        /// <summary>
        /// 获取或设置 - 票面利率
        /// </summary>
        public Int32 CouponRate { get; set; }
        /// <summary>
        /// 获取或设置 - 发行余额
        /// </summary>
        public Int32 BondRemainSum { get; set; }
        /// <summary>
        /// 获取或设置 - 主体评级
        /// </summary>
        public String MainGrade { get; set; }
        /// <summary>
        /// 获取或设置 - 债项评级（带回购）
        /// </summary>
        public String DebtGrade { get; set; }
        /// <summary>
        /// 获取或设置 - 交易品种（带回购）
        /// </summary>
        public String TradeName { get; set; }
        /// <summary>
        /// 获取或设置 - 地区代码（带回购）
        /// </summary>
        public String AreaName { get; set; }
        /// <summary>
        /// 获取或设置 - 企业性质（带回购）
        /// </summary>
        public String EnterpriseNatureName { get; set; }
        /// <summary>
        /// 获取或设置 - 债券种类（二级分类）
        /// </summary>
        public String BondTypeName { get; set; }
        /// <summary>
        /// 获取或设置 - 是否城投债
        /// </summary>
        public Byte IsUDIC { get; set; }
        /// <summary>
        /// 获取或设置 - 发行人代码
        /// </summary>
        public Int32 IssuerCode { get; set; }
        /// <summary>
        /// 获取或设置 - 发行人名称
        /// </summary>
        public String IssuerName { get; set; }
        /// <summary>
        /// 获取或设置 - (BIT15会员标志,0为成交行情，1为会员行情)交易状态
        /// </summary>
        public Byte TradeMode { get; set; }     
        #endregion

        #region 其他行情域

        /// <summary>
        /// 获取或设置 - 交易时间(带日期：日*1000000+小时*10000+分钟*100+秒)
        /// </summary>
        public Int32 RecordDateTime { get; set; }
        /// <summary>
        /// 获取或设置 - 成交价格
        /// </summary>
        public Int32 DealPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 成交价格收益率
        /// </summary>
        public Int32 DealPriceYield { get; set; }
        /// <summary>
        /// 获取或设置 - 成交面额
        /// </summary>
        public Int32 DealVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 结算周期（天）
        /// </summary>
        public Int32 SettlementCycle { get; set; }
        /// <summary>
        /// 获取或设置 - 结算方式
        /// </summary>
        public Int32 SettlementMode { get; set; }
        /// <summary>
        /// 获取或设置 - 买方委托价格
        /// </summary>
        public Int32 BuyEntrustPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 买方委托价格收益率
        /// </summary>
        public Int32 BuyEntrustPriceYield { get; set; }
        /// <summary>
        /// 获取或设置 - 买方结算周期（天）
        /// </summary>
        public Int32 BuySettlementCycle { get; set; }
        /// <summary>
        /// 获取或设置 - 买方结算方式
        /// </summary>
        public Int32 BuySettlementMode { get; set; }
        /// <summary>
        /// 获取或设置 - 买方成交面额
        /// </summary>
        public Int32 BuyDealVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 买方成员主类型
        /// </summary>
        public Int16 BuyDealerMainType { get; set; }
        /// <summary>
        /// 获取或设置 - 买方成员代码
        /// </summary>
        public String BuyDealerCode { get; set; }
        /// <summary>
        /// 获取或设置 - 买方交易员代码
        /// </summary>
        public String BuyTraderCode { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方委托价格
        /// </summary>
        public Int32 SellEntrustPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方委托价格收益率
        /// </summary>
        public Int32 SellEntrustPriceYield { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方结算周期（天）
        /// </summary>
        public Int32 SellSettlementCycle { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方结算方式
        /// </summary>
        public Int32 SellSettlementMode { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方成交面额
        /// </summary>
        public Int32 SellDealVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方成员主类型
        /// </summary>
        public Int16 SellDealerMainType { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方成员代码
        /// </summary>
        public String SellDealerCode { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方交易员代码
        /// </summary>
        public String SellTraderCode { get; set; }
        /// <summary>
        /// 获取或设置 - 发行日（起息日）
        /// </summary>
        public Int32 ValueDate { get; set; }
        /// <summary>
        /// 获取或设置 - 到期日
        /// </summary>
        public Int32 ExpiryDate { get; set; }
        /// <summary>
        /// 获取或设置 - 最近一次起息日
        /// </summary>
        public Int32 InterestValueDate { get; set; }
        /// <summary>
        /// 获取或设置 - 期限或昨日到期收益率
        /// </summary>
        public Int32 BondMaturity { get; set; }
        /// <summary>
        /// 获取或设置 - 新收益率价格
        /// </summary>
        public Int32 NewYieldPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 新收益率（实际价格）
        /// </summary>
        public Int32 NewYield { get; set; }
        /// <summary>
        /// 获取或设置 - 新计息天数（天）
        /// </summary>
        public Int32 NewSettlementCycle { get; set; }
        /// <summary>
        /// 获取或设置 - 可动用天数
        /// </summary>
        public Int32 CanUseDays { get; set; }
        /// <summary>
        /// 获取或设置 - 可返还天数
        /// </summary>
        public Int32 CanGoBackDays { get; set; }
        /// <summary>
        /// 获取或设置 - 计息总天数
        /// </summary>
        public Int16 TotalDays { get; set; }
        /// <summary>
        /// 获取或设置 - 国债行情日期
        /// </summary>  
        public Int32 QuotationDate { get; set; }
        /// <summary>
        /// 获取或设置 - 买入回购平均收盘价/(三品种值班表)当天收盘价格
        /// </summary>  
        public Int32 BuyBackAveragePrice { get; set; }
        /// <summary>
        /// 获取或设置 - 买入回购昨日收盘价/(三品种值班表)昨日收盘价格
        /// </summary>  
        public Int32 BuyBackLastClosePrice { get; set; }
        /// <summary>
        /// 获取或设置 - 买入回购基点价值/国债行情BP
        /// </summary>  
        public Int32 BuyBackBP { get; set; }

        #endregion


    }
}
