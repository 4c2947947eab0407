/*
 * Builds a T-type quote from three parallel lists where index i in each describes one strike, so
 * all three must keep equal length and order.
 */
using System.Collections.Generic;

namespace WelbeVel.Model
{
    /// <summary>
    /// T型报价：认购、认沽与行权价三列按下标对齐。
    /// </summary>
    public class TTypeOptionStockPrices
    {
        public string StockLabel { get; set; }
        public int Date { get; set; }
        public List<OptionStockPrice> BuyOptionStockPrices { get; set; }
        public List<OptionStockPrice> SellOptionStockPrices { get; set; }
        public List<OptionExercise> OptionExercises { get; set; }
    }
}
