/*
 * Groups per-strike OptionInfoItem rows under one underlying with its name, close, latest price
 * and PriceDigit; OptionInfoItems has no initializer, so it is null until assigned.
 */
using System.Collections.Generic;

namespace WelbeVel.Model
{
    /// <summary>
    /// 标的在某到期日下各行权价的持仓、成交信息。
    /// </summary>
    public class OptionInformation
    {
        public string StockLabel { get; set; }
        public string StockName { get; set; }
        public short StructureSize { get; set; }
        public byte PriceDigit { get; set; }
        public decimal LastClosePrice { get; set; }
        public decimal NewPrice { get; set; }
        public List<OptionInfoItem> OptionInfoItems { get; set; }
    }
}
