using System;

namespace WelbeVel.DAL.Entity
{
    public class QueryStockSHSZItem
    {
        /// <summary>
        /// 序号
        /// </summary>
        public Int32 Seq { get; set; }
        /// <summary>
        /// 股票代码。
        /// 
        /// #Type Varchar(8)
        /// </summary>
        public string StockLabel { get;  set; }
        /// <summary>
        /// 股票名称。
        /// 
        /// #Type Varchar(20)
        /// </summary>
        public string StockName { get;  set; }
        /// <summary>
        /// 证券种类。
        /// #Type Byte 1 = 深A板 
        /// #Type Byte 2 = 沪A板 
        /// #Type Byte 3 = 沪B板 
        /// #Type Byte 4 = 深B板 
        /// #Type Byte 5 = 中小板 
        /// #Type Byte 6 = 创业板 
        /// #Type Byte 7 = 三板市场 
        /// #Type Byte 8 = 香港市场
        /// </summary>
        public byte StockType { get;  set; }
        /// <summary>
        /// 价格精度。
        /// 如显示值是764,表示价值是7.64,值为457,表节为 4.57
        /// 
        /// #Type Byte
        /// </summary>
        public byte PriceDigit { get;  set; }
        /// <summary>
        /// 最新价。
        /// 上日收盘价。
        /// 
        /// #Type Integer
        /// </summary>
        public int LastClosePrice { get;  set; }
        ///<summary>
        ///开盘价。
        ///
        /// #Type Integer
        ///</summary>
        public int OpenPrice { get;  set; }
        /// <summary>
        /// 最高价。
        /// 
        /// #Type Integer
        /// </summary>
        public int HighPrice { get;  set; }

        /// <summary>
        /// 最低价。
        /// 
        /// #Type Integer
        /// </summary>
        public int LowPrice { get;  set; }
        ///<summary>
        ///最新价。
        ///
        ///#Type Integer
        ///</summary>
        public int NewPrice { get;  set; }

        /// <summary>
        /// 成交额。
        /// 
        /// #Type AUTO_INCREMENT 扩大10倍 ,甲种债券和黄体债券 记录实際值， 期权，千元扩大10000倍
        /// </summary>
        public uint Amount { get; set; }
        /// <summary>
        /// 指数成份股定义。
        /// 
        /// #Type Short
        /// </summary>
        public Int16 IndexConstituentStockId { get;  set; }
        /// <summary>
        /// 量单位。
        /// 
        /// B股：（100） 
        /// A股：（100） 
        /// 甲种债券：（10000） 
        /// 黄体债券：（10000） 
        /// 权证：（10000） 
        /// 认股权证：（10000） 
        /// #Type Short
        /// </summary>
        public Int16 VolUnit { get;  set; }
        /// <summary>
        /// 成交量。
        /// 个股与指数成交量精度统一为股
        /// #Type AUTO_INCREMENT 
        /// </summary>
        public uint Volume { get;  set; }
        /// <summary>
        /// 内盘成交量。
        /// 
        /// #Type AUTO_INCREMENT 
        /// </summary>
        public uint InnerVol { get;  set; }
        /// <summary>
        /// 分笔成交量。
        /// 
        /// #Type AUTO_INCREMENT 
        /// </summary>
        public uint NewTickVol { get;  set; }
        /// <summary>
        /// 量比。
        /// 假设30日涨幅为 122 ，标示 1.22；-102 表示 -1.02
        /// 
        /// #Type Short
        /// </summary>
        public Int16 VolPercentage { get;  set; }
        /// <summary>
        /// 换手率。
        /// 假设30日换手率(访问日期减 VIEWDAY)
        /// 
        /// #Type Short
        /// </summary>
        public Int16 TurnoverRate { get;  set; }
        /// <summary>
        /// 涨速。
        /// 
        /// #Type Short
        /// </summary>
        public Int16 RaisingSpeed { get;  set; }
        /// <summary>
        /// 委托比。
        /// 
        /// #Type Short
        /// </summary>
        public Int16 EntrustPercentage { get;  set; }
        /// <summary>
        /// 信息地雷数。
        /// 
        /// #Type Byte
        /// #Type Server Get WebCom 0.85，标示 0.85
        /// </summary>
        public byte AnnouncementCount { get;  set; }
        /// <summary>
        /// P/E（市盈率）。
        /// 
        /// #Type Integer
        /// </summary>
        public int PE { get;  set; }
        /// <summary>
        /// P/B（市净率）。
        /// 
        /// #Type Integer
        /// </summary>
        public int PB { get;  set; }
        /// <summary>
        /// 卖1价。
        /// 
        /// #Type Integer
        /// </summary>
        public int Sell1 { get;  set; }
        /// <summary>
        /// 买1价。
        /// 
        /// #Type Integer
        /// </summary>
        public int Buy1 { get;  set; }
        /// <summary>
        /// 7日涨幅。
        /// 假设 Rose7Day 为1234 ,标示 12.34 ； -123 标示 -1.23 """
        /// 
        /// #Type Integer
        /// </summary>
        public int Rose7Day { get;  set; }
        /// <summary>
        /// 7日换手。
        /// 假设 7日涨幅 为1234 ,标示 12.34% ；-123 表示 -1.23 %
        /// 
        /// #Type Integer
        /// </summary>
        public int Turnover7Day { get;  set; }
        /// <summary>
        /// 30日涨幅。
        /// 假设 30日涨幅 为1234 ,标示 12.34% ；-123 表示 -1.23 %
        /// 
        /// #Type Integer
        /// </summary>
        public int Rose30Day { get;  set; }
        /// <summary>
        /// 30日换手。
        /// 假设 30日换手率为1234 ,标示 12.34 ；-123 标示 -1.23
        /// 
        /// #Type Integer
        /// </summary>
        public int Turnover30Day { get;  set; }
        /// <summary>
        /// 5日主力净量。
        /// 
        /// #Type Short
        /// </summary>
        public Int16 DDXToDay { get;  set; }
        /// <summary>
        /// 当日主力净量。
        /// 
        /// #Type Short
        /// </summary>
        public Int16 DDYToDay { get;  set; }
        /// <summary>
        /// 当日主力净额。
        /// 
        /// #Type Integer
        /// </summary>
        public int DDZToDay { get;  set; }
        /// <summary>
        /// 3日主力净量。
        /// 
        /// #Type Integer
        /// </summary>
        public int DDX60Day { get;  set; }
        /// <summary>
        /// 3日主力净额。
        /// 
        /// #Type Integer
        /// </summary>
        public int DDY60Day { get;  set; }
        /// <summary>
        /// 10日连红天数。
        /// 
        /// #Type Byte
        /// </summary>
        public byte DDX10DayRedDayCount { get;  set; }
        /// <summary>
        /// 10日内资金流入。
        /// 
        /// #Type Byte
        /// </summary>
        public byte DDX10DayContinuousRedDayCount { get;  set; }
        /// <summary>
        /// 当日公式总资金流入。
        /// 
        /// #Type AUTO_INCREMENT 
        /// </summary>
        public uint FundsFlowInToday { get;  set; }
        /// <summary>
        /// 当日资金公式流出。
        /// 
        /// #Type AUTO_INCREMENT 
        /// </summary>
        public uint FundsFlowOutToday { get;  set; }
        /// <summary>
        /// 5日资金公式流入。
        /// 
        /// #Type AUTO_INCREMENT 
        /// </summary>
        public uint FundsFlowIn5Day { get;  set; }
        /// <summary>
        /// 5日资金公式流出。
        /// 
        /// #Type AUTO_INCREMENT 
        /// </summary>
        public uint FundsFlowOut5Day { get;  set; }
        /// <summary>
        /// 5日资金公式总额。
        /// 
        /// #Type AUTO_INCREMENT 
        /// </summary>
        public uint FundsAmount5Day { get;  set; }
        /// <summary>
        /// 30日资金公式流入。
        /// 
        /// #Type AUTO_INCREMENT 
        /// </summary>
        public uint FundsFlowIn30Day { get;  set; }
        /// <summary>
        /// 30日资金公式流出。
        /// 
        /// #Type AUTO_INCREMENT 
        /// </summary>
        public uint FundsFlowOut30Day { get;  set; }
        /// <summary>
        /// 30日资金公式总额。
        /// 
        /// #Type AUTO_INCREMENT 
        /// </summary>
        public uint FundsAmount30Day { get;  set; }
        /// <summary>
        /// 上交结算价。
        /// 
        /// #Type Integer 期货
        /// </summary>
        public int LastSettlementPrice { get;  set; }
        /// <summary>
        /// 上场持仓量。
        /// 
        /// #Type AUTO_INCREMENT 期货
        /// </summary>
        public uint LastPosition { get;  set; }
        /// <summary>
        /// 持仓量。
        /// 
        /// #Type AUTO_INCREMENT 期货
        /// </summary>
        public uint Position { get;  set; }
        /// <summary>
        /// 今日结算价。
        /// 
        /// #Type Integer 期货
        /// </summary>
        public int SettlePrice { get;  set; }
        /// <summary>
        /// 机构买入笔数(万笔) 。
        /// 
        /// #Type Short
        /// </summary>
        public ushort InstitutionalBuyTick { get;  set; }
        /// <summary>
        /// 机构卖出笔数 (万笔)。
        /// 
        /// #Type Short
        /// </summary>
        public ushort InstitutionalSellTick { get;  set; }
        /// <summary>
        /// 机构买入笔数 (万笔)。
        /// 
        /// #Type Short
        /// </summary>
        public ushort InstitutionalBoughtTick { get;  set; }
        /// <summary>
        /// 机构卖出笔数 (万笔)。
        /// 
        /// #Type Short
        /// </summary>
        public ushort InstitutionalSelledTick { get;  set; }
        /// <summary>
        /// 机构买入量 (万手)。
        /// 
        /// #Type AUTO_INCREMENT
        /// </summary>
        public uint InstitutionalBoughtVol { get;  set; }
        /// <summary>
        /// 机构卖出量 (万手)。
        /// 
        /// #Type AUTO_INCREMENT
        /// </summary>
        public uint InstitutionalSelledVol { get;  set; }
        /// <summary>
        /// 标记：0 = 未知；1 = 融资融券。
        /// 股票标记
        /// 
        /// #Type Byte
        /// </summary>
        public byte FlagMarginTrading { get; set; }
        /// <summary>
        /// API: 1、30005_股票历史汇总数据.pdf
        /// 
        /// 券商标志。
        /// 净量与
        /// 
        /// 
        /// #Type Short
        /// </summary>
        public Int16 FlagAdviser { get; set; }
        /// <summary>
        /// 水晶标志。
        /// 
        /// #Type Short
        /// </summary>
        public Int16 FlagStock { get; set; }
        /// <summary>
        /// 上涨家数 #comment = (#RisingCountSS ) /10 + #RisingCountSZ 家。
        /// 
        /// #Type Short
        /// #Type 64 上涨家数 #comment = (#RisingCountSS ) /10 + #RisingCountSZ 家
        /// </summary>
        public Int16 RisingCount { get; set; }
        ///<summary>
        ///下跌家数#comment = ( #DownCountSS ) /10 + #DownCountSZ 家。
        ///
        ///#Type Short
        ///</summary>
        public Int16 DownCount { get; set; }
        /// <summary>
        /// 平盘家数 #comment = (#FlatCountSS ) /10 +#FlatCountSZ 家。
        /// 
        /// #Type Short
        /// </summary>
        public Int16 FlatCount { get; set; }
        /// <summary>
        /// 流通市值。
        /// 
        /// #Type AUTO_INCREMENT 大盘专用
        /// #Type VarChar  64 流通市值 #comment = #CirculationValueSS(增加 ZB) + #CirculationValueSZ 亿。
        /// </summary>
        public uint CirculationValue { get; set; }
        /// <summary>
        /// 总市值。
        /// 
        /// #Type AUTO_INCREMENT 大盘专用
        /// #Type VarChar  64 总市值 #comment = #TotalValueSS + ( #TotalValueSZ * 10)/10 亿。
        /// </summary>
        public uint TotalValue { get; set; }
        /// <summary>
        /// 最大涨幅股。
        /// 
        /// #Type Char
        /// </summary>
        public String RisingMaxStockLabel { get; set; }
        /// <summary>
        /// 股票名称。
        /// 
        /// #Type Varchar(20)
        /// </summary>
        public String RisingMaxStockName { get; set; }
        /// <summary>
        /// 证券种类。
        /// 
        /// #Type Byte 1 = 深A板 
        /// #Type Byte 2 = 沪A板 
        /// #Type Byte 3 = 沪B板 
        /// #Type Byte 4 = 深B板 
        /// #Type Byte 5 = 中小板 
        /// #Type Byte 6 = 创业板 
        /// #Type Byte 7 = 三板市场 
        /// #Type Byte 8 = 香港市场
        /// </summary>
        public byte RisingMaxStockPriceDigit { get; set; }
        /// <summary>
        /// 最新价。
        /// 
        /// #Type Integer
        /// </summary>
        public int RisingMaxStockNewPrice { get; set; }
        /// <summary>
        /// 涨幅。
        /// 假设最大涨幅股涨幅为4731 ,标示 47.31% ； -123 表示 -1.23 %
        /// 
        /// #Type Integer
        /// </summary>
        public int RisingMaxStockRose { get; set; }
        /// <summary>
        /// 最大跌幅股。
        /// 
        /// #Type Char
        /// </summary>
        public String DownMaxStockLabel { get; set; }
        /// <summary>
        /// 股票名称。
        /// 
        /// #Type Varchar(20)
        /// </summary>
        public String DownMaxStockName { get; set; }/// <summary>
                                                    /// 证券种类。
                                                    /// 
                                                    /// #Type Byte 1 = 深A板 
                                                    /// #Type Byte 2 = 沪A板 
                                                    /// #Type Byte 3 = 沪B板 
                                                    /// #Type Byte 4 = 深B板 
                                                    /// #Type Byte 5 = 中小板 
                                                    /// #Type Byte 6 = 创业板 
                                                    /// #Type Byte 7 = 三板市场 
                                                    /// #Type Byte 8 = 香港市场
                                                    /// </summary>
        public byte DownMaxStockPriceDigit { get; set; }
        /// <summary>
        /// 最新价。
        /// 
        /// #Type Integer
        /// </summary>
        public int DownMaxStockNewPrice { get; set; }
        /// <summary>
        /// 涨幅。
        /// 假设最大跌幅股涨幅为4731 ,标示 47.31% ； -123 表示 -1.23 %
        /// 
        /// #Type Integer
        /// </summary>
        public int DownMaxStockRose { get; set; }
        /// <summary>
        /// 起始日到访问日的交易日天数。
        /// 
        /// #Type Int
        /// </summary>
        public int CanUseDays { get; set; }
        /// <summary>
        /// 起始日到访问日的总天数。 
        /// #comment = #CanUseDays + 访问日 key=ViewDate
        /// 
        /// #Type Int
        /// </summary>
        public int CanGoBackDays { get; set; }
        /// <summary>
        ///起始日到访问日的数据的个数
        /// 
        /// #Type Short
        /// </summary>
        public short TotalDays { get; set; }
        /// <summary>
        /// 回购价('新增代码 '20061227)
        /// 回购均价
        /// #Type Int
        /// </summary>
        public int BuyBackAveragePrice { get; set; }
        /// <summary>
        /// 回购上日收盘价
        /// 
        /// #Type Int
        /// </summary>
        public int BuyBackLastClosePrice { get; set; }
        /// <summary>
        /// 回购百分比。( GB-BG)/( TSCPL+( BG-GB))
        ///  BG=回购初日总股数，GB=回购结束日总股数，TSCPL=同期净流量
        /// 
        /// #Type Int
        /// </summary>
        public int BuyBackBP { get; set; }
        /// <summary>
        /// 区内价， 当区内价不为零 时，开价，低价，高价，最新价，指的为区 内价。
        /// 
        /// #Type Int
        /// </summary>
        public int HKJJRP { get; set; }
        /// <summary>
        /// 区内价低价限制。
        /// 
        /// #Type Int
        /// </summary>
        public int HKJJLowPrice { get; set; }
        /// <summary>
        /// 区内价高价限制。
        /// 
        /// #Type Int
        /// </summary>
        public int HKJJUpPrice { get; set; }
        /// <summary>
        /// 买方卖方。
        /// 
        /// #Type Byte
        /// </summary>
        public byte HKJJBSDirection { get; set; }
        /// <summary>
        /// 成交量。
        /// 
        /// #Type AUTO_INCREMENT 
        /// </summary>
        public uint HKJJBSVol { get; set; }
        /// <summary>
        /// 所属财务年度。
        /// 
        /// #Type Int
        /// </summary>
        public int FNReportDate { get; set; }
        /// <summary>
        /// 收入。
        /// 
        /// #Type Float
        /// </summary>
        public float FNRevenue { get; set; }
        /// <summary>
        /// 收入同比增长。
        /// 
        /// #Type Float
        /// </summary>
        public float FNRevenueYOY { get; set; }
        /// <summary>
        /// 净边际。
        /// 
        /// #Type Float
        /// </summary>
        public float FNNetMargin { get; set; }
        /// <summary>
        /// 净边际同比增長。
        /// 
        /// #Type Float
        /// </summary>
        public float FNNetMarginYOY { get; set; }
        /// <summary>
        /// 毛利率
        /// 
        /// #Type Float
        /// </summary>
        public float FNGrossMarginRate { get; set; }
        /// <summary>
        /// 净资产收益率。
        /// 
        /// #Type Float
        /// </summary>
        public float FNROE { get; set; }
        /// <summary>
        /// 滚动市盈率。
        /// 
        /// #Type Float
        /// </summary>
        public float FNTTM { get; set; }
        /// <summary>
        /// 每股收益(最近年度)。
        /// 
        /// #Type Float
        /// </summary>
        public float FNLastYearEPS { get; set; }
        /// <summary>
        /// 标志传输方式。
        /// 
        /// #Type Byte 
        /// #Type '1':不除权; '2':上交除权;
        /// #Type '3':转实测;'4':上日不除;
        /// #Type '5:转实时一次性除权;
        /// #Type '7:转实时周期');
        /// </summary>
        public byte TransferMethod { get; set; }
        /// <summary>
        /// 排序信息(创业板扩展项)。
        /// 
        /// #Type Byte 按位标示 Bit0 主板， Bit1 中小 板，Bit2 创业板，Bit3 新股，Bit4 ST 股。
        /// </summary>
        public byte FCXX { get; set; }
        /// <summary>
        /// 视数数量。
        /// #Type Short
        /// </summary>
        public Int16 ZSSL { get; set; }
        /// <summary>
        /// 买卖档数。
        /// 
        ///  Bit0-Bit7 表示买卖档数(1-10)。 Bit10-Bit12  表示 Package 的价格精度。
        ///  价格精度： 0:缺省(没有( Bit10-Bit12 )价格精度为 0),1:0.01，2:0.1 3:1 
        ///  4:0.001 5-7: 保留，这一项是作为前 10 档价理的 Package 的附加信息，
        ///  
        /// #Type Short
        /// </summary>
        public Int16 BSRecordCount { get; set; }
        /// <summary>
        /// 买卖价理。
        /// 
        /// #Type Integer
        /// </summary>
        public int BSPrice { get; set; }
        /// <summary>
        /// 买卖量理。
        /// 
        /// #Type Integer
        /// </summary>
        public int BSVol { get; set; }
        /// <summary>
        /// 转股价格。
        /// 
        /// #Type AUTO_INCREMENT 可转债专用
        /// </summary>
        public long ZQKZBJ { get; set; }
        /// <summary>
        /// 今年度涨幅。
        /// 标港专用
        /// 
        /// #Type Integer
        /// </summary>
        public int ThisYearRoseRate { get; set; }
        /// <summary>
        /// 交易状态。
        /// 
        /// #Type Byte B 股专用
        /// </summary>
        public byte TradingStatus { get; set; }
        /// <summary>
        /// 恢复交易标记。
        /// 
        /// #Type char('Y','N') 港股专用
        /// </summary>
        public Char ResumptionTag { get; set; }
    }
}
