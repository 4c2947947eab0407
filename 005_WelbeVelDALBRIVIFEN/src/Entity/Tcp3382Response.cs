/*
 * A flag, an Int16 Size and an item list, followed by a uint date and five Int64 values named for
 * day spans.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3382Response
    {
        public byte Flag { get; set; }
        public Int16 Size { get; set; }
        public List<Tcp3382ResponseItem> Items { get; set; }
        public uint LastestDate { get; set; }
        public Int64 LatestInflow { get; set; }

        /// <summary>
        /// Each Int64 inflow is set on its own; nothing in this class derives them from Items.
        /// </summary>
        public Int64 ThreeDaysInflow { get; set; }
        public Int64 FiveDaysInflow { get; set; }
        public Int64 TwentyDaysInflow { get; set; }
        public Int64 SixtyDaysInflow { get; set; }
    }
}
