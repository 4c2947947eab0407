namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 期权合并列表
    /// </summary>
    public class OptionMergeListItem
    {
        /// <summary>
        /// 看涨合约代码
        /// </summary>
        public string BuyStockLabel { get; set; }
        /// <summary>
        /// 看涨合约名称
        /// </summary>
        public string BuyStockName { get; set; }
        /// <summary>
        /// 看跌合约代码
        /// </summary>
        public string SellStockLabel { get; set; }
        /// <summary>
        /// 看跌合约名称
        /// </summary>
        public string SellStockName { get; set; }
        /// <summary>
        /// 产品品种， Csharp.StockType_....
        /// </summary>
        public byte StockType { get; set; }
        /// <summary>
        /// 交易价格(BuyNewPrice, SellNewPrice)的价格精度。
        /// </summary>
        public byte BuyPriceDigit { get; set; }
        /// <summary>
        ///最小成交量，BuyVolume, BuyListVolume, SellVolume, SellListVolume, BuyAmout, SellAmount的单位为手.
        /// </summary>
        public short BuyTurnoverUnit { get; set; }

        /// <summary>
        /// 看涨合约的前收盘价格，价格精度是 BuyPriceDigit
        /// </summary>
        public int BuyLastClosePrice { get; set; }
        /// <summary>
        /// 交易价格(BuyNewPrice, SellNewPrice)的价格精度。
        /// </summary>
        public byte SellPriceDigit { get; set; }
        /// <summary>
        ///最小成交量，BuyVolume, BuyListVolume, SellVolume, SellListVolume, BuyAmout, SellAmount的单位为手.
        /// </summary>
        public short SellTurnoverUnit { get; set; }

        /// <summary>
        /// 看跌合约的前收盘价格，价格精度是 SellPriceDigit
        /// </summary>
        public int SellLastClosePrice { get; set; }

        /// <summary>
        /// 看涨合约的最新价格，价格精度是 BuyPriceDigit
        /// </summary>
        public int BuyNewPrice { get; set; }
        /// <summary>
        /// 看跌合约的最新价格，价格精度是 SellPriceDigit
        /// </summary>
        public int SellNewPrice { get; set; }

        /// <summary>
        /// 看涨合约的开盘价格，价格精度是 BuyPriceDigit
        /// </summary>
        public int BuyOpenPrice { get; set; }
        /// <summary>
        /// 看涨合约的最高价格，价格精度是 BuyPriceDigit
        /// </summary>
        public int BuyHighPrice { get; set; }
        /// <summary>
        /// 看涨合约的最低价格，价格精度是 BuyPriceDigit
        /// </summary>
        public int BuyLowPrice { get; set; }
        /// <summary>
        /// 看跌合约的开盘价格，价格精度是 SellPriceDigit
        /// </summary>
        public int SellOpenPrice { get; set; }
        /// <summary>
        /// 看跌合约的最高价格，价格精度是 SellPriceDigit
        /// </summary>
        public int SellHighPrice { get; set; }
        /// <summary>
        /// 看跌合约的最低价格，价格精度是 SellPriceDigit
        /// </summary>
        public int SellLowPrice { get; set; }
        /// <summary>
        /// 看涨合约的成交金额，单位为元，真实值，未做价格精度处理
        /// </summary>
        public int BuyAmount { get; set; }
        /// <summary>
        /// 看跌合约的成交金额，单位为元，真实值，未做价格精度处理
        /// </summary>
        public int SellAmount { get; set; }

        /// <summary>
        /// 看涨合约的总成交量，单位是手，真实值，未做量纲处理
        /// </summary>
        public int BuyVolume { get; set; }
        /// <summary>
        /// 看涨合约的优先成交量，单位是手，真实值，未做量纲处理
        /// </summary>
        public int BuyListVolume { get; set; }
        /// <summary>
        /// 看跌合约的总成交量，单位是手，真实值，未做量纲处理
        /// </summary>
        public int SellVolume { get; set; }
        /// <summary>
        /// 看跌合约的优先成交量，单位是手，真实值，未做量纲处理
        /// </summary>
        public int SellListVolume { get; set; }

        /// <summary>
        /// 看涨合约的美式价格，价格精度是 BuyUSAPriceDigit
        /// </summary>
        public int BuyUSAPrice { get; set; }
        /// <summary>
        /// 看涨合约的美式价格的价格精度。
        /// </summary>
        public byte BuyUSAPriceDigit { get; set; }
        /// <summary>
        /// 看跌合约的美式价格，价格精度是 SellUSAPriceDigit
        /// </summary>
        public int SellUSAPrice { get; set; }
        /// <summary>
        /// 看跌合约的美式价格的价格精度。
        /// </summary>
        public byte SellUSAPriceDigit { get; set; }

        /// <summary>
        /// 看涨合约的波动率，价格精度是 BuyVolatilityDigit
        /// </summary>
        public int BuyVolatility { get; set; }
        /// <summary>
        /// 看涨合约的波动率的价格精度。
        /// </summary>
        public byte BuyVolatilityDigit { get; set; }
        /// <summary>
        /// 看跌合约的波动率，价格精度是 SellVolatilityDigit
        /// </summary>
        public int SellVolatility { get; set; }
        /// <summary>
        /// 看跌合约的波动率的价格精度。
        /// </summary>
        public byte SellVolatilityDigit { get; set; }

        /// <summary>
        /// 看涨合约的敏感度，价格精度是 BuySensibilityDigit
        /// </summary>
        public int BuySensibilityPrice { get; set; }
        /// <summary>
        /// 看涨合约的敏感度的价格精度。
        /// </summary>
        public byte BuySensibilityDigit { get; set; }
        /// <summary>
        /// 看跌合约的敏感度，价格精度是 SellSensibilityDigit
        /// </summary>
        public int SellSensibilityPrice { get; set; }
        /// <summary>
        /// 看跌合约的敏感度的价格精度。
        /// </summary>
        public byte SellSensibilityDigit { get; set; }

        /// <summary>
        /// 看涨合约的二阶敏感度，价格精度是 BuyTwiceSensibilityDigit
        /// </summary>
        public int BuyTwiceSensibilityPrice { get; set; }
        /// <summary>
        /// 看涨合约的二阶敏感度的价格精度。
        /// </summary>
        public byte BuyTwiceSensibilityDigit { get; set; }
        /// <summary>
        /// 看跌合约的二阶敏感度，价格精度是 SellTwiceSensibilityDigit
        /// </summary>
        public int SellTwiceSensibilityPrice { get; set; }
        /// <summary>
        /// 看跌合约的二阶敏感度的价格精度。
        /// </summary>
        public byte SellTwiceSensibilityDigit { get; set; }

        /// <summary>
        /// 看涨合约的时间敏感度，价格精度是 BuyTimeSensibilityDigit
        /// </summary>
        public int BuyTimeSensibility { get; set; }
        /// <summary>
        /// 看涨合约的时间敏感度的价格精度。
        /// </summary>
        public byte BuyTimeSensibilityDigit { get; set; }
        /// <summary>
        /// 看跌合约的时间敏感度，价格精度是 SellTimeSensibilityDigit
        /// </summary>
        public int SellTimeSensibility { get; set; }
        /// <summary>
        /// 看跌合约的时间敏感度的价格精度。
        /// </summary>
        public byte SellTimeSensibilityDigit { get; set; }

        /// <summary>
        /// 看涨合约的波动率敏感度，价格精度是 BuyVolatilitySensibilityDigit
        /// </summary>
        public int BuyVolatilitySensibility { get; set; }
        /// <summary>
        /// 看涨合约的波动率敏感度的价格精度。
        /// </summary>
        public byte BuyVolatilitySensibilityDigit { get; set; }
        /// <summary>
        /// 看跌合约的波动率敏感度，价格精度是 SellVolatilitySensibilityDigit
        /// </summary>
        public int SellVolatilitySensibility { get; set; }
        /// <summary>
        /// 看跌合约的波动率敏感度的价格精度。
        /// </summary>
        public byte SellVolatilitySensibilityDigit { get; set; }

        /// <summary>
        /// 看涨合约的美式敏感度，价格精度是 BuyFreeSensibilityDigit
        /// </summary>
        public int BuyFreeSensibilityPrice { get; set; }
        /// <summary>
        /// 看涨合约的美式敏感度的价格精度。
        /// </summary>
        public byte BuyFreeSensibilityDigit { get; set; }
        /// <summary>
        /// 看跌合约的美式敏感度，价格精度是 SellFreeSensibilityDigit
        /// </summary>
        public int SellFreeSensibilityPrice { get; set; }
        /// <summary>
        /// 看跌合约的美式敏感度的价格精度。
        /// </summary>
        public byte SellFreeSensibilityDigit { get; set; }

        /// <summary>
        /// 看涨合约的杠杆比率，价格精度是 BuyLeverDigit
        /// </summary>
        public int BuyLever { get; set; }
        /// <summary>
        /// 看涨合约的杠杆比率的价格精度。
        /// </summary>
        public byte BuyLeverDigit { get; set; }
        /// <summary>
        /// 看跌合约的杠杆比率，价格精度是 SellLeverDigit
        /// </summary>
        public int SellLever { get; set; }
        /// <summary>
        /// 看跌合约的杠杆比率的价格精度。
        /// </summary>
        public byte SellLeverDigit { get; set; }

        /// <summary>
        /// 看涨合约的有效杠杆，价格精度是 BuyValidLeverDigit
        /// </summary>
        public int BuyValidLever { get; set; }
        /// <summary>
        /// 看涨合约的有效杠杆的价格精度。
        /// </summary>
        public byte BuyValidLeverDigit { get; set; }
        /// <summary>
        /// 看跌合约的有效杠杆，价格精度是 SellValidLeverDigit
        /// </summary>
        public int SellValidLever { get; set; }
        /// <summary>
        /// 看跌合约的有效杠杆的价格精度。
        /// </summary>
        public byte SellValidLeverDigit { get; set; }

        /// <summary>
        /// 看涨合约的溢价比率，价格精度是 BuyPremiumRateDigit
        /// </summary>
        public int BuyPremiumRate { get; set; }
        /// <summary>
        /// 看涨合约的溢价比率的价格精度。
        /// </summary>
        public byte BuyPremiumRateDigit { get; set; }
        /// <summary>
        /// 看跌合约的溢价比率，价格精度是 SellPremiumRateDigit
        /// </summary>
        public int SellPremiumRate { get; set; }
        /// <summary>
        /// 看跌合约的溢价比率的价格精度。
        /// </summary>
        public byte SellPremiumRateDigit { get; set; }

        /// <summary>
        /// 看涨合约的时间价值，价格精度是 BuyTimeValueDigit
        /// </summary>
        public int BuyTimeValue { get; set; }
        /// <summary>
        /// 看涨合约的时间价值的价格精度。
        /// </summary>
        public byte BuyTimeValueDigit { get; set; }
        /// <summary>
        /// 看跌合约的时间价值，价格精度是 SellTimeValueDigit
        /// </summary>
        public int SellTimeValue { get; set; }
        /// <summary>
        /// 看跌合约的时间价值的价格精度。
        /// </summary>
        public byte SellTimeValueDigit { get; set; }

        /// <summary>
        /// 看涨合约的内在价值，价格精度是 BuyIntrinsicValueDigit
        /// </summary>
        public int BuyIntrinsicValue { get; set; }
        /// <summary>
        /// 看涨合约的内在价值的价格精度。
        /// </summary>
        public byte BuyIntrinsicValueDigit { get; set; }
        /// <summary>
        /// 看跌合约的内在价值，价格精度是 SellIntrinsicValueDigit
        /// </summary>
        public int SellIntrinsicValue { get; set; }
        /// <summary>
        /// 看跌合约的内在价值的价格精度。
        /// </summary>
        public byte SellIntrinsicValueDigit { get; set; }

        /// <summary>
        /// 看涨合约的时间损耗率，价格精度是 BuyTimeLossDigit
        /// </summary>
        public int BuyTimeLoss { get; set; }
        /// <summary>
        /// 看涨合约的时间损耗率的价格精度。
        /// </summary>
        public byte BuyTimeLossDigit { get; set; }
        /// <summary>
        /// 看跌合约的时间损耗率，价格精度是 SellTimeLossDigit
        /// </summary>
        public int SellTimeLoss { get; set; }
        /// <summary>
        /// 看跌合约的时间损耗率的价格精度。
        /// </summary>
        public byte SellTimeLossDigit { get; set; }

        /// <summary>
        /// 看涨合约的虚实值状态 0 ： 虚值 1 ： 实值 2 ： 平值
        /// </summary>
        public byte BuyValueType { get; set; }

        /// <summary>
        /// 看涨合约的虚实值，价格精度是 BuyVirtualValueDigit
        /// </summary>
        public int BuyVirtualValue { get; set; }
        /// <summary>
        /// 看涨合约的虚实值的价格精度。
        /// </summary>
        public byte BuyVirtualValueDigit { get; set; }

        /// <summary>
        /// 看跌合约的虚实值状态 0 ： 虚值 1 ： 实值 2 ： 平值
        /// </summary>
        public byte SellValueType { get; set; }

        /// <summary>
        /// 看跌合约的虚实值，价格精度是 SellVirtualValueDigit
        /// </summary>
        public int SellVirtualValue { get; set; }
        /// <summary>
        /// 看跌合约的虚实值的价格精度。
        /// </summary>
        public byte SellVirtualValueDigit { get; set; }

        /// <summary>
        /// 看涨合约的剩余时间（以天表示），价格精度是 BuyMaturityDigit
        /// </summary>
        public int BuyMaturity { get; set; }
        /// <summary>
        /// 看涨合约的剩余时间（以天表示）的价格精度。
        /// </summary>
        public byte BuyMaturityDigit { get; set; }
        /// <summary>
        /// 看跌合约的剩余时间（以天表示），价格精度是 SellMaturityDigit
        /// </summary>
        public int SellMaturity { get; set; }
        /// <summary>
        /// 看跌合约的剩余时间（以天表示）的价格精度。
        /// </summary>
        public byte SellMaturityDigit { get; set; }

        /// <summary>
        /// 看涨合约的行权价格，价格精度是 ExerciseDigit
        /// </summary>
        public int ExercisePrice { get; set; }
        /// <summary>
        /// 看涨和看跌合约的行权价格的价格精度。
        /// </summary>
        public byte ExerciseDigit { get; set; }

        /// <summary>
        /// 看涨合约的无风险利率，价格精度是 BuyFreeInterestDigit
        /// </summary>
        public int BuyFreeInterest { get; set; }
        /// <summary>
        /// 看涨合约的无风险利率的价格精度。
        /// </summary>
        public byte BuyFreeInterestDigit { get; set; }
        /// <summary>
        /// 看跌合约的无风险利率，价格精度是 SellFreeInterestDigit
        /// </summary>
        public int SellFreeInterest { get; set; }
        /// <summary>
        /// 看跌合约的无风险利率的价格精度。
        /// </summary>
        public byte SellFreeInterestDigit { get; set; }

        /// <summary>
        /// 看涨合约的历史波动率，价格精度是 BuyHistoricalVolatilityDigit
        /// </summary>
        public int BuyHistoricalVolatility { get; set; }
        /// <summary>
        /// 看涨合约的历史波动率的价格精度。
        /// </summary>
        public byte BuyHistoricalVolatilityDigit { get; set; }
        /// <summary>
        /// 看跌合约的历史波动率，价格精度是 SellHistoricalVolatilityDigit
        /// </summary>
        public int SellHistoricalVolatility { get; set; }
        /// <summary>
        /// 看跌合约的历史波动率的价格精度。
        /// </summary>
        public byte SellHistoricalVolatilityDigit { get; set; }

        /// <summary>
        /// 看涨合约的行权价承受利率，价格精度是 BuyRateRiskedDigit
        /// </summary>
        public int BuyRateRisked { get; set; }
        /// <summary>
        /// 看涨合约的行权价承受利率的价格精度。
        /// </summary>
        public byte BuyRateRiskedDigit { get; set; }
        /// <summary>
        /// 看跌合约的行权价承受利率，价格精度是 SellRateRiskedDigit
        /// </summary>
        public int SellRateRisked { get; set; }
        /// <summary>
        /// 看跌合约的行权价承受利率的价格精度。
        /// </summary>
        public byte SellRateRiskedDigit { get; set; }

        /// <summary>
        /// 看涨合约的执行步长
        /// </summary>
        public byte BuyStep { get; set; }
        /// <summary>
        /// 看跌合约的执行步长
        /// </summary>
        public byte SellStep { get; set; }

        /// <summary>
        /// 看涨合约的价格档位，价格精度为 BuyPriceDigit。
        /// </summary>
        public int BuyOptionBuyPrice1 { get; set; }
        /// <summary>
        /// 看涨合约的价格档位，价格精度为 BuyPriceDigit。
        /// </summary>
        public int BuyOptionSellPrice1 { get; set; }
        /// <summary>
        /// 看跌合约的价格档位，价格精度为 SellPriceDigit。
        /// </summary>
        public int SellOptionBuyPrice1 { get; set; }
        /// <summary>
        /// 看跌合约的价格档位，价格精度为 SellPriceDigit。
        /// </summary>
        public int SellOptionSellPrice1 { get; set; }

        /// <summary>
        /// 看涨合约的委托量档位
        /// </summary>
        public int BuyOptionBuyVolume { get; set; }
        /// <summary>
        /// 看涨合约的委托量档位
        /// </summary>
        public int BuyOptionSellVolume { get; set; }
        /// <summary>
        /// 看跌合约的委托量档位
        /// </summary>
        public int SellOptionBuyVolume { get; set; }
        /// <summary>
        /// 看跌合约的委托量档位
        /// </summary>
        public int SellOptionSellVolume { get; set; }

        /// <summary>
        /// 看涨合约的持仓量, 单位为手。
        /// </summary>
        public int BuyInventory { get; set; }
        /// <summary>
        /// 看涨合约的优先持仓量,单位是手。
        /// </summary>
        public int BuyListInventory { get; set; }
        /// <summary>
        /// 看跌合约的持仓量, 单位为手。
        /// </summary>
        public int SellInventory { get; set; }
        /// <summary>
        /// 看跌合约的优先持仓量,单位是手。
        /// </summary>
        public int SellListInventory { get; set; }

        /// <summary>
        /// 看涨合约的今日结算价格，价格的精度为 BuyPriceDigit。
        /// </summary>
        public int BuySettlementPrice { get; set; }
        /// <summary>
        /// 看跌合约的今日结算价格，价格的精度为 SellPriceDigit。
        /// </summary>
        public int SellSettlementPrice { get; set; }
        /// <summary>
        /// 看涨合约的上一日结算价格，价格的精度为 BuyPriceDigit。
        /// </summary>
        public int BuyLastSettlementPrice { get; set; }
        /// <summary>
        /// 看跌合约的上一日结算价格，价格的精度为 SellPriceDigit。
        /// </summary>
        public int SellLastSettlementPrice { get; set; }
    }
}
