using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 可转债股票项
    /// </summary>
    public class QueryConvBondStockItem
    {
        /// <summary>
        /// 获取或设置 - 正股代码
        /// </summary>
        public String ZGStockLabel { get; set; }
        /// <summary>
        /// 获取或设置 - 正股名称
        /// </summary>
        public String ZGStockName { get; set; }
        /// <summary>
        /// 获取或设置 - 正股现价
        /// </summary>
        public Int32 ZGNewPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 正股昨收价
        /// </summary>
        public Int32 ZGLastClosePrice { get; set; }
        /// <summary>
        /// 获取或设置 - 转债代码
        /// </summary>
        public String StockLabel { get; set; }
        /// <summary>
        /// 获取或设置 - 转债名称
        /// </summary>
        public String StockName { get; set; }
        /// <summary>
        /// 获取或设置 - 转债现价
        /// </summary>
        public Int32 NewPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 转债昨收价
        /// </summary>
        public Int32 LastClosePrice { get; set; }
        /// <summary>
        /// 获取或设置 - 转债转股价
        /// </summary>
        public Int32 ConvBondNewPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 转股价值
        /// </summary>
        public Int32 Worth { get; set; }
        /// <summary>
        /// 获取或设置 - 转股溢价率
        /// </summary>
        public Int32 PremiumRate { get; set; }
        /// <summary>
        /// 获取或设置 - 纯债价值
        /// </summary>
        public Int32 BondPremium { get; set; }
        /// <summary>
        /// 获取或设置 - 套利利率
        /// </summary>
        public Int32 ArbitrageInterestRate { get; set; }
        /// <summary>
        /// 获取或设置 - 到期日期
        /// </summary>
        public Int32 ExpiryDate { get; set; }
        /// <summary>
        /// 获取或设置 - 到期收益率
        /// </summary>
        public Int32 ExpiryYield { get; set; }
        /// <summary>
        /// 获取或设置 - 债项评级
        /// </summary>
        public String DebtGrade { get; set; }
        /// <summary>
        /// 获取或设置 - 主体评级
        /// </summary>
        public String MainGrade { get; set; }
        /// <summary>
        /// 获取或设置 - 到期赎回价格是否含息
        /// </summary>        
        public Byte IsIncludeInterest { get; set; }
        /// <summary>
        /// 获取或设置 - 到期赎回价格
        /// </summary>
        public Int32 ExpiryRedeemPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 流通余额
        /// </summary>
        public Int32 CirculateBalance { get; set; }
        /// <summary>
        /// 获取或设置 - 下一次付息日期:YYYYMMDD
        /// </summary>
        public Int32 NextInterestPaymentDate { get; set; }
        /// <summary>
        /// 获取或设置 - 下一次赎回截止日期:YYYYMMDD
        /// </summary>
        public Int32 NextRedeemDate { get; set; }
        /// <summary>
        /// 获取或设置 - 下一次回售截止日期:YYYYMMDD
        /// </summary>
        public Int32 NextResaleDate { get; set; }
        /// <summary>
        /// 获取或设置 - 转股起始日期:YYYYMMDD
        /// </summary>
        public Int32 StartDate { get; set; }
        /// <summary>
        /// 获取或设置 - 回售起始日期
        /// </summary>
        public Int32 ResaleStartDate { get; set; }
        /// <summary>
        /// 获取或设置 - 赎回起始日期
        /// </summary>
        public Int32 RedeemStartDate { get; set; }
        /// <summary>
        /// 获取或设置 - 连续满足天数
        /// </summary>
        public Int16 SatisfyDays { get; set; }
        /// <summary>
        /// 获取或设置 - 回售连续满足天数
        /// </summary>
        public Int16 ResaleSatisfyDays { get; set; }
        /// <summary>
        /// 获取或设置 - 赎回连续满足天数
        /// </summary>
        public Int16 RedeemSatisfyDays { get; set; }
        /// <summary>
        /// 获取或设置 - 计算天数
        /// </summary>
        public Int16 CalDays { get; set; }
        /// <summary>
        /// 获取或设置 - 回售计算天数
        /// </summary>
        public Int16 ResaleCalDays { get; set; }
        /// <summary>
        /// 获取或设置 - 赎回计算天数
        /// </summary>
        public Int16 RedeemCalDays { get; set; }
        /// <summary>
        /// 获取或设置 - 触发进度（占比）
        /// </summary>
        public Int32 TriggerProgress { get; set; }
        /// <summary>
        /// 获取或设置 - 回售触发进度
        /// </summary>
        public Int32 ResaleTriggerProgress { get; set; }
        /// <summary>
        /// 获取或设置 - 赎回触发进度
        /// </summary>
        public Int32 RedeemTriggerProgress { get; set; }
        /// <summary>
        /// 获取或设置 - 触发价格
        /// </summary>
        public Int32 TriggerPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 回售触发价格
        /// </summary>        
        public Int32 ResaleTriggerPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 赎回触发价格
        /// </summary>       
        public Int32 RedeemTriggerPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 正股涨跌幅
        /// </summary>
        public Int32 ZGIncrease { get; set; }
        /// <summary>
        /// 获取或设置 - 正股当日涨跌幅
        /// </summary>
        public Int32 RoseRateToday { get; set; }
        /// <summary>
        /// 获取或设置 - 触发标准天数
        /// </summary>
        public Int16 UpStandardDays { get; set; }
        /// <summary>
        /// 获取或设置 - 回售触发标准天数
        /// </summary>
        public Int16 ResaleUpStandardDays { get; set; }
        /// <summary>
        /// 获取或设置 - 赎回触发标准天数
        /// </summary>
        public Int16 RedeemUpStandardDays { get; set; }
        /// <summary>
        /// 获取或设置 - 触发标准比
        /// </summary>        
        public Int32 TriggerRate { get; set; }
        /// <summary>
        /// 获取或设置 - 回售触发标准比
        /// </summary>      
        public Int32 ResaleTriggerRate { get; set; }
        /// <summary>
        /// 获取或设置 - 赎回触发标准比
        /// </summary>      
        public Int32 RedeemTriggerRate { get; set; }
        /// <summary>
        /// 获取或设置 - 规模占正股比例
        /// </summary>
        public Int16 VolPercentage { get; set; }
        /// <summary>
        /// 获取或设置 - 发行总额
        /// </summary>
        public Int32 Amount { get; set; }
        /// <summary>
        /// 获取或设置 - 发行完成率(认购倍数)自己算：实际发行金额/发行总额
        /// </summary>
        public Int32 SuccessRate { get; set; }
        /// <summary>
        ///获取或设置 - 发行价格
        /// </summary>
        public Int32 IssuePrice { get; set; }
        /// <summary>
        /// 获取或设置 - 上市日期
        /// </summary>
        public Int32 ListingDate { get; set; }
        /// <summary>
        /// 获取或设置 - 上市首日开盘价
        /// </summary>
        public Int32 FirstDayOpenPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 实际发行总额
        /// </summary>
        public Int32 PlacementAmount { get; set; }
        /// <summary>
        /// 获取或设置 - 停复牌后股权登记日期(备用)
        /// </summary>
        public Int32 StkRightRegisDate { get; set; }
        /// <summary>
        /// 获取或设置 - 停复牌前一日收盘价(备用)
        /// </summary>
        public Int32 StkRightRegisDateClosePrice { get; set; }
        /// <summary>
        /// 获取或设置 - 停复牌前均价(备用)
        /// </summary>
        public Int32 StkRightRegisDateAvgPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 停复牌后均价(备用)
        /// </summary>
        public Int32 StkRightRegisNextDateAvgPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 当年最低价(备用)
        /// </summary>
        public Int32 LowPriceThisYear { get; set; }        
    }
}
