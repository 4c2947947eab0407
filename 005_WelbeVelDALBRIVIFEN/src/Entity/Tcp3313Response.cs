/*
 * An Int16 TotalRowCount plus a TurnoverRecords list, mirroring Tcp3303Response; the list starts
 * as null.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3313Response
    {
        public Int16 TotalRowCount { get; set; }
        public List<Tcp3313ResponseItem> TurnoverRecords { get; set; }
    }
}
