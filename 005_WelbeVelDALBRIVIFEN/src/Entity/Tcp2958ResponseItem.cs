/*
 * One item of Tcp2958Response: a short count and three int values, all zero until they are set.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp2958ResponseItem
    {
        public Int16 Count { get; set; }
        public int BiddingTime { get; set; }
        public int Multiplier { get; set; }
        public int Addend { get; set; }
    }
}
