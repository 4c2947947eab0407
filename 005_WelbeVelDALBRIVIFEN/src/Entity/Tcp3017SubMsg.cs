/*
 * A byte flag, two Int16 values, and DataJson, a payload kept as an unparsed string.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3017SubMsg
    {
        public Byte RspFlag { get; set; }
        public Int16 SubTypeId { get; set; }
        public Int16 SubAttrs { get; set; }
        public string DataJson { get; set; }
    }
}
