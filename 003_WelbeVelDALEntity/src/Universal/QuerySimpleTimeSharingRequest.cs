/*
 * Request item naming a stock and the row its data should start from.
 */
using System;

namespace WelbeVel.DAL.Entity.Universal
{
    public class QuerySimpleTimeSharingRequest
    {
        public string StockLabel { get; set; }

        public Int16 StartRow { get; set; }
    }
}
