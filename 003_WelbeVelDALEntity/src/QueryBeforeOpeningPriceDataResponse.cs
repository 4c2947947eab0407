using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询开盘前盘价记录数据
    /// </summary>
    public class QueryBeforeOpeningPriceDataRequest
    {
        /// <summary>
        /// 基金代码
        /// </summary>
        public string StockLabel { get; set; }

        /// <summary>
        /// 数据位置: topfenConst.BEFOREOPENINGPRICE_TICK_DATA_DIRECTION_FOWARD - 正向;topfenConst.BEFOREOPENINGPRICE_TICK_DATA_DIRECTION_BACWARD反向;矿山期货开盘前盘价是9:05:000开始会撤一次单，撤单的时候会给2000以上的数据，这个时候就需要通过这个参数来表示向开始时间还是朝着之前的时间进行获取。
        /// </summary>
        public Int16 DataPosition { get; set; }
    }

    /// <summary>
    /// 查询开盘前盘价记录数据
    /// </summary>
    public class QueryBeforeOpeningPriceDataResponse
    {
        /// <summary>
        /// 基金代码
        /// </summary>
        public string StockLabel { get; set; }
        /// <summary>
        /// 竞价状态标志，取值为空，"EB","MB"，"CB"，"VB"，"AEB" 中的一个或几个，空：代表发送的数据在9:25撮合成交前，E:代表开盘价模拟撮合9:20~9:25，M：代表开盘价集合竞价9:15~9:25，C：代表盘中的临时性就集合竞价，V：收盘竞价14:57~15:00，A：代表期货竞价交易9:00~15:00
        /// </summary>
        public byte BiddingFlag { get; set; }

        /// <summary>
        /// 数据位置:topfenConst.BEFOREOPENINGPRICE_TICK_DATA_DIRECTION_FOWARD - 正向;topfenConst.BEFOREOPENINGPRICE_TICK_DATA_DIRECTION_BACWARD反向;矿山期货开盘前盘价是9:05:000开始会撤一次单，撤单的时候会给2000以上的数据，这个时候就需要通过这个参数来表示向开始时间还是朝着之前的时间进行获取。
        /// </summary>
        public Int16 DataPosition { get; set; }
        /// <summary>
        /// Auction ticks in the direction given by DataPosition; the list can hold more than 2000
        /// entries when orders are withdrawn.
        /// </summary>
        public List<BeforeOpeningPriceDataItem> BeforeOpeningPriceDatas { get; set; }
    }

    /// <summary>
    /// 开盘前盘价数据
    /// </summary>
    public class BeforeOpeningPriceDataItem
    {
        /// <summary>
        /// 竞价时间
        /// </summary>
        public DateTime BiddingTime { get; set; }
        /// <summary>
        /// 标志位，true - 主动买盘 false - 主动卖盘
        /// </summary>
        public bool IsBuy { get; set; }
        /// <summary>
        /// 成交价（价格精度为原价格1000倍，分析需/1000）
        /// </summary>
        public Decimal NewPrice { get; set; }
        /// <summary>
        /// 成交量
        /// </summary>
        public Int64 MatchVol { get; set; }
        /// <summary>
        /// 未成交量
        /// </summary>
        public Int64 NoMatchVol { get; set; }
    }
}
