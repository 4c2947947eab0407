/*
 * Holds one row of a forward/option quote grid. Plain string properties identify the instrument,
 * and each quote or option metric is a DataGridExCell whose attributes set the column header,
 * alignment, sorting, number format and rise/fall highlighting. The constructor calls NewValues,
 * so every cell property starts as a fresh DataGridExCell. SetStockBaseValue finds the cells by
 * reflection and pushes DecimalDigit into each one, then gives each cell either the base value or
 * the row's StockLabel as its id. SetNullValues clears cell values under the same label, so
 * StockLabel should be set before either method is called.
 */
using System.Linq;
using WelbeVel.Model;
using System.Reflection;
using WelbeVel.Frameworks;
using System.ComponentModel;
using System.Windows;
namespace WelbeVel.Plugin.Option.ViewModels
{
    /// <summary>
    /// 远期/期权列表项
    /// </summary>
    public class OptionListItemViewModel : NotifyPropertyChanged
    {
        #region 本地成员
        private int _row;
        /// <summary>
        /// Defaults to 4 decimal places. Within this class the value reaches the cells only through
        /// SetDisplayFormat in SetStockBaseValue. The DecimalDigitMemberPath settings in the column
        /// attributes also name this property.
        /// </summary>
        private int _decimalDigit = 4;
        private string _stockLabel;
        private string _stockDisplayCode;
        private string _stockName;
        #endregion
        #region 属性
        /// <summary>
        /// 据此决定此项的基准值，即前收价或开盘价
        /// </summary>
        public decimal? BaseValue { get; set; }
        /// <summary>
        /// Row, DecimalDigit and StockLabel carry ColumnIgnore, unlike the displayed code, name and
        /// cell columns.
        /// </summary>
        [ColumnIgnore]
        public int Row
        {
            get { return _row; }
            set { Set(ref _row, value, "Row"); }
        }
        [ColumnIgnore]
        public int DecimalDigit
        {
            get { return _decimalDigit; }
            set { Set(ref _decimalDigit, value, "DecimalDigit"); }
        }
        /// <summary>
        /// 标的标识
        /// </summary>
        [ColumnIgnore]
        public string StockLabel
        {
            get { return _stockLabel; }
            // Changing the label here does not rekey cells that already hold the old label.
            // SetStockBaseValue or SetNullValues must run again to pass the new value into the
            // cells.
            set { Set(ref _stockLabel, value, "StockLabel"); }
        }
        /// <summary>
        /// 显示用代码
        /// </summary>
        [ColumnCell(HorizontalAlignment.Left)]
        [ColumnCanUserSort(true)]
        [DisplayName("代码")]
        public string StockDisplayCode
        {
            get { return _stockDisplayCode; }
            set { Set(ref _stockDisplayCode, value, "StockDisplayCode"); }
        }
        /// <summary>
        /// 显示用名称
        /// </summary>
        [ColumnHeader(HorizontalAlignment.Left)]
        [ColumnCell(HorizontalAlignment.Left)]
        [ColumnCanUserSort(false)]
        [DisplayName("名称")]
        public string StockName
        {
            get { return _stockName; }
            set { Set(ref _stockName, value, "StockName"); }
        }
        /// <summary>
        /// Buy, sell and latest price highlight with Foreground_Background against the member named
        /// LastClosePrice and are keyed by StockLabel. High and low use the same base but highlight
        /// the foreground only.
        /// </summary>
        private DataGridExCell _buyPrice;
        /// <summary>
        /// 买价
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground_Background,
            BaseValueMemberPath = "LastClosePrice",
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [DisplayName("买价")]
        public DataGridExCell BuyPrice
        {
            get { return _buyPrice; }
            set { Set(ref _buyPrice, value, "BuyPrice"); }
        }
        private DataGridExCell _sellPrice;
        /// <summary>
        /// 卖价
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground_Background,
            BaseValueMemberPath = "LastClosePrice",
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [DisplayName("卖价")]
        public DataGridExCell SellPrice
        {
            get { return _sellPrice; }
            set { Set(ref _sellPrice, value, "SellPrice"); }
        }
        private DataGridExCell _newPrice;
        /// <summary>
        /// 最新价
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground_Background,
            BaseValueMemberPath = "LastClosePrice",
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [DisplayName("现价")]
        public DataGridExCell NewPrice
        {
            get { return _newPrice; }
            set { Set(ref _newPrice, value, "NewPrice"); }
        }
        /// <summary>
        /// Volume and Inventory bind with FormatAsLongNumber and name no DecimalDigitMemberPath, so
        /// the row's DecimalDigit is not part of their column binding.
        /// </summary>
        private DataGridExCell _volume;
        /// <summary>
        /// 成交量
        /// </summary>
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        [DisplayName("成交量")]
        public DataGridExCell Volume
        {
            get { return _volume; }
            set { Set(ref _volume, value, "Volume"); }
        }
        /// <summary>
        /// RoseToday and RoseRateToday set no BaseValueMemberPath on their rise/fall attribute,
        /// only the row id. Their bindings turn on DisplaySign.
        /// </summary>
        private DataGridExCell _roseToday;
        /// <summary>
        /// 今日涨跌
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground_Background,
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -", DisplaySign = true)]
        [ColumnCanUserSort(false)]
        [DisplayName("涨跌")]
        public DataGridExCell RoseToday
        {
            get { return _roseToday; }
            set { Set(ref _roseToday, value, "RoseToday"); }
        }
        private DataGridExCell _roseRateToday;
        /// <summary>
        /// 今日涨幅百分比
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground_Background,
            IDMemberPath = "StockLabel")]
        [ColumnBinding(StringFormat = "{0:N}%", NullText = "- -", DisplaySign = true)]
        [DisplayName("涨幅%")]
        public DataGridExCell RoseRateToday
        {
            get { return _roseRateToday; }
            set { Set(ref _roseRateToday, value, "RoseRateToday"); }
        }
        private DataGridExCell _inventory;
        /// <summary>
        /// 持仓量
        /// </summary>
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        [DisplayName("持仓量")]
        public DataGridExCell Inventory
        {
            get { return _inventory; }
            set { Set(ref _inventory, value, "Inventory"); }
        }
        /// <summary>
        /// The settlement and close columns have no rise/fall attribute and turn off user sorting.
        /// </summary>
        private DataGridExCell _settlePrice;
        /// <summary>
        /// 今日结算
        /// </summary>
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        [DisplayName("今结算")]
        public DataGridExCell SettlePrice
        {
            get { return _settlePrice; }
            set { Set(ref _settlePrice, value, "SettlePrice"); }
        }
        private DataGridExCell _lastSettlementPrice;
        /// <summary>
        /// 昨日结算
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        [DisplayName("昨结算")]
        public DataGridExCell LastSettlementPrice
        {
            get { return _lastSettlementPrice; }
            set { Set(ref _lastSettlementPrice, value, "LastSettlementPrice"); }
        }
        /// <summary>
        /// Several columns name LastClosePrice as their BaseValueMemberPath: buy, sell, latest,
        /// high and low. Renaming this property means updating those attribute strings too.
        /// </summary>
        private DataGridExCell _lastClosePrice;
        /// <summary>
        /// 昨日收盘
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        [DisplayName("昨收")]
        public DataGridExCell LastClosePrice
        {
            get { return _lastClosePrice; }
            set { Set(ref _lastClosePrice, value, "LastClosePrice"); }
        }
        private DataGridExCell _highPrice;
        /// <summary>
        /// 最高价
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground,
            BaseValueMemberPath = "LastClosePrice",
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        [DisplayName("最高")]
        public DataGridExCell HighPrice
        {
            get { return _highPrice; }
            set { Set(ref _highPrice, value, "HighPrice"); }
        }
        private DataGridExCell _lowPrice;
        /// <summary>
        /// 最低价
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground,
            BaseValueMemberPath = "LastClosePrice",
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        [DisplayName("最低")]
        public DataGridExCell LowPrice
        {
            get { return _lowPrice; }
            set { Set(ref _lowPrice, value, "LowPrice"); }
        }
        private DataGridExCell _intrinsicValue;
        /// <summary>
        /// 内在价值
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground,
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [DisplayName("内在价值")]
        public DataGridExCell IntrinsicValue
        {
            get { return _intrinsicValue; }
            set { Set(ref _intrinsicValue, value, "IntrinsicValue"); }
        }
        private DataGridExCell _timeValue;
        /// <summary>
        /// 时间价值
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground,
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [DisplayName("时间价值")]
        public DataGridExCell TimeValue
        {
            get { return _timeValue; }
            set { Set(ref _timeValue, value, "TimeValue"); }
        }
        /// <summary>
        /// The percentage columns format through StringFormat "{0:N}%" and not through
        /// DecimalDigit. Under .NET composite formatting the % outside the placeholder is literal
        /// text, so the number is not scaled. For example, 12.345 shows as 12.35% with N's usual
        /// two decimals.
        /// </summary>
        private DataGridExCell _premiumRate;
        /// <summary>
        /// 溢价率
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnBinding(StringFormat = "{0:N}%", DisplaySign = true, NullText = "- -")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground,
            IDMemberPath = "StockLabel")]
        [DisplayName("溢价率")]
        public DataGridExCell PremiumRate
        {
            get { return _premiumRate; }
            set { Set(ref _premiumRate, value, "PremiumRate"); }
        }
        private DataGridExCell _lever;
        /// <summary>
        /// 杠杆率
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnBinding(StringFormat = "{0:N}%", DisplaySign = true, NullText = "- -")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground,
            IDMemberPath = "StockLabel")]
        [DisplayName("杠杆率")]
        public DataGridExCell Lever
        {
            get { return _lever; }
            set { Set(ref _lever, value, "Lever"); }
        }
        private DataGridExCell _validLever;
        /// <summary>
        /// 实际杠杆
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnBinding(StringFormat = "{0:N}%", DisplaySign = true, NullText = "- -")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground,
            IDMemberPath = "StockLabel")]
        [DisplayName("实际杠杆")]
        public DataGridExCell ValidLever
        {
            get { return _validLever; }
            set { Set(ref _validLever, value, "ValidLever"); }
        }
        private DataGridExCell _virtualValue;
        /// <summary>
        /// 虚实度
        /// </summary>
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [DisplayName("虚实度")]
        public DataGridExCell VirtualValue
        {
            get { return _virtualValue; }
            set { Set(ref _virtualValue, value, "VirtualValue"); }
        }
        private DataGridExCell _historicalVolatility;
        /// <summary>
        /// 历史波动率
        /// </summary>
        [ColumnBinding(StringFormat = "{0:N}%", DisplaySign = true, NullText = "- -")]
        [DisplayName("历史波动率")]
        public DataGridExCell HistoricalVolatility
        {
            get { return _historicalVolatility; }
            set { Set(ref _historicalVolatility, value, "HistoricalVolatility"); }
        }
        /// <summary>
        /// Delta, Gamma, Vega and Theta, plus Rho on FreeInterest, share one attribute set. They
        /// highlight the foreground only, are keyed by StockLabel and use DecimalDigit for
        /// precision.
        /// </summary>
        private DataGridExCell _sensibilityPrice;
        /// <summary>
        /// 敏感度/价格
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground,
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [DisplayName("Delta")]
        public DataGridExCell SensibilityPrice
        {
            get { return _sensibilityPrice; }
            set { Set(ref _sensibilityPrice, value, "SensibilityPrice"); }
        }
        private DataGridExCell _twiceSensibilityPrice;
        /// <summary>
        /// 敏感度/价格的变化
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground,
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [DisplayName("Gamma")]
        public DataGridExCell TwiceSensibilityPrice
        {
            get { return _twiceSensibilityPrice; }
            set { Set(ref _twiceSensibilityPrice, value, "TwiceSensibilityPrice"); }
        }
        private DataGridExCell _volatilitySensibility;
        /// <summary>
        /// 敏感度/波动率
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground,
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [DisplayName("Vega")]
        public DataGridExCell VolatilitySensibility
        {
            get { return _volatilitySensibility; }
            set { Set(ref _volatilitySensibility, value, "VolatilitySensibility"); }
        }
        private DataGridExCell _timeLoss;
        /// <summary>
        /// 时间流失价值
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground,
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [DisplayName("Theta")]
        public DataGridExCell TimeLoss
        {
            get { return _timeLoss; }
            set { Set(ref _timeLoss, value, "TimeLoss"); }
        }
        private DataGridExCell _freeInterest;
        /// <summary>
        /// 无风险利率/限时股息
        /// </summary>
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Foreground,
            IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [DisplayName("Rho")]
        public DataGridExCell FreeInterest
        {
            get { return _freeInterest; }
            set { Set(ref _freeInterest, value, "FreeInterest"); }
        }
        /// <summary>
        /// Unlike HistoricalVolatility, this percentage column does not turn on DisplaySign.
        /// </summary>
        private DataGridExCell _volatility;
        /// <summary>
        /// 隐含波动率
        /// </summary>
        [ColumnBinding(StringFormat = "{0:N}%", NullText = "- -")]
        [DisplayName("隐波率")]
        public DataGridExCell Volatility
        {
            get { return _volatility; }
            set { Set(ref _volatility, value, "Volatility"); }
        }
        #endregion
        /// <summary>
        /// Calling NewValues here makes every cell property non-null before bindings, SetNullValues
        /// or SetStockBaseValue use them.
        /// </summary>
        public OptionListItemViewModel()
        {
            NewValues();
        }
        /// <summary>
        /// Replaces every cell property with a new instance. The old instances keep any Id or base
        /// value they were given, so calling this again after SetStockBaseValue means
        /// SetStockBaseValue must run again for the new cells.
        /// </summary>
        public void NewValues()
        {
            // The buy, sell, latest, high, low and last-close cells are the ones built with the
            // string "BaseValue". SetStockBaseValue compares each cell's BaseValueProperty against
            // that same literal.
            this.BuyPrice = new DataGridExCell("BaseValue", "DecimalDigit", 2, "--", false, false);
            this.SellPrice = new DataGridExCell("BaseValue", "DecimalDigit", 2, "--", false, false);
            this.NewPrice = new DataGridExCell("BaseValue", "DecimalDigit", 2, "--", false, false);
            // These two cells receive the decimal 0M as their first argument instead of a string.
            // RoseRateToday gets the literal format "{0:#0.00}%", while RoseToday names
            // DecimalDigit.
            this.RoseRateToday = new DataGridExCell(0M, "{0:#0.00}%", 1, null, true, true);
            this.RoseToday = new DataGridExCell(0M, "DecimalDigit", 1, null, true, true);
            this.HighPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            this.LowPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            this.SettlePrice = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            this.LastSettlementPrice = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            this.LastClosePrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            // As a .NET custom format, "{0:#0}" prints a whole number with at least one digit and
            // rounds the fraction away, so 1234.6 prints as 1235.
            this.Volume = new DataGridExCell("", "{0:#0}", 0, "", false, true);
            this.Inventory = new DataGridExCell("", "{0:#0}", 0, "", false, true);
            this.IntrinsicValue = new DataGridExCell("", "DecimalDigit", 0, "", false, true);
            this.TimeValue = new DataGridExCell("", "DecimalDigit", 0, "", false, true);
            this.PremiumRate = new DataGridExCell("", "{0:#0.00}%", 0, "", false, true);
            this.Lever = new DataGridExCell("", "{0:#0.00}%", 0, "", false, true);
            this.ValidLever = new DataGridExCell("", "{0:#0.00}%", 0, "", false, true);
            this.VirtualValue = new DataGridExCell("", "DecimalDigit", 0, "", false, true);
            this.HistoricalVolatility = new DataGridExCell("", "{0:#0.00}%", 0, "", false, true);
            this.SensibilityPrice = new DataGridExCell("", "DecimalDigit", 0, "", false, true);
            this.TwiceSensibilityPrice = new DataGridExCell("", "DecimalDigit", 0, "", false, true);
            this.VolatilitySensibility = new DataGridExCell("", "DecimalDigit", 0, "", false, true);
            this.TimeLoss = new DataGridExCell("", "DecimalDigit", 0, "", false, true);
            this.FreeInterest = new DataGridExCell("", "DecimalDigit", 0, "", false, true);
            this.Volatility = new DataGridExCell("", "{0:#0.00}%", 0, "", false, true);
        }
        /// <summary>
        /// 将所有项目为空的变量清空赋值（使之不为null， 但又无数据可看）
        /// </summary>
        public void SetNullValues()
        {
            // Each call passes the row's current StockLabel with a null value. A cell property
            // that a caller has set to null would throw here, because nothing is checked.
            BuyPrice.SetCellValue(this.StockLabel, null);
            SellPrice.SetCellValue(this.StockLabel, null);
            NewPrice.SetCellValue(this.StockLabel, null);
            HighPrice.SetCellValue(this.StockLabel, null);
            LowPrice.SetCellValue(this.StockLabel, null);
            SettlePrice.SetCellValue(this.StockLabel, null);
            LastSettlementPrice.SetCellValue(this.StockLabel, null);
            RoseToday.SetCellValue(this.StockLabel, null);
            RoseRateToday.SetCellValue(this.StockLabel, null);
            Volume.SetCellValue(this.StockLabel, null);
            Inventory.SetCellValue(this.StockLabel, null);
            IntrinsicValue.SetCellValue(this.StockLabel, null);
            TimeValue.SetCellValue(this.StockLabel, null);
            PremiumRate.SetCellValue(this.StockLabel, null);
            Lever.SetCellValue(this.StockLabel, null);
            ValidLever.SetCellValue(this.StockLabel, null);
            VirtualValue.SetCellValue(this.StockLabel, null);
            HistoricalVolatility.SetCellValue(this.StockLabel, null);
            SensibilityPrice.SetCellValue(this.StockLabel, null);
            TwiceSensibilityPrice.SetCellValue(this.StockLabel, null);
            VolatilitySensibility.SetCellValue(this.StockLabel, null);
            TimeLoss.SetCellValue(this.StockLabel, null);
            FreeInterest.SetCellValue(this.StockLabel, null);
            Volatility.SetCellValue(this.StockLabel, null);
        }
        /// <summary>
        /// For example, with StockLabel set, DecimalDigit 4 and _baseValue 12.5, every non-null
        /// cell gets SetDisplayFormat(4). Cells whose BaseValueProperty is "BaseValue" then get
        /// SetBaseValue(label, 12.5), and the rest only get Id = label.
        /// </summary>
        public void SetStockBaseValue(decimal? _baseValue)
        {
            // With a null or empty label nothing runs: BaseValue keeps its old value and no cell
            // format is refreshed.
            if (!string.IsNullOrEmpty(this.StockLabel))
            {
                // GetProperties with no binding flags returns the runtime type's public instance
                // and static properties, and the filter keeps only those declared exactly as
                // DataGridExCell. A new public DataGridExCell property is therefore picked up
                // without changes here.
                var dgcellProperties = this.GetType().GetProperties().Where(x => x.PropertyType == typeof(DataGridExCell)).ToArray();
                // BaseValue is stored before the loop because SetBaseValue below reads
                // this.BaseValue, not the parameter.
                this.BaseValue = _baseValue;
                foreach (var dg in dgcellProperties)
                {
                    DataGridExCell dataGridExCell = dg.GetValue(this, null) as DataGridExCell;
                    // A cell property holding null is skipped rather than dereferenced.
                    if (dataGridExCell != null)
                    {
                        // The format is refreshed on every cell, whether or not it is tied to the
                        // base value. A later change to DecimalDigit therefore reaches the cells
                        // only when this method runs again.
                        dataGridExCell.SetDisplayFormat(this.DecimalDigit);
                        if (dataGridExCell.BaseValueProperty == "BaseValue")
                        {
                            dataGridExCell.SetBaseValue(this.StockLabel, this.BaseValue);
                        }
                        else
                        {
                            // Cells not tied to the base value still get the row's label as their
                            // Id, so every processed cell is keyed to the current StockLabel.
                            dataGridExCell.Id = this.StockLabel;
                        }
                    }
                }
            }
        }
    }
}
