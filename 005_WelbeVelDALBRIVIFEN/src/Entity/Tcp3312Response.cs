/*
 * Carries the same fourteen members as Tcp3302Response, but as a separate class, so values must be
 * copied field by field between the two.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3312Response
    {
        public Int16 TotalTimesharing { get; set; }
        public char TradingStatus { get; set; }
        /// <summary>
        /// AfterVolume, AfterAmount and the two CancellationsCount fields are uint; all the other
        /// numeric fields are signed.
        /// </summary>
        public int RegularPrice { get; set; }
        public uint AfterVolume { get; set; }
        public uint AfterAmount { get; set; }
        public int BuyPrice { get; set; }
        public int Purchaseuantity { get; set; }
        public int SellPrice { get; set; }
        public int SalesReport { get; set; }
        public int DealOfNumb { get; set; }
        public int BuyerCancellationsNum { get; set; }
        public uint BuyerCancellationsCount { get; set; }
        public int SellerCancellationsNum { get; set; }
        public uint SellerCancellationsCount { get; set; }
    }
}
