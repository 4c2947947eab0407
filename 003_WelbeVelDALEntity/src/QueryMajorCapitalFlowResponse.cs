using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 多空对比走势及资金流向走势图数据
    /// </summary>
    public class QueryMajorCapitalFlowResponse
    {
        /// <summary>
        /// 资金流向走势图日期
        /// </summary>
        public Int32 DateTime { get; set; }

        /// <summary>
        /// 资金总净流入
        /// </summary>
        public Int64 Capital { get; set; }
    }
}
