/*
 * Holds a cell's foreground resource key and alignments; both shorter constructors chain to the
 * full one, so the defaults are a null key, vertical centre and right alignment.
 */
using System;
using System.Windows;

namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 单元格的前景色资源键与对齐方式。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnCellAttribute : Attribute
    {
        public ColumnCellAttribute()
            : this(null, VerticalAlignment.Center, HorizontalAlignment.Right)
        {
        }

        public ColumnCellAttribute(HorizontalAlignment horizontalAlignment)
            : this(null, VerticalAlignment.Center, horizontalAlignment)
        {
        }

        public ColumnCellAttribute(string foregroundKey, VerticalAlignment verticalAlignment, HorizontalAlignment horizontalAlignment)
        {
            ForegroundKey = foregroundKey;
            VerticalAlignment = verticalAlignment;
            HorizontalAlignment = horizontalAlignment;
        }

        /// <summary>
        /// Only ForegroundKey has a setter, so it alone can be given as a named argument in
        /// attribute syntax; the alignments come only through constructors.
        /// </summary>
        public string ForegroundKey { get; set; }

        public VerticalAlignment VerticalAlignment { get; }

        public HorizontalAlignment HorizontalAlignment { get; }
    }
}
