/*
 * TotalRowCount is stored apart from FundFOFLst and is never checked against it.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp2993Response
    {
		public short TotalRowCount { get; set; }
		public List<Tcp2993ResponseItem> FundFOFLst { get; set; }
	}
}
