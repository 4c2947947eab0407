/*
 * Extends StockPrice with option contract fields, the first level of bids and asks, settlement
 * prices, position, and a run of measures that each come as a byte digit count followed by its
 * decimal value. Since the value is stored already scaled, the digit byte only records its
 * precision, so whoever writes one member of a pair must also write the other or the two will
 * disagree.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 期权行情：各希腊值与其小数位数成对给出（值已按位数换算）。
    /// </summary>
    public class OptionStockPrice : StockPrice
    {
        public short VolUnit { get; set; }
        public byte ValueType { get; set; }
        public byte Step { get; set; }
        public byte RightType { get; set; }
        public int ExerciseDate { get; set; }
        public byte USAPriceDigit { get; set; }
        public decimal USAPrice { get; set; }
        public byte VolatilityDigit { get; set; }
        public decimal Volatility { get; set; }
        public byte SensibilityDigit { get; set; }
        public decimal SensibilityPrice { get; set; }
        public byte TwiceSensibilityDigit { get; set; }
        public decimal TwiceSensibilityPrice { get; set; }
        public byte TimeSensibilityDigit { get; set; }
        public decimal TimeSensibility { get; set; }
        public byte VolatilitySensibilityDigit { get; set; }
        public decimal VolatilitySensibility { get; set; }
        public byte FreeSensibilityDigit { get; set; }
        public decimal FreeSensibilityPrice { get; set; }
        public byte LeverDigit { get; set; }
        public decimal Lever { get; set; }
        public byte ValidLeverDigit { get; set; }
        public decimal ValidLever { get; set; }
        public byte PremiumRateDigit { get; set; }
        public decimal PremiumRate { get; set; }
        public byte TimeValueDigit { get; set; }
        public decimal TimeValue { get; set; }
        public byte IntrinsicValueDigit { get; set; }
        public decimal IntrinsicValue { get; set; }
        public byte TimeLossDigit { get; set; }
        public decimal TimeLoss { get; set; }
        public byte VirtualValueDigit { get; set; }
        public decimal VirtualValue { get; set; }
        public byte MaturityDigit { get; set; }
        public decimal Maturity { get; set; }
        /// <summary>
        /// The strike pair here repeats OptionExercise; in TTypeOptionStockPrices the
        /// OptionExercises entry at the same index stands for the same strike, so the two should
        /// carry equal values.
        /// </summary>
        public byte ExerciseDigit { get; set; }
        public decimal ExercisePrice { get; set; }
        public byte FreeInterestDigit { get; set; }
        public decimal FreeInterest { get; set; }
        public byte HistoricalVolatilityDigit { get; set; }
        public decimal HistoricalVolatility { get; set; }
        public byte RateRiskedDigit { get; set; }
        public decimal RateRisked { get; set; }
        /// <summary>
        /// Only the first order-book level is kept: prices as decimal, volumes as int.
        /// </summary>
        public decimal BuyPrice1 { get; set; }
        public decimal SellPrice1 { get; set; }
        public int BuyVol1 { get; set; }
        public int SellVol1 { get; set; }
        public int BuyListInventory { get; set; }
        public int SellListInventory { get; set; }
        public long BuyListVolume { get; set; }
        /// <summary>
        /// SettlePrice and LastSettlementPrice have no digit byte of their own, unlike the measures
        /// above.
        /// </summary>
        public decimal SettlePrice { get; set; }
        public decimal LastSettlementPrice { get; set; }
        public long Position { get; set; }
    }
}
