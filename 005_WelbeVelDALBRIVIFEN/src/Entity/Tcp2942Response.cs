/*
 * The first five properties match those of Tcp5942Response, which adds date, trend and trade-time
 * data; MinuteTrendDataLst stays null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp2942Response
    {
        public byte PositionFlag { get; set; }
        public byte InfoLandminesNum { get; set; }
        public byte FiveStarRate { get; set; }
        public Int16 StartRow { get; set; }
        public List<DAL.Entity.QueryMinuteTrendDataItem> MinuteTrendDataLst { get; set; }
    }
}
