/*
 * Holds one strike's call (Buy) and put (Sell) figures, each as a Last-prefixed value and a
 * current value, all stored as int.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 一档行权价的认购（Buy）与认沽（Sell）持仓、库存、成交量与成交额（原始数）。
    /// </summary>
    public class OptionInfoItem
    {
        /// <summary>
        /// ExercisePrice is an int here but a decimal in OptionExercise, so this one is unscaled
        /// and needs a digit count before it reads as a price.
        /// </summary>
        public int ExercisePrice { get; set; }
        public int BuyLastPosition { get; set; }
        public int BuyPosition { get; set; }
        public int BuyLastInvertory { get; set; }
        public int BuyInvertory { get; set; }
        public int BuyLastVolume { get; set; }
        public int BuyVolume { get; set; }
        public int BuyLastAmount { get; set; }
        public int BuyAmount { get; set; }
        public int SellLastPosition { get; set; }
        public int SellPosition { get; set; }
        public int SellLastInvertory { get; set; }
        public int SellInvertory { get; set; }
        public int SellLastVolume { get; set; }
        public int SellVolume { get; set; }
        public int SellLastAmount { get; set; }
        public int SellAmount { get; set; }
    }
}
