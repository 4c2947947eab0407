using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询债券报价请求对象
    /// </summary>
    public class QueryBondDeclarationFormsRequest
    {
        /// <summary>
        /// 获取或设置 - 方式（0-成交；1-询价；2-报价）
        /// </summary>
        public Byte Way { get; set; }
        /// <summary>
        /// 获取或设置 - 属性
        /// </summary>
        public Int16 RequestMark { get; set; }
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
        public String Stocklabel { get; set; }

        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <returns></returns>
        public String Obj2String()
        {
            // RequestMark is cast to UInt16 so a mask with the top bit set prints as its bit
            // pattern, not a negative number. For example, 0x8000 prints as 32768 instead of
            // -32768, in the default unchecked context.
            return String.Format("StockCode:{0},TradeType:{1},FiledAuth:{2},StartRow:{3},Numb:{4}", Stocklabel, Way, (UInt16)RequestMark, StartRow, Numb);
        }
    }
}
