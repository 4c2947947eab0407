/*
 * Marks a number column for rise/fall colouring; the parameterless constructor leaves Highlights
 * at its zero member, Foreground_Background, and BaseValueMemberPath null, meaning comparison
 * against 0.
 */
using System;

namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 数值按与基准值（BaseValueMemberPath，缺省为0）比较的涨跌着色。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnNumberRiseFallAttribute : Attribute
    {
        public ColumnNumberRiseFallAttribute()
        {
        }

        public ColumnNumberRiseFallAttribute(DataGridCellNumberRiseFallHighlights highlights)
        {
            Highlights = highlights;
        }

        public DataGridCellNumberRiseFallHighlights Highlights { get; set; }

        public string BaseValueMemberPath { get; set; }

        public string IDMemberPath { get; set; }
    }
}
