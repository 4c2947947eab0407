/*
 * Pairs a byte position flag and an int start row with a list of items from the DAL.Entity
 * namespace.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp2970Response
    {
        public byte PositionFlag { get; set; }
        public int StartRow { get; set; }
        public List<DAL.Entity.QueryTimeDivisionTransactionItem> TimeDivisionTransactions { get; set; }
    }
}
