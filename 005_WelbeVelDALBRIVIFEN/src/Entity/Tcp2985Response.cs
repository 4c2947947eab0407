using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    /*
     * 分时图流水服务
    int	昨收价	
	int	分时线系统的时间轴刻度基数	
	Char	分时线取值掩码品种特性:	专属市场的分时线的采样不一定是对应标的物商品类型的分时线。
	专属市场的分时线取值掩码参考：取值掩码
	Short	数据位置	从0开始计数	
	Short	记录条数	
	Loop 记录条数
	｛		
	"dwDate[i];//""时间"" ；以分钟为单位  秒=dwDate[i] * 60		
	DWORD dwNewPrice[i];//""现价""，精度待定
	Integer dwAmount[i];//""成交量""，单位：股		
	DWORD dwAveragePrice[i];//""均价""，精度待定		
	Interger dwInventory[i];//""持仓量""，单位：手，基金（FOF）增仓为整数，基金减为负数	
	｝
	if （ 显示元数据 == 1 ）{
	Char nInterval;//分时线刻度	0=分钟线
	Char trendDataMask;//取值掩码			
	Short wDataLocation;//数据位置			从0开始计数
	Short recordCount;//记录总条数			
	//交易时间段的数量！！！！！！
	Int n;
	//loop n: 
	ShortbOpen;  //开始开市
	ShortbEnd;//结束开市
	Loop 本次返回记录数//结尾个数
	｛		
	"dwDate[i];//""时间"" ；以分钟为单位  秒=dwDate[i] * 60		
	dwNewPrice[i];//""现价""，精度待定
	dwAmount[i];//""成交量""，单位：股		
	dwAveragePrice[i];//""均价""，精度待定		
	dwInventory[i];//""持仓量""，单位：手，基金（FOF）增仓为整数，基金减为负数	
	｝	
	if （ 包含当前时刻值 == 1 ） {		
	Int LastPrice;//""现""		
	Char TradingTrend;//行情状态（0盘中，1休市，2闭市）	
	}
     */

    /// <summary>
    /// 分时系统返回对象
    /// </summary>
    public class Tcp2985Response
    {
        /// <summary>
        /// 昨收价
        /// </summary>
        public int Date { get; set; }

        /// <summary>
        /// 现价
        /// </summary>
        public int LastPrice { get; set; }

        /// <summary>
        /// 行情状态（0盘中，1休市，2闭市）
        /// </summary>
        public char TradingTrend { get; set; }

        /// <summary>
        /// 交易时间段的数量
        /// </summary>
        public int TradeTimeNumb { get; set; }

        /// <summary>
        /// 交易时间段
        /// </summary>
        public List<TradeTime> TradeTimes { get; set; }

        /// <summary>
        /// 取值
        /// </summary>
        public int CurrentValueCount { get; set; }

        /// <summary>
        /// 分时系统的时间轴刻度
        /// </summary>
        public char Interval { get; set; }

        /// <summary>
        /// 取值掩码品种特性
        /// </summary>
        public char TrendDataMask { get; set; }

        /// <summary>
        /// 数据位置	从0开始计数
        /// </summary>
        public short DataLocation { get; set; }

        /// <summary>
        /// 记录条数	
        /// </summary>
        public short RecordCount { get; set; }

        /// <summary>
        /// 返回实体
        /// </summary>
        public List<Tcp2985ResponseItem> Tcp2985ResponseItems { get; set; }
    }

    /// <summary>
    /// 交易时间段
    /// </summary>
    public class TradeTime
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public short mOpen { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public short mEnd { get; set; }
    }

    /// <summary>
    /// 2985返回体内部实体
    /// </summary>
    public class Tcp2985ResponseItem
    {
        /// <summary>
        /// "时间"；以分钟为单位  秒= DateTme[i] * 60		
        /// </summary>
        public int DateTime { get; set; }

        /// <summary>
        /// 现价
        /// </summary>
        public int NewPrice { get; set; }

        /// <summary>
        /// 成交量"，单位：股
        /// </summary>
        public uint Amount { get; set; }

        /// <summary>
        /// "均价""，精度待定
        /// </summary>
        public int AveragePrice { get; set; }

        /// <summary>
        /// "持仓量"，单位：手，基金（FOF）增仓为整数，基金减为负数
        /// </summary>
        public int Inventory { get; set; }
    }
}
