/*
 * Wraps a single list of Tcp2969BlockItem, which is null until it is assigned.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp2969Response
    {
        public List<Tcp2969BlockItem> StockBlocklst { get; set; }
    }
}
