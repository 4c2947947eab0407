using System;
using System.Linq;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// Request for the board quote list. RequestType picks what identifies the rows: 1 means by
    /// position, 2 means by StockCodeLst, and 3 means by BlockCode. FieldAttn is a bit mask that
    /// picks which QueryStockSHSZItem fields the server fills. The response echoes both MarketScope
    /// and FieldAttn, so replies can be matched to this request.
    /// </summary>
    public class QueryStockSHSZLstRequest
    {
        /// <summary>
        /// 请求类型。
        /// 
        /// #Type Int 1 = 按数据位置，2 = 按股票牌理 3 = 按板块代码。
        /// </summary>
        public int RequestType { get; set; }
        /// <summary>
        /// 市场范围。
        /// 如上海指数的范围为 #binary(100000000)。
        /// 还包含主板、 B 股、海峡两岸、创业板、香港股市、 权证、三版、期权板块。：
        /// 深A板( 0)
        /// 沪A板 (1) 
        /// 沪B板 (64) 
        /// 深B板 (128) 
        /// 中小板 (256)   
        /// 创业板 (512) 
        /// 三板市场 (1024) 
        /// 香港市场 (2048)
        /// 甲种债券 (4096) 
        /// 黄体债券 (8192)  
        /// 权证 (16384) 
        /// 认股权证 (32768) 
        /// 期权 (65536) 
        /// 纸黄金 (131072)
        /// #Type UInt16
        /// </summary>
        public ushort MarketScope { get; set; }
        /// <summary>
        /// 域属性。
        /// 
        /// #Type Int 类型名称 掩码常量 说明
        /// #Type Int 域属性 0x1 设置此标志为真表示返回股票代码。
        /// #Type Int 域属性 0x2 设置此标志为真表示返回股票名称。
        /// #Type Int 域属性 0x4 设置此标志为真表示返回个股与指数参与运算成交量。
        /// #Type Int 域属性 0x8 设置此标志为真单表示返回证券种类。
        /// #Type Int 域属性 0x10 设置此标志为真表示返回价格精度。
        /// #Type Int 域属性 0x20 设置此标志位真表示返回昨日收盘价。
        /// #Type Int 域属性 0x40 设置此标志位真表示返回开盘价。
        /// #Type Int 域属性 0x80 设置此标志位真表示返回最高价。
        /// #Type Int 域属性 0x100 设置此标志位真表示返回最低价。
        /// #Type Int 域属性 0x200 设置此标志位真表示返回最新价。
        /// #Type Int 域属性 0x400 设置此标志位真表示返回成交额。
        /// #Type Int 域属性 0x800 设置此标志位真表示返回指数成份股定义。
        /// #Type Int 域属性 0x1000 设置此标志位真表示返回量单位。
        /// #Type Int 域属性 0x2000 设置此标志位真表示返回成交量。
        /// #Type Int 域属性 0x4000 设置此标志位真表示返回内盘成交量。
        /// #Type Int 域属性 0x8000 设置此标志为真表示返回分笔成交量。
        /// #Type Int 域属性 0x10000 设置此标志位真表示返回量比。
        /// #Type Int 域属性 0x20000 设置此标志位真表示返回换手率。
        /// #Type Int 域属性 0x40000 设置此标志位真表示返回涨速。
        /// #Type Int 域属性 0x80000 设置此标志位真表示返回委托比。
        /// #Type Int 域属性 0x100000 设置此标志位真表示返回信息地雷数。
        /// #Type Int 域属性 0x200000 设置此标志位真表示返回 P/E（市盈率）。
        /// #Type Int 域属性 0x400000 设置此标志位真表示返回 P/B（市净率）。
        /// #Type Int 域属性 0x800000 设置此标志位真表示返回卖 1 价。
        /// #Type Int 域属性 0x1000000 设置此标志位真表示返回买 1 价。
        /// #Type Int 域属性 0x2000000 设置此标志位真表示返回 3日 涨幅。
        /// #Type Int 域属性 0x4000000 设置此标志位真表示返回 3日 换手。
        /// #Type Int 域属性 0x8000000 设置此标志位真表示返回 14 日涨幅。
        /// #Type Int 域属性 0x10000000 设置此标志为真表示返回 14 日换手。
        /// #Type Int 域属性 0x20000000 设置此标志位真表示返回 5日主力净量。
        /// #Type Int 域属性 0x40000000 设置此标志位真表示返回当日主力净量。
        /// #Type Int 域属性 0x80000000 设置此标志位真表示返回当日主力净额。
        /// #Type Int 域属性 0x100000000 设置此标志位真表示返回 3日主力净量。
        /// #Type Int 域属性 0x200000000 设置此标志位真表示返回 3日主力净额。
        /// #Type Int 域属性 0x400000000 设置此标志位真表示返回当前 5日起的 10 天内累计 5天超过记录 2000 万的主力净流量的个数。
        /// #Type Int 域属性 0x800000000 设置此标志位真表示返回 10日连红天数。
        /// Type Int 域属性 0x1000000000 设置此标志位真表示返回上交结算价。
        /// #Type Int 域属性 0x2000000000 设置此标志位真表示返回持仓量。
        /// </summary>
        public int FieldAttn { get; set; }
        /// <summary>
        /// 排序字段索引。
        /// 
        /// #Type Byte 0 = 默认排序 1 = 最新价 2 = 涨幅 3 = 成交量 4 = 成交额 5 = 成交额
        /// </summary>
        public byte SortFieldId { get; set; }
        /// <summary>
        ///  排序顺序
        /// #Type Byte 1 = 升序 2 = 降序
        /// </summary>
        public byte SortType { get; set; }
        /// <summary>
        /// 开始序号。
        /// 
        /// #Type Short
        /// </summary>
        public Int16 StartSeq { get; set; }
        /// <summary>
        /// 行数量。
        /// 
        /// #Type Short
        /// </summary>
        public Int16 RowCount { get; set; }
        /// <summary>
        /// 板块代码。
        /// 
        /// #Type VARCHAR(8)
        /// 命令项中: Type 为 3则为多个股票代码。
        /// 如果 RequestType 为 0 只使用此值。
        /// </summary>
        public string BlockCode { get; set; }
        /// <summary>
        /// 股票代码列表。
        /// 
        /// 命令中： Type 为 2则为多个股票代码。
        /// 如果 RequestType 为 0 只使用此值。
        /// #Type VARCHAR(8)
        /// </summary>
        public string[] StockCodeLst { get; set; }
        /// <summary>
        /// 港股类别标识。
        /// # 2014-11-11
        /// # 1：港股 香港 + 中华
        /// # 2：香港
        /// # 3：中华
        /// 
        /// #Type Short
        /// </summary>
        public Int16 HKAMType { get; set; }
        /// <summary>
        /// 多市场选择类型。
        /// 
        ///#Type Byte 多市场选择类型:
        ///#Type 0 -- 沪深 A 股
        ///#Type 1 -- A 股串+B 股                   ///#Type 2 -- 所有品种
        ///#Type 3 -- 移动版类型（最多一页 10 条）
        /// </summary>
        public byte MultiMarketType { get; set; }

        /// <summary>
        /// Log text for the request.
        /// </summary>
        public string Obj2String()
        {
            // string.Join throws on a null array, so a missing code list becomes an empty string.
            var codes = StockCodeLst == null ? "" : string.Join(",", this.StockCodeLst);
            // FieldAttn is cast to uint so that a mask with bit 31 set prints as positive. For
            // example, -2147483648 prints as 2147483648.
            return string.Format(@"RequestType:{0},MarketScope:{1},FieldAttn:{2},SortFieldId:{3},SortType:{4},StartSeq:{5},RowCount:{6},BlockCode:{7},Codes:{8}",
                 this.RequestType,
                 this.MarketScope,
                 (uint)this.FieldAttn,
                 this.SortFieldId,
                 this.SortType,
                 this.StartSeq,
                 this.RowCount,
                 this.BlockCode,
                 codes
                 );
        }
    }
}
