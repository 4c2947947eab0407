/*
 * One int named DateTime, not a System.DateTime, and an Int64 Capital.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3366Response
    {
        public int DateTime { get; set; }
        public Int64 Capital { get; set; }
    }
}
