/*
 * A WPF view model for one stock row in a quotation grid. Each market figure lives in a
 * DataGridExCell, and attributes on each property set its grid column: header text, width,
 * alignment, sorting, colour keys, rise/fall highlighting and number format. The constructor
 * builds the cells through NewValues. SetStockBaseValue then uses reflection to stamp StockLabel,
 * DecimalDigit and, for some cells, BaseValue into every cell. SetNullValues blanks most cell
 * values, and ClearValues drops the identity and every cell, after which NewValues must run before
 * the cells are used again.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using WelbeVel.Frameworks;
using WelbeVel.Model;
using WelbeVel.DAL;

namespace WelbeVel.Plugin.Option.ViewModels
{
    public class TtypeQuotationSetItemViewModel : NotifyPropertyChanged
    {
        public TtypeQuotationSetItemViewModel()
        {
            // Filling every cell here means SetNullValues and SetStockBaseValue never meet a null
            // cell on a freshly built row.
            NewValues();
        }

        /// <summary>
        /// Replaces all 18 cells with new instances through the property setters, so it also
        /// restores a row emptied by ClearValues. The five price cells (NewPrice, HighPrice,
        /// LowPrice, OpenPrice, LastClosePrice) are built with the strings "BaseValue" and
        /// "DecimalDigit", the names of properties on this class, while the other cells get literal
        /// starting values and format strings.
        /// </summary>
        public void NewValues()
        {
            RoseRateToday = new DataGridExCell(0m, "{0:#0.00}%", 1, null, true, true);
            NewPrice = new DataGridExCell("BaseValue", "DecimalDigit", 2, "--", false, false);
            ThisYearRoseRate = new DataGridExCell(0m, "{0:#0.00}%", 1, null, true, true);
            RoseToday = new DataGridExCell(0m, "DecimalDigit", 1, null, true, true);
            VolPercentage = new DataGridExCell(1m, "{0:#0.00}", 1, "", false, true);
            RaisingSpeed = new DataGridExCell(0m, "{0:#0.00}%", 1, null, true, true);
            TurnoverRate = new DataGridExCell("", "{0:#0.00}%", 0, "--", false, true);
            Amplitude = new DataGridExCell("", "{0:#0.00}%", 0, "", false, true);
            HighPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            LowPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            OpenPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            LastClosePrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            TheOuter = new DataGridExCell("", "{0:#0}", 0, "--", false, true);
            InnerVol = new DataGridExCell("", "{0:#0}", 0, "--", false, true);
            TotalValue = new DataGridExCell("", "{0:#0}", 0, "--", false, true);
            CirculationValue = new DataGridExCell("", "{0:#0}", 0, "--", false, true);
            Rose7Day = new DataGridExCell(0m, "{0:#0.00}%", 1, null, true, true);
            Rose30Day = new DataGridExCell(0m, "{0:#0.00}%", 1, null, true, true);
        }

        /// <summary>
        /// Blanks the values of 12 cells under the current StockLabel. ThisYearRoseRate,
        /// LastClosePrice, TotalValue, CirculationValue, Rose7Day and Rose30Day are not touched and
        /// keep whatever they last held. Every cell listed must be non-null, so calling this after
        /// ClearValues without NewValues throws NullReferenceException.
        /// </summary>
        public void SetNullValues()
        {
            NewPrice.SetCellValue(StockLabel, null);
            TurnoverRate.SetCellValue(StockLabel, null);
            RaisingSpeed.SetCellValue(StockLabel, null);
            VolPercentage.SetCellValue(StockLabel, null);
            HighPrice.SetCellValue(StockLabel, null);
            LowPrice.SetCellValue(StockLabel, null);
            OpenPrice.SetCellValue(StockLabel, null);
            RoseToday.SetCellValue(StockLabel, null);
            RoseRateToday.SetCellValue(StockLabel, null);
            InnerVol.SetCellValue(StockLabel, null);
            TheOuter.SetCellValue(StockLabel, null);
            Amplitude.SetCellValue(StockLabel, null);
        }

        /// <summary>
        /// Like the other ColumnIgnore properties, it has no DisplayName, unlike the displayed
        /// fields.
        /// </summary>
        int _row;
        [WelbeVel.Frameworks.ColumnIgnore]
        public int Row
        {
            get { return _row; }
            set { this.Set(ref _row, value); }
        }

        /// <summary>
        /// Starts at 1. VolPercentage names "OneRow" as its BaseValueMemberPath, so the volume
        /// ratio is compared with the constant 1 rather than a price. For example, a ratio of 1.35
        /// sits above its base and 0.80 below it.
        /// </summary>
        int _onerow = 1;
        [WelbeVel.Frameworks.ColumnIgnore]
        public int OneRow
        {
            get { return _onerow; }
            set { this.Set(ref _onerow, value); }
        }

        /// <summary>
        /// A plain auto-property that raises no change notification. It is written only inside
        /// SetStockBaseValue and then handed to the cells whose BaseValueProperty is "BaseValue".
        /// </summary>
        public decimal? BaseValue { get; set; }

        /// <summary>
        /// Named by DecimalDigitMemberPath in several ColumnBinding attributes. SetStockBaseValue
        /// also pushes it into every cell through SetDisplayFormat, so set it before that call.
        /// </summary>
        int _decimalDigit;
        [WelbeVel.Frameworks.ColumnIgnore]
        public int DecimalDigit
        {
            get { return _decimalDigit; }
            set { this.Set(ref _decimalDigit, value); }
        }
        /// <summary>
        /// The key passed to SetCellValue and SetBaseValue, copied into each cell's Id, and named
        /// as IDMemberPath by the rise/fall attributes. While it is null or empty,
        /// SetStockBaseValue does nothing.
        /// </summary>
        string _stockLabel;
        [WelbeVel.Frameworks.ColumnIgnore]
        public string StockLabel
        {
            get { return _stockLabel; }
            set { this.Set(ref _stockLabel, value); }
        }

        /// <summary>
        /// Left-aligned and marked sortable by the user.
        /// </summary>
        string _stockDisplayCode = null;
        [System.ComponentModel.DisplayName("代码")]
        [WelbeVel.Frameworks.ColumnWidth("82")]
        [ColumnCell(System.Windows.HorizontalAlignment.Left)]
        [ColumnCanUserSort(true)]
        public string StockDisplayCode
        {
            get { return _stockDisplayCode; }
            set { this.Set(ref _stockDisplayCode, value); }
        }

        string _stockName = null;
        [System.ComponentModel.DisplayName("名称")]
        [WelbeVel.Frameworks.ColumnWidth("180")]
        [ColumnHeader(HorizontalAlignment.Left)]
        [ColumnCell(System.Windows.HorizontalAlignment.Left)]
        [ColumnCanUserSort(false)]
        public string StockName
        {
            get { return _stockName; }
            set { this.Set(ref _stockName, value); }
        }

        /// <summary>
        /// Highlights All with no BaseValueMemberPath, and shows a sign with a percent suffix.
        /// </summary>
        DataGridExCell _roseRateToday;
        [System.ComponentModel.DisplayName("涨幅%")]
        [WelbeVel.Frameworks.ColumnWidth("82")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.All, IDMemberPath = "StockLabel")]
        [ColumnBinding(StringFormat = "{0:N}%", NullText = "- -", DisplaySign = true)]
        public DataGridExCell RoseRateToday
        {
            get { return _roseRateToday; }
            set { this.Set(ref _roseRateToday, value); }
        }

        /// <summary>
        /// Its BaseValueMemberPath points at LastClosePrice, so its rise/fall highlight depends on
        /// the cell currently held in that property.
        /// </summary>
        DataGridExCell _newPrice;
        [System.ComponentModel.DisplayName("现价")]
        [WelbeVel.Frameworks.ColumnWidth("92")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.All, BaseValueMemberPath = "LastClosePrice", IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        public DataGridExCell NewPrice
        {
            get { return _newPrice; }
            set { this.Set(ref _newPrice, value); }
        }

        /// <summary>
        /// Unlike RoseRateToday, it highlights only Text and formats with exactly two decimals
        /// ("{0:N2}").
        /// </summary>
        DataGridExCell _thisYearRoseRate;
        [System.ComponentModel.DisplayName("年初至今%")]
        [WelbeVel.Frameworks.ColumnWidth("115")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Text, IDMemberPath = "StockLabel")]
        [ColumnBinding(StringFormat = "{0:N2}%", NullText = "- -", DisplaySign = true)]
        public DataGridExCell ThisYearRoseRate
        {
            get { return _thisYearRoseRate; }
            set { this.Set(ref _thisYearRoseRate, value); }
        }

        /// <summary>
        /// Shares DecimalDigit with the price columns and shows a sign. It is created with the
        /// "DecimalDigit" format string, not a percent format.
        /// </summary>
        DataGridExCell _roseToday;
        [System.ComponentModel.DisplayName("涨跌")]
        [WelbeVel.Frameworks.ColumnWidth("90")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.All, IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -", DisplaySign = true)]
        [ColumnCanUserSort(false)]
        public DataGridExCell RoseToday
        {
            get { return _roseToday; }
            set { this.Set(ref _roseToday, value); }
        }

        /// <summary>
        /// Starts at 1m in NewValues, the same as OneRow, its comparison base. Its rise/fall
        /// styling is therefore neutral until real data arrives.
        /// </summary>
        DataGridExCell _volPercentage;
        [System.ComponentModel.DisplayName("量比")]
        [WelbeVel.Frameworks.ColumnWidth("80")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Text, BaseValueMemberPath = "OneRow", IDMemberPath = "StockLabel")]
        public DataGridExCell VolPercentage
        {
            get { return _volPercentage; }
            set { this.Set(ref _volPercentage, value); }
        }

        DataGridExCell _raisingSpeed;
        [System.ComponentModel.DisplayName("涨速%")]
        [WelbeVel.Frameworks.ColumnWidth("82")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Text, IDMemberPath = "StockLabel")]
        [ColumnBinding(StringFormat = "{0:N}%", NullText = "- -", DisplaySign = true)]
        public DataGridExCell RaisingSpeed
        {
            get { return _raisingSpeed; }
            set { this.Set(ref _raisingSpeed, value); }
        }

        /// <summary>
        /// Has no ColumnCell or ColumnNumberRiseFall attribute, so it gets no foreground key or
        /// rise/fall highlighting.
        /// </summary>
        DataGridExCell _turnoverRate;
        [System.ComponentModel.DisplayName("换手%")]
        [WelbeVel.Frameworks.ColumnWidth("82")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        public DataGridExCell TurnoverRate
        {
            get { return _turnoverRate; }
            set { this.Set(ref _turnoverRate, value); }
        }

        /// <summary>
        /// Keeps the percent format but sets DisplaySign to false, so no sign is shown.
        /// </summary>
        DataGridExCell _amplitude;
        [System.ComponentModel.DisplayName("振幅%")]
        [WelbeVel.Frameworks.ColumnWidth("82")]
        [ColumnBinding(StringFormat = "{0:N}%", NullText = "- -", DisplaySign = false)]
        public DataGridExCell Amplitude
        {
            get { return _amplitude; }
            set { this.Set(ref _amplitude, value); }
        }

        /// <summary>
        /// Like NewPrice, it is compared with LastClosePrice, but only its text is highlighted.
        /// </summary>
        DataGridExCell _highPrice;
        [System.ComponentModel.DisplayName("最高")]
        [WelbeVel.Frameworks.ColumnWidth("82")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Text, BaseValueMemberPath = "LastClosePrice", IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        public DataGridExCell HighPrice
        {
            get { return _highPrice; }
            set { this.Set(ref _highPrice, value); }
        }

        /// <summary>
        /// Compared with LastClosePrice in the same way as HighPrice.
        /// </summary>
        DataGridExCell _lowPrice;
        [System.ComponentModel.DisplayName("最低")]
        [WelbeVel.Frameworks.ColumnWidth("82")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Text, BaseValueMemberPath = "LastClosePrice", IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        public DataGridExCell LowPrice
        {
            get { return _lowPrice; }
            set { this.Set(ref _lowPrice, value); }
        }

        /// <summary>
        /// Compared with LastClosePrice in the same way as HighPrice and LowPrice.
        /// </summary>
        DataGridExCell _openPrice;
        [System.ComponentModel.DisplayName("开盘")]
        [WelbeVel.Frameworks.ColumnWidth("82")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Text, BaseValueMemberPath = "LastClosePrice", IDMemberPath = "StockLabel")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        public DataGridExCell OpenPrice
        {
            get { return _openPrice; }
            set { this.Set(ref _openPrice, value); }
        }

        /// <summary>
        /// Carries no rise/fall attribute itself. NewPrice, HighPrice, LowPrice and OpenPrice use
        /// it as their base, so replacing or nulling it affects their highlighting.
        /// </summary>
        DataGridExCell _lastClosePrice;
        [System.ComponentModel.DisplayName("昨收")]
        [WelbeVel.Frameworks.ColumnWidth("82")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnCanUserSort(false)]
        public DataGridExCell LastClosePrice
        {
            get { return _lastClosePrice; }
            set { this.Set(ref _lastClosePrice, value); }
        }

        /// <summary>
        /// Takes the fixed RiseForeground brush rather than a colour chosen from the value.
        /// InnerVol uses FallForeground in the same way.
        /// </summary>
        DataGridExCell _theOuter;
        [System.ComponentModel.DisplayName("外盘")]
        [WelbeVel.Frameworks.ColumnWidth("92")]
        [ColumnCell(ForegroundKey = "RiseForeground")]
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        [ColumnCanUserSort(false)]
        public DataGridExCell TheOuter
        {
            get { return _theOuter; }
            set { this.Set(ref _theOuter, value); }
        }

        /// <summary>
        /// Coloured with the fixed FallForeground brush and formatted with FormatAsLongNumber,
        /// mirroring TheOuter.
        /// </summary>
        DataGridExCell _innerVol;
        [System.ComponentModel.DisplayName("内盘")]
        [WelbeVel.Frameworks.ColumnWidth("92")]
        [ColumnCell(ForegroundKey = "FallForeground")]
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        [ColumnCanUserSort(false)]
        public DataGridExCell InnerVol
        {
            get { return _innerVol; }
            set { this.Set(ref _innerVol, value); }
        }

        /// <summary>
        /// Uses FormatAsLongNumber for display, with no foreground key or rise/fall highlighting.
        /// </summary>
        DataGridExCell _totalValue;
        [System.ComponentModel.DisplayName("总市值")]
        [WelbeVel.Frameworks.ColumnWidth("120")]
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        public DataGridExCell TotalValue
        {
            get { return _totalValue; }
            set { this.Set(ref _totalValue, value); }
        }

        /// <summary>
        /// Formatted in the same way as TotalValue.
        /// </summary>
        DataGridExCell _circulationValue;
        [System.ComponentModel.DisplayName("流通市值")]
        [WelbeVel.Frameworks.ColumnWidth("120")]
        [ColumnBinding(NullText = "- -", FormatAsLongNumber = true)]
        public DataGridExCell CirculationValue
        {
            get { return _circulationValue; }
            set { this.Set(ref _circulationValue, value); }
        }

        /// <summary>
        /// Has the same binding and highlight settings as Rose30Day; only the header and width
        /// differ.
        /// </summary>
        DataGridExCell _rose7Day;
        [System.ComponentModel.DisplayName("7日涨幅%")]
        [WelbeVel.Frameworks.ColumnWidth("110")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Text, IDMemberPath = "StockLabel")]
        [ColumnBinding(StringFormat = "{0:N}%", NullText = "- -", DisplaySign = true)]
        public DataGridExCell Rose7Day
        {
            get { return _rose7Day; }
            set { this.Set(ref _rose7Day, value); }
        }

        /// <summary>
        /// Uses the same settings as Rose7Day, with a wider column.
        /// </summary>
        DataGridExCell _rose30Day;
        [System.ComponentModel.DisplayName("30日涨幅%")]
        [WelbeVel.Frameworks.ColumnWidth("118")]
        [ColumnCell(ForegroundKey = "ForegroundBrush_70")]
        [ColumnNumberRiseFall(DataGridCellNumberRiseFallHighlights.Text, IDMemberPath = "StockLabel")]
        [ColumnBinding(StringFormat = "{0:N}%", NullText = "- -", DisplaySign = true)]
        public DataGridExCell Rose30Day
        {
            get { return _rose30Day; }
            set { this.Set(ref _rose30Day, value); }
        }

        /// <summary>
        /// Binds every cell to the current stock. It does nothing unless StockLabel is non-empty.
        /// Otherwise it stores the argument in BaseValue and walks every DataGridExCell property,
        /// giving each the current DecimalDigit. It then either passes the label plus BaseValue to
        /// SetBaseValue or just sets the cell's Id. Set StockLabel and DecimalDigit first, and make
        /// sure the cells exist, because a null cell from ClearValues throws here.
        /// </summary>
        public void SetStockBaseValue(decimal? _baseValue)
        {
            if (!string.IsNullOrEmpty(StockLabel))
            {
                // Reflection over the public properties with an exact type match picks up all 18
                // cell properties. The loop body does not depend on their order.
                PropertyInfo[] propertys = GetType().GetProperties().Where(x => x.PropertyType == typeof(DataGridExCell)).ToArray();

                // Assigned only inside the guard, so a call with an empty label leaves the
                // previous BaseValue in place.
                BaseValue = _baseValue;

                foreach (var item in propertys)
                {
                    DataGridExCell dataGridCell = (DataGridExCell)item.GetValue(this, null);

                    dataGridCell.SetDisplayFormat(DecimalDigit);

                    // Only cells whose BaseValueProperty is the string "BaseValue" receive the
                    // base value together with the label. Every other cell gets only its Id, so
                    // its stored values are left as they were.
                    if (dataGridCell.BaseValueProperty == "BaseValue")
                    {
                        dataGridCell.SetBaseValue(StockLabel, BaseValue);
                    }
                    else
                    {
                        dataGridCell.Id = StockLabel;
                    }
                }
            }
        }

        /// <summary>
        /// Nulls the identity fields and all 18 cells but leaves Row, OneRow, DecimalDigit and
        /// BaseValue unchanged. Afterwards SetNullValues, and SetStockBaseValue once a label is set
        /// again, would dereference null cells, so NewValues has to run before the row is reused.
        /// </summary>
        public void ClearValues()
        {
            StockLabel = null;
            StockDisplayCode = null;
            StockName = null;
            RoseRateToday = null;
            RoseToday = null;
            NewPrice = null;
            ThisYearRoseRate = null;
            VolPercentage = null;
            RaisingSpeed = null;
            TurnoverRate = null;
            Amplitude = null;
            HighPrice = null;
            LowPrice = null;
            OpenPrice = null;
            LastClosePrice = null;
            TheOuter = null;
            InnerVol = null;
            TotalValue = null;
            CirculationValue = null;
            Rose7Day = null;
            Rose30Day = null;
        }

    }
}
