using System;

namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 该属性不生成表格列。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnIgnoreAttribute : Attribute
    {
    }
}
