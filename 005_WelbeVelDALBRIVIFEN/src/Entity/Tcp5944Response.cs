/*
 * An Int16 TotalItemCount and PackageId, with a byte flag and a list of Tcp5944ResponseItem rows.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5944Response
    {
        public byte PositionsFlag { get; set; }
        public Int16 TotalItemCount { get; set; }
        public Int16 PackageId { get; set; }
        public List<Tcp5944ResponseItem> KLines { get; set; }
    }
}
