/*
 * A time split into six parts, with the year as Int16 and the rest as bytes; none is range-checked
 * here.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp2963Response
    {
        public Int16 RspYear { get; set; }
        public byte RspMonth { get; set; }
        public byte RspDay { get; set; }
        public byte RspHour { get; set; }
        public byte RspMinute { get; set; }
        public byte RspSecond { get; set; }
    }
}
