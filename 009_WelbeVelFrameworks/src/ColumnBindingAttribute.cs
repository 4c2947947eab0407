using System;

namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 单元格的显示格式：格式串或给出小数位数的成员、空值文字、正数带"+"、大数按万亿显示。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnBindingAttribute : Attribute
    {
        public string DecimalDigitMemberPath { get; set; }

        public string NullText { get; set; }

        /// <summary>
        /// The grid skips this for DataGridExCell properties, because their column binds to the
        /// Text string.
        /// </summary>
        public string StringFormat { get; set; }

        public bool DisplaySign { get; set; }

        public bool FormatAsLongNumber { get; set; }
    }
}
