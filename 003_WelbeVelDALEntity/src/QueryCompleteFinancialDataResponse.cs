using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 完整财务数据
    /// </summary>
    public class QueryCompleteFinancialDataResponse
    {
        /// <summary>
        /// 发行日期
        /// </summary>
        public DateTime? IssueDate { get; set; }

        /// <summary>
        /// 报告期
        /// </summary>
        public DateTime? ReportDate { get; set; }

        /// <summary>
        /// 上市日期
        /// </summary>
        public DateTime? ListingDate { get; set; }

        #region 财务指标

        /// <summary>
        /// 基本每股收益（元）
        /// </summary>
        public decimal EarningsPerShare { get; set; }

        /// <summary>
        /// 每股净资产（元）
        /// </summary>
        public decimal NetAssetValuePerShare { get; set; }

        /// <summary>
        /// 净资产收益率（%）
        /// </summary>
        public decimal ROE { get; set; }

        /// <summary>
        /// 每股经营性现金流（元）
        /// </summary>
        public decimal OperatingCashPerShare { get; set; }

        /// <summary>
        /// 每股公积金（元）
        /// </summary>
        public decimal ReserveFundPerShare { get; set; }

        /// <summary>
        /// 每股未分配利润（元）
        /// </summary>
        public decimal UDPPS { get; set; }

        /// <summary>
        /// 股东权益比（%）
        /// </summary>
        public decimal EquityRatio { get; set; }

        /// <summary>
        /// 净利润同比增长率（%）
        /// </summary>
        public decimal NetProfitYoY { get; set; }

        /// <summary>
        /// 主营收入同比增长率（%）
        /// </summary>
        public decimal MainRevenueYoY { get; set; }

        /// <summary>
        /// 毛利率（%）
        /// </summary>
        public decimal GrossMargin { get; set; }

        /// <summary>
        /// 调整后合并每股收益（元）
        /// </summary>
        public decimal Adjepa { get; set; }
        #endregion

        #region 资产负债

        /// <summary>
        /// 总资产
        /// </summary>
        public Int64 TotalAssets { get; set; }

        /// <summary>
        /// 流动资产
        /// </summary>
        public Int64 LiquidAssets { get; set; }

        /// <summary>
        /// 固定资产
        /// </summary>
        public Int64 FixedAssets { get; set; }

        /// <summary>
        /// 无形资产
        /// </summary>
        public Int64 IntangibleAssets { get; set; }

        /// <summary>
        /// 流动负债
        /// </summary>
        public Int64 LiquidLiabilities { get; set; }

        /// <summary>
        /// 长期负债
        /// </summary>
        public Int64 LongtermLiabilities { get; set; }

        /// <summary>
        /// 总负债
        /// </summary>
        public Int64 TotalLiabilities { get; set; }

        /// <summary>
        /// 净资产
        /// </summary>
        public Int64 Equity { get; set; }

        /// <summary>
        /// 资本公积金
        /// </summary>
        public Int64 CapitalReserve { get; set; }

        #endregion

        #region 现金流量

        /// <summary>
        /// 经营现金流量
        /// </summary>
        public Int64 OperatingCashFlow { get; set; }

        /// <summary>
        /// 投资现金流量
        /// </summary>
        public Int64 InvestmentCashFlow { get; set; }

        /// <summary>
        /// 融资现金流量
        /// </summary>
        public Int64 FinancingCashFlow { get; set; }

        /// <summary>
        /// 现金净增加额
        /// </summary>
        public Int64 IncreaseCash { get; set; }

        #endregion

        #region 利润表

        /// <summary>
        /// 主营业务收入
        /// </summary>
        public Int64 SalesRevenue { get; set; }

        /// <summary>
        /// 核心利润
        /// </summary>
        public Int64 CoreProfit { get; set; }

        /// <summary>
        /// 营业利润
        /// </summary>
        public Int64 OperatingProfit { get; set; }

        /// <summary>
        /// 投资收益
        /// </summary>
        public Int64 InvestmentIncome { get; set; }

        /// <summary>
        /// 营业外收支净额
        /// </summary>
        public Int64 NonOperatingIncome { get; set; }

        /// <summary>
        /// 利润总额
        /// </summary>
        public Int64 TotalProfit { get; set; }

        /// <summary>
        /// 净利润
        /// </summary>
        public Int64 NetProfit { get; set; }

        /// <summary>
        /// 未分配利润
        /// </summary>
        public Int64 UndistributedProfit { get; set; }
        #endregion

        #region 股本结构

        /// <summary>
        /// 总股本
        /// </summary>
        public int TotalIssued { get; set; }

        /// <summary>
        /// 无限售股合计
        /// </summary>
        public int TotalUnlimitedIssued { get; set; }

        /// <summary>
        /// A股
        /// </summary>
        public int IssuedA { get; set; }

        /// <summary>
        /// B股
        /// </summary>
        public int IssuedB { get; set; }

        /// <summary>
        /// 境外上市股
        /// </summary>
        public int OverseasListedIssued { get; set; }

        /// <summary>
        /// 其它流通股
        /// </summary>
        public int OtherIssued { get; set; }

        /// <summary>
        /// 有限售股合计
        /// </summary>
        public int TotalLimitedIssued { get; set; }

        /// <summary>
        /// 国家持股
        /// </summary>
        public int NationalShareholding { get; set; }

        /// <summary>
        /// 国家股
        /// </summary>
        public int StateownLegalpersonShareholding { get; set; }

        /// <summary>
        /// 境内法人股
        /// </summary>
        public int DomesticLegalpersonShareholding { get; set; }

        /// <summary>
        /// 境内自然人股
        /// </summary>
        public int DomesticNaturalpersonShareholding { get; set; }

        /// <summary>
        /// 其它发起人股份
        /// </summary>
        public int OtherSponsorsIssued { get; set; }

        /// <summary>
        /// 募集法人股
        /// </summary>
        public int CorporateIssued { get; set; }

        /// <summary>
        /// 境外法人持股
        /// </summary>
        public int OverseasLegalPersonsShareholding { get; set; }

        /// <summary>
        /// 境外自然人股
        /// </summary>
        public int OverseasNaturalPersonsShareholding { get; set; }

        /// <summary>
        /// 优先股
        /// </summary>
        public int PreferredIssued { get; set; }
        #endregion
    }
}
