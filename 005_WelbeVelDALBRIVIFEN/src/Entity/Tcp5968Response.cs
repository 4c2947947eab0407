/*
 * Wraps one list of Tcp5968ResponseItem, which is null until it is assigned.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5968Response
    {
        public List<Tcp5968ResponseItem> Stocks { get; set; }
    }
}
