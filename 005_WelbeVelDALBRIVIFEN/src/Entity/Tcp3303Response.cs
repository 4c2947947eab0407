/*
 * TotalRowCount is Int16, so it tops out at 32,767 whatever the length of TurnoverRecords.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3303Response
    {
        public Int16 TotalRowCount { get; set; }
        public List<Tcp3303ResponseItem> TurnoverRecords { get; set; }
    }
}
