using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询历史债券成交请求对象
    /// </summary>
    public class QueryHistoryBondVolumeRequest
    {
        /// <summary>
        /// 获取或设置 - 方式（0-成交；1-点击；2-匹配；3-意向；...）
        /// </summary>
        public Byte Trading { get; set; }
        /// <summary>
        /// 获取或设置 - 属性
        /// </summary>
        public Int16 Property { get; set; }
        /// <summary>
        /// 获取或设置 - 启始行
        /// </summary>
        public Int32 StartRow { get; set; }
        /// <summary>
        /// 获取或设置 - 请求数
        /// </summary>
        public Int32 Numb { get; set; }
        /// <summary>
        /// 获取或设置 - 证券代码
        /// </summary>
        public String StockLabel { get; set; }
        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <returns></returns>
        public String Obj2String()
        {
            // Property is cast to UInt16 so that flags in bit 15 print as an unsigned value. For
            // example, 0x8000 gives 32768, not -32768. StockLabel is written as "StockCode", not
            // under its property name.
            return String.Format("StockCode:{0},Trading:{1},Property:{2},StartRow:{3},Numb:{4}", StockLabel, Trading, (UInt16)Property, StartRow, Numb);
        }
    }
}
