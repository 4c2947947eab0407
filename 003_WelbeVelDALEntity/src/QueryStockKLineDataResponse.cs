using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// API: 20000 股票历史数据.pdf
    /// 
    /// 描述查询股票K线数据的响应。
    /// </summary>
    public class QueryStockKLineDataResponse
    {
        /// <summary>
        /// 开始结束标志。
        /// 
        /// #Type Byte 00000000B = 最后包
        /// #Type Byte 00000001B = 第一包
        /// #Type Byte 00000010B = 用于更新
        /// #Type Byte 00000010B = 总包数 大于等于 3 则是 Push：具有反向性质
        /// 
        /// BB          用于 T+1 品种，更新系统短数据的标志（分线、5分钟线、60分钟线）
        /// AA          用于更新系统缓存的标志
        /// CCC         用于更新系统中长数据（返回 3 个以内）的标志
        /// DDDD        用于向现有系统中插入数据的标志
        /// GGGG        用于向现有系统中插入数据的标志，不进行更新通知
        /// 00000000 b 代表返回数据包大小
        /// totalposts 
        /// packageIndex:一个请求可能有多个数据响应包，
        /// packageIndex:表示包的序号。
        /// </summary>
        public byte PositionsFlag { get; set; }
        /// <summary>
        /// 数据项的总数目。
        /// </summary>
        public Int16 TotalItemCount { get; set; }
        /// <summary>
        /// 包 Id。
        /// </summary>
        public Int16 PackageId { get; set; }
        /// <summary>
        /// 当前包中数据项的数量。
        /// </summary>
        public Int16 ItemCount { get; set; }
        /// <summary>
        /// K线数据集合。
        /// </summary>
        public List<QueryStockKLineDataItem> kLines { get; set; }
    }
}
