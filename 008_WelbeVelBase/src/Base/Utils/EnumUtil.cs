/*
 * Exposes the enum description lookup as a plain static call that delegates to the GetDescription
 * extension method.
 */
using System;

namespace WelbeVel.Base.Utils
{
    /// <summary>
    /// 枚举工具。
    /// </summary>
    public static class EnumUtil
    {
        /// <summary>
        /// 枚举值的Description特性，没有时为枚举名。
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            return value.GetDescription();
        }
    }
}
