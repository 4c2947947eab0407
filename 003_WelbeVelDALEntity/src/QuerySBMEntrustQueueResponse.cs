/*
 * Carries an entrust-queue reply: a trading status, a validity flag that counts as valid when
 * non-zero, a record count, and a list of queue entries.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /***
     * API: 9238_设备组委托队列.pdf
     * 
     * 描述查询股票的委托队列的响应。
     */
    public class QuerySBMEntrustQueueResponse
    {
        /***
         * 交易状态。
         */
        public char TradingStatus { get; set; }
        /***
         * 有效留标志。
         * 如有效标志不等于0，接收者则认为有效。
         */
        public byte TradeMark { get; set; }
        /***
         *  委托队列的数据条数
         */
        public int RecordCount { get; set; }
        /***
         * 委托队列
         */
        public List<SBMEntrustQueueRecard> Recards { get; set; }
    }

    /// <summary>
    /// Each queue entry holds a single integer; RecordCount is set on its own and is not kept equal
    /// to Recards.Count.
    /// </summary>
    public class SBMEntrustQueueRecard
    {
        public int Measured { get; set; }
    }
}
