/*
 * Describes a short-line sprite request: a type, a stock code, a start location, an amount, a mask
 * and an optional list of custom stock codes. Obj2String turns these fields into one line of text.
 */
using WelbeVel.Model;
using System;
using System.Linq;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询短线精灵的请求。
    /// </summary>
    public class QueryShortLineSpriteRequest
    {
        /// <summary>
        /// 固定值。
        /// 
        /// 为0表示请求数据组的数据.
        /// 为1表示请求自定义股票池的数据。
        /// </summary>
        public byte Type { get; set; }

        /***
         * 股票代码。
         */
        public string StockLabel { get; set; }
        /// <summary>
        /// 请求的股票的数据位置。
        /// 
        /// 从0开始。
        /// </summary>
        public int Location { get; set; }
        /// <summary>
        /// 要获取的数据量。
        /// </summary>
        public Int16 Amount { get; set; }
        /// <summary>
        /// 短线精灵掩码。
        /// </summary>
        public int Mask { get; set; }
        /// <summary>
        /// 当请求自定义股票时传入股票代码列表。
        /// </summary>
        public string[] Stocks { get; set; }

        /// <summary>
        /// 格式化为字符串。
        /// </summary>
        /// <returns></returns>
        public string Obj2String()
        {
            // Stocks is optional, so the joined list is added only when it exists; string.Join
            // would throw on a null array.
            if (this.Stocks != null)
            {
                // For example, Stocks = {"600000","000001"} ends the text with
                // "自选股列表：600000,000001", while an empty array leaves nothing after the label.
                return string.Format("StockLabel:{0},Type：{1},请求的股票的数据位置：{2},数目：{3},短线精灵掩码: {4},自选股列表：{5}", StockLabel, Type, this.Location, this.Amount, this.Mask, string.Join(",", this.Stocks));
            }
            // The same text without the stock-list part, used when Stocks is null.
            return string.Format("StockLabel:{0},Type：{1},请求的股票的数据位置：{2},数目：{3},短线精灵掩码: {4}", StockLabel,Type, this.Location, this.Amount, this.Mask);
        }
    }
}
