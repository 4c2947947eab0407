using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 期权到期日项
    /// </summary>
    public class ExpirationDateItem
    {
        /// <summary>
        /// 获取或设置 - 行权日
        /// </summary>
        public Int32 ExerciseDate { get; set; }
    }
}
