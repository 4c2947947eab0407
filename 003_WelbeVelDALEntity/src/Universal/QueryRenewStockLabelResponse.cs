using System;

namespace WelbeVel.DAL.Entity.Universal
{
    /// <summary>
    /// 换标查询返回数据实体 c_0321-0325、2681   01427 (_sz1, _sh1),
    /// </summary>
    public class QueryRenewStockLabelResponse
    {
        /// <summary>
        /// 新股票代码
        /// </summary>
        public string NewStockLabel { get; set; }

        /// <summary>
        /// 股票上市时间
        /// </summary>
        public DateTime? ListingDate { get; set; }
    }
}
