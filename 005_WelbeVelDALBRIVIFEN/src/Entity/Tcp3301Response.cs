/*
 * An Int16 record count and an Int16 position with a list of Tcp3301ResponseItem, which is null
 * until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3301Response
    {
        public Int16 RecordCount { get; set; }
        public Int16 DataPosition { get; set; }
        public List<Tcp3301ResponseItem> Records { get; set; }
    }
}
