/*
 * Time-division transaction reply: a start row plus the transaction items, each carrying its own
 * RowNum.
 */
using WelbeVel.Model;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询股票历史成交数据的响应。
    /// 
    /// API: 30209 股票历史成交数据.pdf
    /// </summary>
    public class QueryTimeDivisionTransactionResponse
    {

        public int StartRow { get; set; }

        public List<QueryTimeDivisionTransactionItem> TimeDivisionTransactions { get; set; }
    }
}
