using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述股票恢复权重数据的响应。
    /// </summary>
    public class QueryStockXRDataResponse
    {
        /// <summary>
        /// 复权数据集合。
        /// </summary>
        public List<QueryStockXRDataItem> XRDatas { get; set; }
    }
}
