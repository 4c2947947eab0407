using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 期权属性条目
    /// </summary>
    public class QueryOptionListItem
    {
        #region 基本信息类
        /// <summary>
        /// 获取或设置 - 证券代码
        /// </summary>
        public String StockLabel { get; set; }
        /// <summary>
        /// 获取或设置 - 证券名称
        /// </summary>
        public String StockName { get; set; }
        /// <summary>
        /// 获取或设置 - 价格小数位：缺省为3
        /// </summary>
        public Byte PriceDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 证券类型
        /// </summary>
        public Byte StockType { get; set; }
        /// <summary>
        /// 获取或设置 - 每手股数
        /// </summary>
        public Int16 TurnoverUnit { get; set; }
        /// <summary>
        /// 获取或设置 - 昨日收盘价
        /// </summary>
        public Int32 LastClosePrice { get; set; }
        #endregion

        #region 现量类
        /// <summary>
        /// 获取或设置 - 现价
        /// </summary>
        public Int32 NewPrice { get; set; }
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
        /// <summary>
        /// 获取或设置 - 成交额（单位：元）
        /// </summary>
        public Int32 Amount { get; set; }
        /// <summary>
        /// 获取或设置 - 总手（单位：手）
        /// </summary>
        public Int32 Volume { get; set; }
        #endregion

        #region 简写品种相关
        /// <summary>
        /// 获取或设置 - 相关个股价格
        /// </summary>
        public Int32 USAPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 个股价格显示精度
        /// </summary>
        public Byte USAPriceDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 合约价值波动率
        /// </summary>
        public Int32 Volatility { get; set; }
        /// <summary>
        /// 获取或设置 - 合约价值波动率显示精度
        /// </summary>
        public Byte VolatilityDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 相关合约的价值
        /// </summary>
        public Int32 SensibilityPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 相关合约的价值显示精度
        /// </summary>
        public Byte SensibilityDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 相关合约的价值2
        /// </summary>
        public Int32 TwiceSensibilityPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 相关合约的价值2显示精度
        /// </summary>
        public Byte TwiceSensibilityDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 时间灵敏度
        /// </summary>
        public Int32 TimeSensibility { get; set; }
        /// <summary>
        /// 获取或设置 - 时间灵敏度显示精度
        /// </summary>
        public Byte TimeSensibilityDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 相关品种波动率
        /// </summary>
        public Int32 VolatilitySensibility { get; set; }
        /// <summary>
        /// 获取或设置 - 相关品种波动率显示精度 
        /// </summary>
        public Byte VolatilitySensibilityDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 无风险利益灵敏度
        /// </summary>
        public Int32 FreeSensibilityPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 无风险利益灵敏度显示精度
        /// </summary>
        public Byte FreeSensibilityDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 杠杆比率
        /// </summary>
        public Int32 Lever { get; set; }
        /// <summary>
        /// 获取或设置 - 杠杆比率显示精度
        /// </summary>
        public Byte LeverDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 有效杠杆比率
        /// </summary>
        public Int32 ValidLever { get; set; }
        /// <summary>
        /// 获取或设置 - 有效杠杆比率显示精度
        /// </summary>
        public Byte ValidLeverDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 溢价率
        /// </summary>
        public Int32 PremiumRate { get; set; }
        /// <summary>
        /// 获取或设置 - 溢价率显示精度
        /// </summary>
        public Byte PremiumRateDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 时间价值
        /// </summary>
        public Int32 TimeValue { get; set; }
        /// <summary>
        /// 获取或设置 - 时间价值显示精度
        /// </summary>
        public Byte TimeValueDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 内在价值
        /// </summary>
        public Int32 IntrinsicValue { get; set; }
        /// <summary>
        /// 获取或设置 - 内在价值显示精度
        /// </summary>
        public Byte IntrinsicValueDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 时间损耗(0-认购；1-认沽)
        /// </summary>
        public Int32 TimeLoss { get; set; }
        /// <summary>
        /// 获取或设置 - 时间损耗显示精度
        /// </summary>
        public Byte TimeLossDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 价值状态
        /// </summary>
        public Byte ValueType { get; set; }
        #endregion

        #region 合约相关
        /// <summary>
        /// 获取或设置 - 理论价格
        /// </summary>
        public Int32 VirtualValue { get; set; }
        /// <summary>
        /// 获取或设置 - 理论价格显示精度
        /// </summary>
        public Byte VirtualValueDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 剩余年数
        /// </summary>
        public Int32 Maturity { get; set; }
        /// <summary>
        /// 获取或设置 - 剩余年数显示精度
        /// </summary>
        public Byte MaturityDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 行权价
        /// </summary>
        public Int32 ExercisePrice { get; set; }
        /// <summary>
        /// 获取或设置 - 行权价显示精度 
        /// </summary>
        public Byte ExerciseDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 无风险利率
        /// </summary>
        public Int32 FreeInterest { get; set; }
        /// <summary>
        /// 获取或设置 - 无风险利率显示精度
        /// </summary>
        public Byte FreeInterestDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 历史波动率
        /// </summary>
        public Int32 HistoricalVolatility { get; set; }
        /// <summary>
        /// 获取或设置 - 历史波动率显示精度
        /// </summary>
        public Byte HistoricalVolatilityDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 发行人风险率
        /// </summary>
        public Int32 RateRisked { get; set; }
        /// <summary>
        /// 获取或设置 - 发行人风险率显示精度:采用万分化表示，可用于估值系统直接运算
        /// </summary>
        public Byte RateRiskedDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 步长
        /// </summary>
        public Byte Step { get; set; }
        /// <summary>
        /// 获取或设置 - 权利类型
        /// 权利类型 0-认沽 1-认购 
        /// 合约类型 2-美式 3-欧式 4-大宗交易
        /// </summary>
        public Byte RightType { get; set; }
        #endregion

        #region 行权日相关
        /// <summary>
        /// 获取或设置 - 行权日
        /// </summary>
        public Int32 ExerciseDate { get; set; }
        /// <summary>
        /// 获取或设置 - 申买价
        /// </summary>
        public Int32 BugPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 申卖价
        /// </summary>
        public Int32 SellPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 申买量
        /// </summary>
        public Int32 BugVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 申卖量
        /// </summary>
        public Int32 SellVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 总持仓量
        /// </summary>
        public Int32 Inventory { get; set; }
        /// <summary>
        /// 获取或设置 - 结算价
        /// </summary>
        public Int32 SettlementPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 昨结算价
        /// </summary>
        public Int32 LastSettlementPrice { get; set; }
        #endregion
    }
}
