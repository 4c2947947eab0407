/*
 * Holds the parameters of an indicator query: stock label, period, indicator name, paging values
 * and an optional time range.
 */
using System;

namespace WelbeVel.DALYun.Entity
{
    public class QueryIndicatorRequest
    {
        public String StockLabel { get; set; }
        public String Period { get; set; }
        public String Name { get; set; }
        /// <summary>
        /// Split is not nullable, so it is 0 when unset, unlike the nullable paging fields.
        /// </summary>
        public Int32 Split { get; set; }
        public Int32? StartIndex { get; set; }
        public Int32? Count { get; set; }
        public DateTime? BeginTime { get; set; }
        public DateTime? EndTime { get; set; }
    }

}
