using WelbeVel.Model;
using System;

namespace WelbeVel.DAL.Entity
{
    /***
     * 描述查询短暂交易休边长内价改前视数据的请求。
     */
    public class QuerySTARTurnoverVolumeFrontRequest
    {
        /***
         * 股票代码。
         */
        public string StockLabel { get; set; }
        /***
         * K线类型。
         * 
         * 1分、5分、15分、搬送时、日线、周线、月线。
         */
        public KLineTypeEnum KLineType { get; set; }
        /***
         * 截止日期。
         * 
         * 时时数据传入null。
         */
        public DateTime? EndDate { get; set; }
        /***
         * 需要数据数量。
         */
        public short DataCount { get; set; }
        /***
         * 指数/股票标志。
         * 
         * 传入0时，表示股票，默认登录市场。
         * 传入1时，表示指数，默认深圳市场。
         * 传入2时，表示指数，默认上海市场。
         */
        public byte EXFlag { get; set; }
    }
}
