/*
 * Models one numeric grid cell that raises change notifications for its value, rise/fall sign and
 * display text. Constructors fix the formatting options. SetCellValue, SetBaseValue and
 * SetDisplayFormat change state and each raises the same three notifications. RiseFall and Text
 * are recomputed on every read rather than cached.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace WelbeVel.Model
{
    /// <summary>
    /// 表格中的一个数值单元格：值、与基准值比较的涨跌、按格式显示的文字。
    /// 格式为"{0:#0.00}%"这类复合格式串，或行视图模型上给出小数位数的成员名（如"DecimalDigit"），
    /// 后者的位数由SetDisplayFormat设置。
    /// </summary>
    public class DataGridExCell : INotifyPropertyChanged
    {
        private readonly string format;
        private readonly string nullText;
        private readonly bool displaySign;
        private readonly bool formatAsLongNumber;
        /// <summary>
        /// Defaults to 2 and is used only by the fixed-point fallback in Text.
        /// </summary>
        private int decimalDigit = 2;

        /// <param name="baseValueProperty">行视图模型上提供基准值的成员名，如"BaseValue"；空串表示没有。</param>
        /// <param name="format">复合格式串，或提供小数位数的成员名。</param>
        /// <param name="riseFallMode">0不比较涨跌；1、2与基准值比较涨跌。</param>
        /// <param name="nullText">没有值时显示的文字。</param>
        /// <param name="displaySign">正数前显示"+"。</param>
        /// <param name="formatAsLongNumber">大数按万、亿显示。</param>
        public DataGridExCell(string baseValueProperty, string format, int riseFallMode, string nullText, bool displaySign, bool formatAsLongNumber)
        {
            BaseValueProperty = baseValueProperty;
            this.format = format;
            RiseFallMode = riseFallMode;
            this.nullText = nullText;
            this.displaySign = displaySign;
            this.formatAsLongNumber = formatAsLongNumber;
        }

        /// <summary>
        /// 以固定的基准值创建（如涨幅以0为基准）。
        /// </summary>
        public DataGridExCell(decimal? baseValue, string format, int riseFallMode, string nullText, bool displaySign, bool formatAsLongNumber)
            : this(string.Empty, format, riseFallMode, nullText, displaySign, formatAsLongNumber)
        {
            // BaseValueProperty is left empty here, so this cell holds its base value directly.
            BaseValue = baseValue;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string BaseValueProperty { get; }

        public int RiseFallMode { get; }

        /// <summary>
        /// 所属证券代码。
        /// </summary>
        public string Id { get; set; }

        public decimal? Value { get; private set; }

        public decimal? BaseValue { get; private set; }

        /// <summary>
        /// 涨为1，跌为-1，平或不比较为0。
        /// </summary>
        public int RiseFall => RiseFallMode == 0 || !Value.HasValue || !BaseValue.HasValue ? 0 : Math.Sign(Value.Value - BaseValue.Value);

        public string Text
        {
            get
            {
                // With no value, nullText is shown, or an empty string when nullText is null; no
                // sign or scaling is applied.
                if (!Value.HasValue)
                    return nullText ?? string.Empty;
                decimal value = Value.Value;
                // Branches are tried in order: hundred-million scaling, ten-thousand scaling, a
                // composite format starting with "{", then fixed-point digits. A member-name
                // format or a null format lands in the last branch.
                string text;
                // Scaling wins over the format. With formatAsLongNumber set, 123456789 shows as
                // 1.23亿 and 25000 as 2.50万. Without scaling and with 3 digits, 3.14159 shows as
                // 3.142.
                if (formatAsLongNumber && Math.Abs(value) >= 100000000m)
                    text = (value / 100000000m).ToString("0.00", CultureInfo.InvariantCulture) + "亿";
                else if (formatAsLongNumber && Math.Abs(value) >= 10000m)
                    text = (value / 10000m).ToString("0.00", CultureInfo.InvariantCulture) + "万";
                else if (format != null && format.StartsWith("{"))
                    text = string.Format(CultureInfo.InvariantCulture, format, value);
                else
                    text = value.ToString("F" + decimalDigit, CultureInfo.InvariantCulture);
                // The plus is added after formatting, so a scaled value reads +1.23亿. Zero gets no
                // sign, and negatives keep their own minus.
                return displaySign && value > 0 ? "+" + text : text;
            }
        }

        public void SetCellValue(string id, decimal? value)
        {
            Id = id;
            Value = value;
            // Notifications are raised even when the value is unchanged.
            OnChanged();
        }

        public void SetBaseValue(string id, decimal? baseValue)
        {
            Id = id;
            BaseValue = baseValue;
            OnChanged();
        }

        /// <summary>
        /// 以成员名为格式的单元格按此位数显示；复合格式串不受影响。
        /// </summary>
        public void SetDisplayFormat(int decimalDigit)
        {
            // Expects zero or more. The count becomes part of an F format, so 4 gives F4 and 1.5
            // shows as 1.5000.
            this.decimalDigit = decimalDigit;
            OnChanged();
        }

        public override string ToString()
        {
            return Text;
        }

        private void OnChanged()
        {
            // All three names are raised because RiseFall and Text derive from Value and BaseValue
            // and have no change events of their own.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(RiseFall)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
        }
    }
}
