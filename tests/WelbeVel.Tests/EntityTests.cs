/*
 * Checks three values that DAL entities derive: Unix-second timestamps turned into local DateTime
 * values, and the log text that request objects build with Obj2String.
 */
using System;
using WelbeVel.DAL.Entity;
using WelbeVel.DALYun.Entity;
using Xunit;

namespace WelbeVel.Tests
{
    public class EntityTests
    {
        [Fact]
        public void SignalTimestampsBecomeLocalTimes()
        {
            // 1700000000 seconds after the Unix epoch is 22:13:20 UTC on 14 November 2023, which
            // the first assertion converts to local time.
            var list = new ResponseSingalList { ShiJian = 1700000000 };
            var item = new SingalListShuJu { XinHaoShiJian = 1700000060.4 };

            Assert.Equal(new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc).ToLocalTime(), list.DateTimeShiJian);
            // The signal time is 60.4 seconds later, yet the test expects exactly one minute on
            // the DateTime while the raw double keeps its fraction.
            Assert.Equal(list.DateTimeShiJian.AddMinutes(1), item.DateTimeXinHaoShiJian);
            Assert.Equal(1700000060.4, item.XinHaoShiJian);
        }

        [Fact]
        public void StockListRequestLogsCodesAndUnsignedMask()
        {
            var request = new QueryStockSHSZLstRequest { FieldAttn = int.MinValue, StockCodeLst = new[] { "SH600000", "SZ000001" } };

            // int.MinValue has only bit 31 set, so the expected text shows the mask read as
            // unsigned, 2147483648.
            Assert.Contains("FieldAttn:2147483648", request.Obj2String());
            Assert.EndsWith("Codes:SH600000,SZ000001", request.Obj2String());
            request.StockCodeLst = null;
            Assert.EndsWith("Codes:", request.Obj2String());
        }

        [Fact]
        public void FutureListRequestLogDependsOnRange()
        {
            var request = new WelbeVel.DAL.Entity.Future.QueryFutureListRequest { ListRange = 2, FutureLabel = "CU" };
            Assert.EndsWith("期货板块代码:CU", request.Obj2String());

            request.ListRange = 3;
            Assert.DoesNotContain("期货板块代码", request.Obj2String());

            request.ListRange = 1;
            // Range 1 with only FutureLabel set is expected to throw ArgumentNullException instead
            // of building a log line.
            Assert.Throws<ArgumentNullException>(() => request.Obj2String());
        }
    }
}
