/*
 * Same shape as Tcp3301Response: an Int16 count and an Int16 position, plus a list that starts as
 * null.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3311Response
    {
        public Int16 RecordCount { get; set; }
        public Int16 DataPosition { get; set; }
        public List<Tcp3311ResponseItem> Records { get; set; }
    }
}
