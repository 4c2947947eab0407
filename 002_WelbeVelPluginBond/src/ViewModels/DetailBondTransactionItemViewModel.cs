/*
 * Holds one row of the bond trade list: price, yield, volume, trading manner, settlement and time,
 * plus the digit count and last close price used with them. Each setter goes through Set, so the
 * refresh in DetailBondModuleTransactionViewModel can overwrite reused rows in place and still
 * update the bound cells. Row, DecimalDigit and LastClosePrice carry ColumnIgnore.
 */
using WelbeVel.Frameworks;
using WelbeVel.Model;


namespace WelbeVel.Plugin.Bond.ViewModels
{

    /// <summary>
    /// 内盘债券成交信息
    /// </summary>
    public class DetailBondTransactionItemViewModel : NotifyPropertyChanged
    {
        private int _row;

        /// <summary>
        /// 序号，取属性显示
        /// </summary>
        [ColumnIgnore]
        public int Row
        {
            get => _row;
            set => Set(ref _row, value);
        }

        /// <summary>
        /// Starts at 0 and is replaced by the response's PriceDigit on every refresh.
        /// </summary>
        private int _decimalDigit;

        /// <summary>
        /// 小数点后有效位数
        /// </summary>
        [ColumnIgnore]
        public int DecimalDigit
        {
            get => _decimalDigit;
            set => Set(ref _decimalDigit, value);
        }

        private string _tradingManner;
        public string TradingManner
        {
            get => _tradingManner;
            set => Set(ref _tradingManner, value);
        }

        private decimal _transactionPrice;
        public decimal TransactionPrice
        {
            get => _transactionPrice;
            set => Set(ref _transactionPrice, value);
        }

        /// <summary>
        /// Holds the trade's PriceEarning value as a short.
        /// </summary>
        private short _yieldRate;
        public short YieldRate
        {
            get => _yieldRate;
            set => Set(ref _yieldRate, value);
        }

        /// <summary>
        /// Filled from the trade's SoldVolume.
        /// </summary>
        private long _denomination;
        public long Denomination
        {
            get => _denomination;
            set => Set(ref _denomination, value);
        }

        private string _settlementWay;
        /// <summary>
        /// Label text for settlement codes 103 and 104, or "--" for any other code.
        /// </summary>
        public string SettlementWay
        {
            get => _settlementWay;
            set => Set(ref _settlementWay, value);
        }

        private string _settlementInterval;
        /// <summary>
        /// Text of the form "T+" followed by the settlement value, such as "T+0".
        /// </summary>
        public string SettlementInterval
        {
            get => _settlementInterval;
            set => Set(ref _settlementInterval, value);
        }

        private string _thetime;
        /// <summary>
        /// Trade time as HH:mm:ss, or "--" when the trade time is 0.
        /// </summary>
        public string TheTime
        {
            get => _thetime;
            set => Set(ref _thetime, value);
        }


        private decimal _lastClosePrice;
        [ColumnIgnore]
        public decimal LastClosePrice
        {
            get { return _lastClosePrice; }
            set { Set(ref _lastClosePrice, value); }
        }

    }
}
