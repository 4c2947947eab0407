using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述股票恢复权重数据的请求。
    /// </summary>
    public class QueryStockXRDataRequest
    {
        /// <summary>
        /// 股票代码。
        /// 
        /// #Type Varchar(8)
        /// </summary>
        public string StockLabel { get; set; }
        /// <summary>
        /// 权标志。
        /// 
        /// 业务要求：股票价格的精度为 0.01， Multiplier（ 2 个 Byte）与 Addend（ 4 个 Byte）的计算公式为：
        /// 前复权： 真实价格 =(缩小价格-Addend)/Multiplier*0.01
        /// 后复权： 真实价格 = 缩小价格* Multiplier *0.01+Addend
        /// 
        /// #Type Byte
        /// </summary>
        public byte XRFlag { get; set; }
    }
}
