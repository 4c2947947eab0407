/*
 * Read when DataGridExControl auto-generates a column; without it the column keeps the grid's
 * default sortability.
 */
using System;

namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 用户能否点列头排序。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnCanUserSortAttribute : Attribute
    {
        public ColumnCanUserSortAttribute(bool canUserSort)
        {
            CanUserSort = canUserSort;
        }

        public bool CanUserSort { get; }
    }
}
