/*
 * Carries the optional parameters of an income-list query: a name, a sort field and direction,
 * paging by start index and count, and date and flag filters.
 */
using System;

namespace WelbeVel.DALYun.Entity
{
    public class QueryIncomeListRequest
    {
        public String Name { get; set; }
        public String Orderby { get; set; }
        public Boolean? Desc { get; set; }
        public Int32? StartIndex { get; set; }
        public Int32? Count { get; set; }
        public Int32? Splite { get; set; }
        public String FilterDate { get; set; }
        public String Dynaflag { get; set; }
    }

}
