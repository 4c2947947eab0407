/*
 * Fixes a header's horizontal alignment through its only constructor; being get-only, the value
 * cannot change afterwards.
 */
using System;
using System.Windows;

namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 列头的对齐方式。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnHeaderAttribute : Attribute
    {
        public ColumnHeaderAttribute(HorizontalAlignment horizontalAlignment)
        {
            HorizontalAlignment = horizontalAlignment;
        }

        public HorizontalAlignment HorizontalAlignment { get; }
    }
}
