/*
 * DataGridExControl parses Width with DataGridLengthConverter in the invariant culture, so "80",
 * "Auto" or "2*" work, and unparsable text throws during column generation.
 */
using System;

namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 列宽（与DataGridLength的写法相同，如"80"）。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnWidthAttribute : Attribute
    {
        public ColumnWidthAttribute(string width)
        {
            Width = width;
        }

        public string Width { get; }
    }
}
