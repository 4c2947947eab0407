using System;

namespace WelbeVel.DAL.Entity.Universal
{
    /// <summary>
    /// 融资融券趋势请求包 c_2699 01550 (_sz0, _sh0),
    /// </summary>
    public class QueryBalanceTwoFinancialRequest
    {
        /// <summary>
        /// 股票代码,如600030
        /// </summary>
        public string StockLabel { get; set; }

        /// <summary>
        /// K线类型 1.日线(默认不传,过滤其它类型), 3.周线，5.月线
        /// </summary>
        public byte KLineType { get; set; }

        /// <summary>
        /// 截止日期,默认返回最近交易日数据
        /// </summary>
        public int ExpirationDate { get; set; }

        /// <summary>
        /// 请求条数,传0,返回当前所有数据,正数kline向截止日期往前推传进来数目，负数kline截止日期往后推数目，最大100
        /// </summary>
        public Int16 RequestNumb { get; set; }

        /// <summary>
        /// 数据统计标记 1：计算Items里,BalanceOfFinancing,NetPurchase的总值；2：计算Items里,BalanceOfFinancing的总值；3：计算Items里,NetPurchase的总值；
        /// </summary>
        public byte Flag { get; set; }

        /// <summary>
        /// Builds a one-line log text of every request field, with Chinese labels in the same style
        /// as the other request logs. Nothing here is validated, so a zero RequestNumb or an unset
        /// Flag is written out exactly as it was sent.
        /// </summary>
        public string Obj2String()
        {
            return $"StockLabel:{StockLabel},K线类型：{KLineType},截止日期：{ExpirationDate},请求数量：{RequestNumb},数据统计标记: {Flag},";
        }
    }
}
