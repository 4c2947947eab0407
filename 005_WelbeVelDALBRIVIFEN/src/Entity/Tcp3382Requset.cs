/*
 * Request for a stock label with a byte type, Int32 ExpirationDate and RequestNumb, and a byte
 * Flag.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3382Requset
    {
        public string StockLabel { get; set; }
        public byte KLineType { get; set; }
        public Int32 ExpirationDate { get; set; }
        public Int32 RequestNumb { get; set; }
        public Byte Flag { get; set; }
    }
}
