using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity.Universal
{
    /// <summary>
    /// 融资融券请求实体类 c_0494        01619 (_sz1, _sh1)
    /// </summary>
    public class QuerySecuritiesMarginRequest
    {
        /// <summary>
        /// 数据标志
        /// </summary>
        public byte RuturnTag { get; set; }

        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockLabel { get; set; }

        /// <summary>
        /// 截止日期
        /// </summary>
        public int DateTime { get; set; }

        /// <summary>
        /// 请求数量
        /// </summary>
        public Int16 RequestNumb { get; set; }
    }

    /// <summary>
    /// 融资融券返回数据实体简图  c_0494        01619 (_sz1, _sh1)
    /// </summary>
    public class QuerySecuritiesMarginResponse
    {
        /// <summary>
        /// 数据标志
        /// </summary>
        public char ReturnTag { get; set; }

        /// <summary>
        /// 融资融券请求返回数据
        /// </summary>
        public List<SecuritiesMarginItem> Items { get; set; }
    }

    /// <summary>
    /// 融资融券请求返回数据分项实体类  c_0494        01619 (_sz1, _sh1)
    /// </summary>
    public class SecuritiesMarginItem
    {
        /// <summary>
        /// 交易日
        /// </summary>
        public uint DateTime { get; set; }

        /// <summary>
        /// 余额，融资余额（万元）
        /// </summary>
        public Int64 Financing { get; set; }

        /// <summary>
        /// 余额，融券余额（万元）
        /// </summary>
        public Int64 SecuritiesLoan { get; set; }

        /// <summary>
        /// 余额，差量
        /// </summary>
        public Int64 DifferentialSection { get; set; }

        /// <summary>
        /// 净流入
        /// </summary>
        public Int64 NetPurchase { get; set; }
    }
}
