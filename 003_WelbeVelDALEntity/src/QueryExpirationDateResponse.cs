using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 期权到期日查询响应对象
    /// </summary>
    public class QueryExpirationDateResponse
    {
        /// <summary>
        /// 获取或设置 - 行权日的总数
        /// </summary>
        public Int16 ExerciseDaysNumb { get; set; }
        /// <summary>
        /// 获取或设置 - 期权到期日列表
        /// </summary>
        public List<ExpirationDateItem> ExpirationDateItems { get; set; }
    }
}
