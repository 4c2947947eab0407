/*
 * Repeats the five members of Tcp2942Response and adds an int DateTime, a char TradingTrend, and a
 * trade-time count and list.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5942Response
    {
        public byte PositionFlag { get; set; }
        public byte InfoLandminesNum { get; set; }
        public byte FiveStarRate { get; set; }
        public Int16 StartRow { get; set; }
        public List<DAL.Entity.QueryMinuteTrendDataItem> MinuteTrendDataLst { get; set; }
        public int DateTime { get; set; }
        public char TradingTrend { get; set; }
        /// <summary>
        /// TradeTimeNumb and CurrentValueCount are plain ints and are not tied to TradeTimes.Count
        /// or MinuteTrendDataLst.Count.
        /// </summary>
        public int TradeTimeNumb { get; set; }
        public List<TradeTime> TradeTimes { get; set; }
        public int CurrentValueCount { get; set; }
    }
}
