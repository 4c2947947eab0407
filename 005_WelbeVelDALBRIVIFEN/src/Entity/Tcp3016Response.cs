/*
 * A char ReturnTag plus a list of Tcp3016ResponseItem, which is null until it is assigned.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3016Response
    {
        public char ReturnTag { get; set; }
        public List<Tcp3016ResponseItem> Tcp3016ResponseItems { get; set; }
    }
}
