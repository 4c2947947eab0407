using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询股票名称的请求。
    /// </summary>
    public class QueryStockNameRequest
    {
        /// <summary>
        /// 市场范围。
        /// 
        /// 深A板: 0
        /// 沪A板: 1
        /// 沪B板: 64
        /// 深B板: 128
        /// 中小板: 256
        /// 创业板: 512
        /// 三板市场: 1024
        /// 香港市场: 2048
        /// 
        /// #Type UInt16 
        /// </summary>
        public ushort MarketScope { get; set; }
        /// <summary>
        /// 排序字段索引。
        /// 
        /// #Type Byte 0 = 默认排序 1 = 最新价 2 = 涨幅 3 = 成交量 4 = 成交额 5 = 成交额 
        /// </summary>
        public byte SortFieldId { get; set; }
        /// <summary>
        /// 排序顺序。
        /// 
        /// #Type Byte 1 = 升序 2 = 降序
        /// </summary>
        public byte SortType { get; set; }
        /// <summary>
        /// 起始序号。
        /// 
        /// #Type Int16
        /// </summary>
        public Int16 StartSeq { get; set; }
        /// <summary>
        /// 行数量。
        /// 
        /// #Type Int16
        /// </summary>
        public Int16 RowCount { get; set; }
        /// <summary>
        /// 板块代码。
        /// 
        /// #Type Varchar(8)
        /// </summary>
        public string BlockLabel { get; set; }

        /// <summary>
        /// Log text for a stock name request. A null BlockLabel prints as empty.
        /// </summary>
        public string Obj2String()
        {
            // This initial value is always overwritten below.
            string result = string.Empty;

            // MarketScope is printed as the combined number, for example 1|256 prints as 257.
            result = string.Format("MarketScope:{0},SortFieldId:{1},SortType:{2},StartSeq:{3},RowCount:{4},BlockLabel:{5}",                
                 this.MarketScope ,
                 this.SortFieldId,
                 this.SortType,
                 this.StartSeq,
                 this.RowCount,
                 this.BlockLabel
                );

            // Never null, because string.Format always returns a string.
            return result;
        }
    }
}
