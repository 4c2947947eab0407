/*
 * Carries an entrust-queue reply with the same fields as the SBM version, using its own entry
 * type: status, validity flag, record count and the entry list.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /***
     * API: 9238_设备组委托队列.pdf
     * 
     * 描述查询股票的委托队列的响应。
     */
    public class QuerySTAREntrustQueueResponse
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
        public List<EntrustQueueRecard> Recards { get; set; }
    }

    /// <summary>
    /// One integer per queue entry; nothing ties RecordCount to the list length.
    /// </summary>
    public class EntrustQueueRecard
    {
        public int Measured { get; set; }
    }
}
