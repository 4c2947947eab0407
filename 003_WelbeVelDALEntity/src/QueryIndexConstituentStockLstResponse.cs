using WelbeVel.Model;
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// Paged, sorted request for an index's constituents; StartSeq is zero-based and RowCount is
    /// the page size.
    /// </summary>
    public class QueryIndexConstituentStockLstRequest
    {
       


        /// <summary>
        /// 指数系列类型。可能取值为：1-华证系列指数，10-国证系列指数15-申万行业系列指数（合并中证）18-万得行业系列指数28-中证行业系列指数35-期货相关指数36-港股相关指数37-基金相关指数38-美股相关指数50-期权相关指数
        /// </summary>
        public Int32 ListType { get; set; }
        /// <summary>
        /// 选项开关，本质是个数组，用按bit位方式用来选择客户端要订阅的成份股指标，如89填充数组中的第0位和第3位填充发送数值为89，如89填充数组中的第0位和第3位，数组表述为{1,0,0,1,0,0,0,0.....0}
        /// </summary>
        public Int64 FieldAttn { get; set; }
        /// <summary>
        /// 起始位置，下标从0开始
        /// </summary>
        public Int32 StartSeq { get; set; }
        /// <summary>
        /// 请求成份股数量
        /// </summary>
        public Int32 RowCount { get; set; }
        /// <summary>
        /// 排序字段
        /// </summary>
        public byte SortFieldId { get; set; }

        /// <summary>
        /// 0 - 升序,1- 降序
        /// </summary>
        public byte SortType { get; set; }
        /// <summary>
        /// 指数代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Builds a one-line text of every field, in the fixed order ListType, FieldAttn, StartSeq,
        /// RowCount, SortFieldId, SortType, Code. A null Code prints as empty text.
        /// </summary>
        public string Obj2String()
        {
            // Interpolated string; numeric fields use the current culture's default formatting.
            return $"ListType:{ListType},FieldAttn:{FieldAttn},StartSeq:{StartSeq},RowCount:{RowCount},SortFieldId:{SortFieldId},SortType:{SortType},Code:{Code}";
        }
    }
    /// <summary>
    /// 查询指数成份股列表
    /// </summary>
    public class QueryIndexConstituentStockLstResponse
    {
        /// <summary>
        /// 市场类型，取值： 
        /// 0 - topfenBase.TopfenMarketScope.支持美股港股代码
        /// 1 - topfenBase.TopfenMarketScope.仅A股代码
        /// 2 - topfenBase.TopfenMarketScope.供美股港股代码
        /// </summary>
        public Int32 MarketScope { get; set; }
        /// <summary>
        /// 系统指标订阅标记
        /// </summary>
        public Int64 FieldAttn { get; set; }
        /// <summary>
        /// 发布的股票代码数量
        /// </summary>
        public Int32 TotalRowCount { get; set; }
        /// <summary>
        /// 发送的股票代码数量（客户端的请求数量和和该值，不能超过Field_Max_StkCount）
        /// </summary>
        public Int32 RowCount { get; set; }
        /// <summary>
        /// 指数成份股信息
        /// </summary>
        public List<QueryIndexStockItem> IndexStockList { get; set; }
    }
    /// <summary>
    /// 成份股信息
    /// </summary>
    public class QueryIndexStockItem
    {
        /// <summary>
        /// 商品代码
        /// </summary>
        public string StockLabel { get; set; }
        /// <summary>
        /// 商品中文名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 最小成交量 与实际值的比值，行情服务入队时就已经处理为实际大小
        /// </summary>
        public Int16 VolUnit { get; set; }
        /// <summary>
        ///  交易价格的精度，应用层提供的价格值实际值和保存在数据结构上的值的比值 ，10次方 
        /// </summary>
        public byte PriceDigit { get; set; }
        /// <summary>
        /// 产品品种
        /// </summary>
        public byte StockType { get; set; }
        /// <summary>
        /// 最新成交价
        /// </summary>
        public int NewPrice { get; set; }
        /// <summary>
        /// 最后收盘价
        /// </summary>
        public int LastClosePrice { get; set; }
        /// <summary>
        /// 开盘价,如果当日开盘集合竞价未成交，开盘价为0
        /// </summary>
        public int OpenPrice { get; set; }
        /// <summary>
        /// 最高价
        /// </summary>
        public int HighPrice { get; set; }
        /// <summary>
        /// 最低价
        /// </summary>
        public int LowPrice { get; set; }
        /// <summary>
        /// 最新成交的总量 / 1000万
        /// </summary>
        public uint NewTickVol { get; set; }
        /// <summary>
        /// 成交的总量 / 1000万
        /// </summary>
        public uint Volume { get; set; }

        /// <summary>
        /// 成交的总金额 / 1000万
        /// </summary>
        public int Amount { get; set; }
        /// <summary>
        /// 量比 PrintFloatVal()
        /// </summary>
        public Int16 VolPercentage { get; set; }
        /// <summary>
        /// 换手率 PrintFloatVal()
        /// </summary>
        public Int16 TurnoverRate { get; set; }
        /// <summary>
        /// 涨速 PrintFloatVal()
        /// </summary>
        public Int16 RaisingSpeed { get; set; }
        /// <summary>
        /// 委比 PrintFloatVal()
        /// </summary>
        public Int16 EntrustPercentage { get; set; }
        /// <summary>
        /// 市盈率 PrintFloatVal()
        /// </summary>
        public int PE { get; set; }
        /// <summary>
        /// 市净率 PrintFloatVal()
        /// </summary>
        public int PB { get; set; }
        /// <summary>
        /// 流通股本
        /// </summary>
        public uint FloatIssued { get; set; }
        /// <summary>
        /// 总股本
        /// </summary>
        public uint TotalIssued { get; set; }

        /// <summary>
        /// DDX
        /// </summary>
        public Int16 DDXToDay { get; set; }
        /// <summary>
        /// DDY
        /// </summary>
        public Int16 DDYToDay { get; set; }
        /// <summary>
        /// DDZ
        /// </summary>
        public Int32 DDZToDay { get; set; }
        /// <summary>
        /// 今日资金流入
        /// </summary>
        public uint FundsFlowInToday { get; set; }
        /// <summary>
        /// 今日资金流出
        /// </summary>
        public uint FundsFlowOutToday { get; set; }
        /// <summary>
        /// 10日主力净流入连续为正天数，第0bit - 第7bit 10日主力净流入连续为正天数 ，第8bit 填充标记：1为资金流向数据准备完全，0为未准备
        /// </summary>
        public byte DDX10DayContinuousRedDayCount { get; set; }
        /// <summary>
        /// 最新主力资金
        /// </summary>
        public long ZQKZBJ { get; set; }
        /// <summary>
        /// 价格7日
        /// </summary>
        public Int32 ClosePrice7Day { get; set; }
        /// <summary>
        /// 价格30日
        /// </summary>
        public Int32 ClosePrice30Day { get; set; }
        /// <summary>
        /// 价格90日
        /// </summary>
        public Int32 ClosePrice90Day { get; set; }
        /// <summary>
        /// 年初至今价格
        /// </summary>
        public Int32 AnnualClosePrice { get; set; }

        /// <summary>
        /// 历史数据年限
        /// </summary>
        public Int16 NumberOfYears { get; set; }

        /// <summary>
        /// 历史年限数据
        /// </summary>
        public List<DataYear> DataYears { get; set; }

        /// <summary>
        /// 1年数据标识
        /// </summary>
        public byte DataMarker1Year { get; set; }

        /// <summary>
        /// 1年夏普比
        /// </summary>
        public decimal SharpRatio1Year { get; set; }
        /// <summary>
        /// 1年恐慌指数
        /// </summary>
        public decimal VIX1Year { get; set; }
        /// <summary>
        /// 1年收益率
        /// </summary>
        public decimal Yield1Year { get; set; }
        /// <summary>
        /// 1年收盘价
        /// </summary>
        public decimal ClosePrice1Year { get; set; }

        /// <summary>
        /// 3年数据标识
        /// </summary>
        public byte DataMarker3Year { get; set; }
        /// <summary>
        /// 3年夏普比
        /// </summary>
        public decimal SharpRatio3Year { get; set; }
        /// <summary>
        /// 3年恐慌指数
        /// </summary>
        public decimal VIX3Year { get; set; }
        /// <summary>
        /// 3年收益率
        /// </summary>
        public decimal Yield3Year { get; set; }
        /// <summary>
        /// 3年收盘价
        /// </summary>
        public decimal ClosePrice3Year { get; set; }


        /// <summary>
        /// 5年数据标识
        /// </summary>
        public byte DataMarker5Year { get; set; }
        /// <summary>
        /// 5年夏普比
        /// </summary>
        public decimal SharpRatio5Year { get; set; }
        /// <summary>
        /// 5年恐慌指数
        /// </summary>
        public decimal VIX5Year { get; set; }
        /// <summary>
        /// 5年收益率
        /// </summary>
        public decimal Yield5Year { get; set; }
        /// <summary>
        /// 5年收盘价
        /// </summary>
        public decimal ClosePrice5Year { get; set; }


        /// <summary>
        /// 10年数据标识
        /// </summary>
        public byte DataMarker10Year { get; set; }
        /// <summary>
        /// 10年夏普比
        /// </summary>
        public decimal SharpRatio10Year { get; set; }
        /// <summary>
        /// 10年恐慌指数
        /// </summary>
        public decimal VIX10Year { get; set; }
        /// <summary>
        /// 10年收益率
        /// </summary>
        public decimal Yield10Year { get; set; }
        /// <summary>
        /// 10年收盘价
        /// </summary>
        public decimal ClosePrice10Year { get; set; }


        /// <summary>
        /// 上市以来数据标识
        /// </summary>
        public byte DataMarkerSinceListing { get; set; }
        /// <summary>
        /// 上市以来夏普比
        /// </summary>
        public decimal SharpRatioSinceListing { get; set; }
        /// <summary>
        /// 上市以来恐慌指数
        /// </summary>
        public decimal VIXSinceListing { get; set; }
        /// <summary>
        /// 上市以来收益率
        /// </summary>
        public decimal YieldSinceListing { get; set; }
        /// <summary>
        /// 上市以来收盘价
        /// </summary>
        public int ListingPrice { get; set; }

        /// <summary>
        /// 业绩EPS(TTM)
        /// </summary>
        public decimal FNTTM { get; set; }

        /// <summary>
        /// PE(历史平均值)
        /// </summary>
        public decimal PE_HistoricalAverage { get; set; }

        /// <summary>
        /// PE(分位点)
        /// </summary>
        public decimal PE_Percentile { get; set; }

        /// <summary>
        /// 较近历史低分位点(近3月平均)
        /// </summary>
        public decimal JLLSD_Fall { get; set; }

        /// <summary>
        /// 较近历史高分位点(近3月平均)
        /// </summary>
        public decimal JLLSD_Rise { get; set; }

        /// <summary>
        /// PE下跌平均天数
        /// </summary>
        public decimal PE_DownAverageDay { get; set; }

        /// <summary>
        /// PE上涨平均天数
        /// </summary>
        public decimal PE_UPAverageDay { get; set; }

        /// <summary>
        /// PB(TTM)
        /// </summary>
        public decimal PB_TTM { get; set; }

        /// <summary>
        /// PB(历史平均值)
        /// </summary>
        public decimal PB_HistoricalAverage { get; set; }

        /// <summary>
        /// PB(分位点)
        /// </summary>
        public decimal PB_Percentile { get; set; }
    }
}
