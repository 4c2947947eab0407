/*
 * A flat snapshot of fourteen char and numeric fields, with the same members as Tcp3312Response,
 * mixing int prices with uint volumes.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3302Response
    {
        public Int16 TotalTimesharing { get; set; }
        public char TradingStatus { get; set; }
        public int RegularPrice { get; set; }
        /// <summary>
        /// AfterVolume, AfterAmount and the two CancellationsCount fields are uint and cannot go
        /// negative; the other numeric fields are signed.
        /// </summary>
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
