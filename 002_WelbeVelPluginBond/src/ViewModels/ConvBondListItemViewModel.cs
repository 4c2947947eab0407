/*
 * Holds one convertible-bond row for a data grid. Each public property wraps a DataGridExCell, and
 * the attributes on that property set the column header, the foreground brush key, the rise/fall
 * highlighting and the number formatting. The constructor calls NewValues, so every cell exists
 * before the row is bound. NewValues builds fresh cell objects and passes each through Caliburn
 * Micro's Set. SetNullValues keeps the existing cells and blanks the live-quote ones with
 * SetCellValue, keyed by the row's StockLabel. ClearValues resets the identifying fields to
 * placeholders and then rebuilds all cells through NewValues.
 */
using WelbeVel.Frameworks;
using WelbeVel.Model;
using Caliburn.Micro;
using WelbeVel.Core.ViewModels;
using System.ComponentModel;

namespace WelbeVel.Plugin.Bond.ViewModels
{
    public class ConvBondListItemViewModel : DGListItemViewModelBase
    {
        /// <summary>
        /// Today's percentage change. Like RoseToday, its rise/fall attribute uses Highlights.All,
        /// while the other percentage columns use ForegroundOnly. With "{0:N}%", a value of 1.5
        /// shows as 1.50% under a culture whose number format has two decimal digits.
        /// </summary>
        private DataGridExCell _roseRateToday;
        [DisplayName("涨幅%")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(Highlights = DataGridCellNumberRiseFallHighlights.All, IDMemberPath = "StockLabel")]
        [ColumnBinding(StringFormat = "{0:N}%", NullText = "- -", DisplaySign = true)]
        public DataGridExCell RoseRateToday
        {
            get { return _roseRateToday; }
            // Caliburn Micro's Set stores the value and raises PropertyChanged for this property
            // only when the new cell is not equal to the old one. Every other property in this
            // class follows the same pattern.
            set { Set(ref _roseRateToday, value); }
        }

        /// <summary>
        /// The year-to-date change uses the fixed two-decimal format N2, so 12.345 renders as
        /// 12.35% whatever the culture's default decimal digits are.
        /// </summary>
        private DataGridExCell _thisYearRoseRate;
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [DisplayName("年初至今%")]
        [ColumnNumberRiseFall(Highlights = DataGridCellNumberRiseFallHighlights.ForegroundOnly, IDMemberPath = "StockLabel")]
        [ColumnBinding(StringFormat = "{0:N2}%", NullText = "- -", DisplaySign = true)]
        public DataGridExCell ThisYearRoseRate
        {
            get { return _thisYearRoseRate; }
            set { Set(ref _thisYearRoseRate, value); }
        }

        /// <summary>
        /// The absolute change takes its decimal places from the row's DecimalDigit member instead
        /// of a fixed format string, and user sorting is turned off for this column.
        /// </summary>
        private DataGridExCell _roseToday;
        [DisplayName("涨跌")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(Highlights = DataGridCellNumberRiseFallHighlights.All, IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -", DisplaySign = true)]
        [ColumnCanUserSort(false)]
        public DataGridExCell RoseToday
        {
            get { return _roseToday; }
            set { Set(ref _roseToday, value); }
        }


        /// <summary>
        /// The volume ratio carries no rise/fall attribute, unlike the change columns around it, so
        /// only the ForegroundBrush_70 key affects its colour.
        /// </summary>
        private DataGridExCell _volPercentage;
        [DisplayName("量比")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        public DataGridExCell VolPercentage
        {
            get { return _volPercentage; }
            set { Set(ref _volPercentage, value); }
        }

        private DataGridExCell _raisingSpeed;
        [DisplayName("涨速%")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(Highlights = DataGridCellNumberRiseFallHighlights.ForegroundOnly, IDMemberPath = "StockLabel")]
        [ColumnBinding(StringFormat = "{0:N}%", NullText = "- -", DisplaySign = true)]
        public DataGridExCell RaisingSpeed
        {
            get { return _raisingSpeed; }
            set { Set(ref _raisingSpeed, value); }
        }

        /// <summary>
        /// Turnover and amplitude have no ColumnCell attribute and therefore no ForegroundBrush_70
        /// key. Amplitude also sets DisplaySign to false explicitly.
        /// </summary>
        private DataGridExCell _turnoverRate;
        [DisplayName("换手%")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        public DataGridExCell TurnoverRate
        {
            get { return _turnoverRate; }
            set { Set(ref _turnoverRate, value); }
        }

        private DataGridExCell _amplitude;
        [DisplayName("振幅%")]
        [ColumnBinding(StringFormat = "{0:N}%", NullText = "- -", DisplaySign = false)]
        public DataGridExCell Amplitude
        {
            get { return _amplitude; }
            set { Set(ref _amplitude, value); }
        }

        /// <summary>
        /// High, low and open point their rise/fall attribute at LastClosePrice as the base value
        /// member instead of using no base. These three columns, plus LastClosePrice, disable user
        /// sorting.
        /// </summary>
        private DataGridExCell _highPrice;
        [DisplayName("最高")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(BaseValueMemberPath = "LastClosePrice", Highlights = DataGridCellNumberRiseFallHighlights.ForegroundOnly, IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        public DataGridExCell HighPrice
        {
            get { return _highPrice; }
            set { Set(ref _highPrice, value); }
        }

        private DataGridExCell _lowPrice;
        [DisplayName("最低")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(BaseValueMemberPath = "LastClosePrice", Highlights = DataGridCellNumberRiseFallHighlights.ForegroundOnly, IDMemberPath = "StockLabel")]

        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        public DataGridExCell LowPrice
        {
            get { return _lowPrice; }
            set { Set(ref _lowPrice, value); }
        }

        private DataGridExCell _openPrice;
        [DisplayName("开盘")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(BaseValueMemberPath = "LastClosePrice", Highlights = DataGridCellNumberRiseFallHighlights.ForegroundOnly, IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        public DataGridExCell OpenPrice
        {
            get { return _openPrice; }
            set { Set(ref _openPrice, value); }
        }

        /// <summary>
        /// The previous close has no rise/fall attribute of its own. It is the member named as the
        /// base value by HighPrice, LowPrice and OpenPrice.
        /// </summary>
        private DataGridExCell _lastClosePrice;
        [DisplayName("昨收")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        public DataGridExCell LastClosePrice
        {
            get { return _lastClosePrice; }
            set { Set(ref _lastClosePrice, value); }
        }

        /// <summary>
        /// Outer and inner volume use the fixed RiseForeground and FallForeground keys instead of
        /// the shared ForegroundBrush_70. Like the volume and value columns after them, they set
        /// FormatAsLongNumber.
        /// </summary>
        private DataGridExCell _theOuter;
        [DisplayName("外盘")]
        [ColumnCell(ForegroundKey = "RiseForeground")]
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        [ColumnCanUserSort(false)]
        public DataGridExCell TheOuter
        {
            get { return _theOuter; }
            set { Set(ref _theOuter, value); }
        }

        private DataGridExCell _innerVol;
        [DisplayName("内盘")]
        [ColumnCell(ForegroundKey = "FallForeground")]
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        [ColumnCanUserSort(false)]
        public DataGridExCell InnerVol
        {
            get { return _innerVol; }
            set { Set(ref _innerVol, value); }
        }

        private DataGridExCell _volume;
        [DisplayName("总量")]
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        public DataGridExCell Volume
        {
            get { return _volume; }
            set { Set(ref _volume, value); }
        }

        private DataGridExCell _amount;
        [DisplayName("成交额")]
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        public DataGridExCell Amount
        {
            get { return _amount; }
            set { Set(ref _amount, value); }
        }

        private DataGridExCell _totalIssued;
        [DisplayName("总股本")]
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        public DataGridExCell TotalIssued
        {
            get { return _totalIssued; }
            set { Set(ref _totalIssued, value); }
        }

        private DataGridExCell _floatIssued;
        [DisplayName("流通股本")]
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        public DataGridExCell FloatIssued
        {
            get { return _floatIssued; }
            set { Set(ref _floatIssued, value); }
        }

        private DataGridExCell _totalValue;
        [DisplayName("总市值")]
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        public DataGridExCell TotalValue
        {
            get { return _totalValue; }
            set { Set(ref _totalValue, value); }
        }

        private DataGridExCell _circulationValue;
        [DisplayName("流通市值")]
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        public DataGridExCell CirculationValue
        {
            get { return _circulationValue; }
            set { Set(ref _circulationValue, value); }
        }

        /// <summary>
        /// PE and PB take their decimal places from DecimalDigit and show "- -" when the value is
        /// null.
        /// </summary>
        private DataGridExCell _PE;
        [DisplayName("市盈（动）")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        public DataGridExCell PE
        {
            get { return _PE; }
            set { Set(ref _PE, value); }
        }

        private DataGridExCell _PB;
        [DisplayName("市净率")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        public DataGridExCell PB
        {
            get { return _PB; }
            set { Set(ref _PB, value); }
        }

        /// <summary>
        /// The seven- and thirty-day changes use the same ForegroundOnly highlighting as the
        /// year-to-date column, but with the culture-dependent N format instead of N2.
        /// </summary>
        private DataGridExCell _rose7Day;
        [DisplayName("7日涨幅%")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(Highlights = DataGridCellNumberRiseFallHighlights.ForegroundOnly, IDMemberPath = "StockLabel")]
        [ColumnBinding(StringFormat = "{0:N}%", NullText = "- -", DisplaySign = true)]
        public DataGridExCell Rose7Day
        {
            get { return _rose7Day; }
            set { Set(ref _rose7Day, value); }
        }

        private DataGridExCell _rose30Day;
        [DisplayName("30日涨幅%")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(Highlights = DataGridCellNumberRiseFallHighlights.ForegroundOnly, IDMemberPath = "StockLabel")]
        [ColumnBinding(StringFormat = "{0:N}%", NullText = "- -", DisplaySign = true)]
        public DataGridExCell Rose30Day
        {
            get { return _rose30Day; }
            set { Set(ref _rose30Day, value); }
        }


        /// <summary>
        /// Creating the cells here lets SetNullValues and any binding use them right after
        /// construction without a null check.
        /// </summary>
        public ConvBondListItemViewModel()
        {
            this.NewValues();
        }

        /// <summary>
        /// Replaces every cell with a new DataGridExCell, including NewPrice. The constructor
        /// arguments follow a few fixed patterns per kind of column, so a new column should copy
        /// the arguments of a similar one.
        /// </summary>
        public void NewValues()
        {
            // df is an int, so VolPercentage starts with the integer value 1, while the percentage
            // cells start from decimal zero.
            var df = 1;
            // With "{0:#0.00}%", the starting 0.00m renders as 0.00%, and a value such as 3.456
            // would render as 3.46%.
            RoseRateToday = new DataGridExCell(0.00m, "{0:#0.00}%", 1, null, true, true);
            // NewPrice and the four price cells below share the "BaseValue" and "DecimalDigit"
            // string arguments. NewPrice alone passes 2 as the third argument, where the others
            // pass 1.
            NewPrice = new DataGridExCell("BaseValue", "DecimalDigit", 2, "--", false, false);
            ThisYearRoseRate = new DataGridExCell(0.00m, "{0:#0.00}%", 1, null, true, true);
            RoseToday = new DataGridExCell(0.0m, "DecimalDigit", 1, null, true, true);

            VolPercentage = new DataGridExCell(df, "{0:#0.00}", 1, "", false, true);
            RaisingSpeed = new DataGridExCell(0.00m, "{0:#0.00}%", 1, null, true, true);
            TurnoverRate = new DataGridExCell("", "{0:#0.00}%", 0, "--", false, true);
            Amplitude = new DataGridExCell("", "{0:#0.00}%", 0, "", false, true);
            HighPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);

            LowPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            OpenPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            LastClosePrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            // "{0:#0}" drops the fraction by rounding, so 12345.6 would render as 12346.
            TheOuter = new DataGridExCell("", "{0:#0}", 0, "--", false, true);
            InnerVol = new DataGridExCell("", "{0:#0}", 0, "--", false, true);

            Volume = new DataGridExCell("", "{0:#0}", 0, "", false, true);
            Amount = new DataGridExCell("", "{0:#0}", 0, "", false, true);//金额                        
            TotalIssued = new DataGridExCell("", "{0:#0}", 0, "--", false, true);
            FloatIssued = new DataGridExCell("", "{0:#0}", 0, "--", false, true);
            TotalValue = new DataGridExCell("", "{0:#0}", 0, "--", false, true);

            CirculationValue = new DataGridExCell("", "{0:#0}", 0, "--", false, true);
            PE = new DataGridExCell("", "{0:#0.00}", 0, "", false, true);
            PB = new DataGridExCell("", "{0:#0.00}", 0, "", false, true);
            Rose7Day = new DataGridExCell(0.00m, "{0:#0.00}%", 1, null, true, true);
            Rose30Day = new DataGridExCell(0.00m, "{0:#0.00}%", 1, null, true, true);
        }
        /// <summary>
        /// Blanks fourteen live-quote cells in place by passing null with the current StockLabel,
        /// keeping the cell objects and their formatting. ThisYearRoseRate, LastClosePrice, the
        /// share-capital and market-value cells, PE, PB, Rose7Day and Rose30Day keep their current
        /// values. It relies on the cells being non-null, which the constructor's call to NewValues
        /// provides.
        /// </summary>
        public void SetNullValues()
        {
            this.NewPrice.SetCellValue(StockLabel, null);
            this.TurnoverRate.SetCellValue(StockLabel, null);
            this.RaisingSpeed.SetCellValue(StockLabel, null);
            this.VolPercentage.SetCellValue(StockLabel, null);
            this.HighPrice.SetCellValue(StockLabel, null);
            this.LowPrice.SetCellValue(StockLabel, null);
            this.OpenPrice.SetCellValue(StockLabel, null);
            this.RoseToday.SetCellValue(StockLabel, null);
            this.RoseRateToday.SetCellValue(StockLabel, null);
            this.InnerVol.SetCellValue(StockLabel, null);
            this.TheOuter.SetCellValue(StockLabel, null);
            this.Amplitude.SetCellValue(StockLabel, null);
            this.Volume.SetCellValue(StockLabel, null);
            this.Amount.SetCellValue(StockLabel, null);
        }

        /// <summary>
        /// Resets the row: StockLabel becomes null and the display code and name show "--".
        /// NewValues then rebuilds every cell, including those that SetNullValues leaves alone.
        /// </summary>
        public void ClearValues()
        {
            this.StockLabel = null;
            this.StockDisplayCode = "--";
            StockName = "--";
            NewValues();
        }
    }
}
