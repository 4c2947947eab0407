using System;
using System.Collections.Generic;
using System.Linq;

namespace WelbeVel.DAL.Entity.Universal
{
    /// <summary>
    /// 融资融券趋势返回数据  c_2699   01550 (_sz0, _sh0),
    /// </summary>
    public class QueryBalanceTwoFinancialResponse
    {
        /// <summary>
        /// 标识
        /// </summary>
        public byte Flag { get; set; }

        /// <summary>
        /// 融资融券趋势数据集合大小
        /// </summary>
        public Int16 Size { get; set; }

        /// <summary>
        /// 融资融券趋势数据集合
        /// </summary>
        public List<QueryBalanceTwoFinanciaItem> Items { get; set; }

        /// <summary>
        /// 最近一次日期
        /// </summary>
        public uint LastestDate { get; set; }

        /// <summary>
        /// 最近一次流入(LatestInflow = Items.LastOrDefault().BalanceOfFinancing-Items.LastOrDefault().NetPurchase)
        /// </summary>
        public Int64 LatestInflow { get; set; }

        /// <summary>
        /// 最近三天净流入(Σ最近三天 Items.BalanceOfFinancing-Σ最近三天 Items.NetPurchase)
        /// </summary>
        public Int64 ThreeDaysInflow { get; set; }

        /// <summary>
        /// 最近五天净流入(Σ最近五天 Items.BalanceOfFinancing-Σ最近五天 Items.NetPurchase)
        /// </summary>
        public Int64 FiveDaysInflow { get; set; }

        /// <summary>
        /// 最近20天净流入(Σ最近20天 Items.BalanceOfFinancing-Σ最近20天 Items.NetPurchase)
        /// </summary>
        public Int64 TwentyDaysInflow { get; set; }

        /// <summary>
        /// 最近60天净流入(Σ最近60天 Items.BalanceOfFinancing-Σ最近60天 Items.NetPurchase)
        /// </summary>
        public Int64 SixtyDaysInflow { get; set; }
    }

    /// <summary>
    /// 融资融券趋势数据类 c_2699   01550 (_sz0, _sh0)
    /// </summary>
    public class QueryBalanceTwoFinanciaItem
    {
        /// <summary>
        /// 交易日期
        /// </summary>
        public int Datetime { get; set; }

        /// <summary>
        /// 当前融资融券余额
        /// </summary>
        public Int64 BalanceOfFinancing { get; set; }

        /// <summary>
        /// 当前融资融券净流入
        /// </summary>
        public Int64 NetPurchase { get; set; }
    }
}
