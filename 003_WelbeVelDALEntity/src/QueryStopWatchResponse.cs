using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询自选股的响应。
    /// </summary>
    public class QueryStopWatchResponse
    {
        /// <summary>
        /// 扩展块长度。
        /// 
        /// #Type Short
        /// </summary>
        public Int16 Lengthening { get;set; }
        /// <summary>
        /// 原块长度。
        /// 
        /// #Type Integer
        /// </summary>
        public Int32 OriginalLength { get; set; }
        /// <summary>
        /// 预留。
        /// 
        /// #Type Integer
        /// </summary>
        public Int32 Crc { get; set; }
        /// <summary>
        /// 块记录数。
        /// 
        /// #Type Short
        /// </summary>
        public Int16 Count { get; set; }
        /// <summary>
        /// 自选股集合。
        /// </summary>
        public List<StopWatchItems> items { get; set; }
    }
}
