/*
 * Carries the parameters of a signal-list query: name, sort field and direction, a day count, and
 * optional paging by start index and count.
 */
using System;

namespace WelbeVel.DALYun.Entity
{
    public class QuerySingalListRequest
    {
        public String Name { get; set; }
        public String Orderby { get; set; }
        public Boolean? Desc { get; set; }
        public Int32? DayNum { get; set; }
        public Int32? StartIndex { get; set; }
        public Int32? Count { get; set; }
    }

}
