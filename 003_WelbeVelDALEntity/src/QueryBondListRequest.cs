using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询债券列表请求对象
    /// </summary>
    public class QueryBondListRequest
    {
        /// <summary>
        /// 获取或设置 - 市场代码(若为0则请求不分市场,只能向权证服务器请求;市场代码只能取1、2、5)：1为深圳；2为上证；5为北京        
        /// </summary>
        public Int16 MarketCode { get; set; }
        /// <summary>
        /// 获取或设置 - 请求队列起始位置
        /// </summary>
        public Int32 StartSeq { get; set; }
        /// <summary>
        /// 获取或设置 - 列表大小，RowCount不能大于256，服务器端也有相应限制，暂定不大于256。
        /// </summary>
        public Int32 RowCount { get; set; }
        /// <summary>
        /// 获取或设置 - 请求列表类型：0:现货列表；1:飘红列表；2:一阶阶梯（备用应答格式）；3:二阶阶梯；4:三阶阶梯；5:首日非飘红列表；6:首日一字板列表；7:行情成交量维度国债列表
        /// </summary>
        public Byte ListType { get; set; }
        /// <summary>
        /// 获取或设置 - 排序域 // 0  证券名称
        /// </summary>
        public Byte SortFieldId { get; set; }
        /// <summary>
        /// 获取或设置 - 排序类型 1  BSF_SORT_LOWER_LETTER  0  BSF_SORT_UPPER_LEETER
        /// </summary>
        public Byte SortType { get; set; }
        /// <summary>
        /// 获取或设置 - 证券属性
        /// </summary>
        public Int64 RequestMark { get; set; }

        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <returns></returns>
        public String Obj2String()
        {
            // The labels here differ from the property names: MarketCode is written as "Market"
            // and RequestMark as "FieldAtth". Anything searching these strings must use the labels
            // as written. RequestMark is cast to UInt64, so a mask with bit 63 set prints as its
            // unsigned bit pattern instead of a negative Int64.
            return String.Format("Market:{0},StartSeq:{1},RowCount:{2},ListType:{3},SortFieldId:{4},SortType:{5},FieldAtth:{6}", MarketCode, StartSeq, RowCount, ListType, SortFieldId, SortType, (UInt64)RequestMark);
        }
    }
}
