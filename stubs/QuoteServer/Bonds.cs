// Stand-in for the quote server: bond services of IBond (5328, 5329, 3353, 3354, 3356, 3357, 3358, 3359,
// 3360). Cash-bond yields, convertible conversion values, premiums and trigger-day counts are computed
// from the generated prices; trades and declarations are generated per bond and day.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelbeVel.Stubs
{
    public sealed partial class Market
    {
        double YearsTo(int ymd) => Math.Max(0.01, (FromYmd(ymd) - Today).TotalDays / 365.0);

        object BondField(Sec s, string f, Snap q)
        {
            double P = q.Price, cpn = s.N("coupon"), yrs = YearsTo((int)s.N("expiry"));
            double ytm = (cpn + (100 - P) / yrs) / ((100 + P) / 2);
            double accrued = cpn * ((Today - FromYmd((int)s.N("value"))).TotalDays % 365) / 365;
            switch (f)
            {
                case "Yield": case "NewYield": case "DealPriceYield": return ytm;
                case "CouponRate": return cpn;
                case "HundredInterest": return accrued;
                case "RemainMaturity": return Math.Round(yrs * 365);
                case "BondRemainSum": return s.N("remain");
                case "MainGrade": return s.S("main");
                case "DebtGrade": return s.S("grade");
                case "ValueDate": case "InterestValueDate": case "CanUseDays": return (int)s.N("value");     // CanUseDays, CanGoBackDays: shown as 起息日, 到期日
                case "ExpiryDate": case "CanGoBackDays": return (int)s.N("expiry");
                case "TotalDays": return Math.Round((FromYmd((int)s.N("expiry")) - FromYmd((int)s.N("value"))).TotalDays);
                case "BondMaturity": return Math.Round((FromYmd((int)s.N("expiry")) - FromYmd((int)s.N("value"))).TotalDays / 365);
                case "MatchNewPrice": case "DealNewPrice": case "DealPrice": case "NewYieldPrice": return P;
                case "MatchVolume": case "DealVolume": return q.Vol;
                case "MatchAmount": return q.Amt;
                case "DealLots": return Math.Round(q.Vol / 10);
                case "BuyDeclareLots": case "SellDeclareLots": return Hash(s.Code + f + q.Idx) % 300 + 10;
                case "DealDatetime": case "RecordDateTime": return Today.Day * 1000000 + HHmm(q.Idx) * 100;   // day*1000000 + hhmmss
                case "TradingStatus": case "ClickStatus": case "ConsultStatus": case "EnquiryStatus": case "BidStatus": case "MatchStatus": case "IntentionStatus": case "PropertyMark": case "TradeMode": case "DealMode": return 1;
                case "QuotationDate": return Ymd(Today);
            }
            return null;
        }

        /// <summary>Convertible-bond fields; ZG* are the underlying stock's.</summary>
        object ConvField(Sec s, string f, Snap q)
        {
            var stk = Find(s.S("stock")); if (stk == null) return null;
            if (f.StartsWith("ZG")) { var sq = Q(stk); var n = f.Substring(2); return n == "Increase" ? (sq.Price - sq.Last) / sq.Last : Get(stk, n, sq); }
            double conv = s.N("conv"), S = Q(stk).Price, worth = 100 / conv * S, P = q.Price, yrs = YearsTo((int)s.N("expiry"));
            var c = Closes(stk);
            Func<double, bool, int> days = (lvl, above) => Enumerable.Range(1, 30).Count(k => above ? c[k] >= conv * lvl : c[k] < conv * lvl);
            switch (f)
            {
                case "ConvBondNewPrice": return conv;
                case "Worth": return worth;
                case "PremiumRate": return P / worth - 1;
                case "BondPremium": return s.N("redeem", 110) / Math.Pow(1.03, yrs);
                case "ArbitrageInterestRate": return (worth - P) / P * 100;
                case "ExpiryYield": return (s.N("redeem", 110) / P - 1) / yrs * 100;
                case "ExpiryRedeemPrice": return s.N("redeem", 110);
                case "ExpiryDate": return (int)s.N("expiry");
                case "IsIncludeInterest": return 1;
                case "CirculateBalance": return s.N("remain");
                case "SatisfyDays": return days(0.85, false);
                case "ResaleSatisfyDays": return days(0.7, false);
                case "RedeemSatisfyDays": return days(1.3, true);
                case "CalDays": case "ResaleCalDays": case "RedeemCalDays": return 30;
                case "UpStandardDays": case "RedeemUpStandardDays": return 15;
                case "ResaleUpStandardDays": return 30;
                case "TriggerProgress": return Math.Min(1, days(0.85, false) / 15.0);
                case "ResaleTriggerProgress": return Math.Min(1, days(0.7, false) / 30.0);
                case "RedeemTriggerProgress": return Math.Min(1, days(1.3, true) / 15.0);
                case "TriggerRate": return 0.85;
                case "ResaleTriggerRate": return 0.7;
                case "RedeemTriggerRate": return 1.3;
                case "TriggerPrice": return conv * 0.85;
                case "ResaleTriggerPrice": return conv * 0.7;
                case "RedeemTriggerPrice": return conv * 1.3;
                case "NextInterestPaymentDate": { var v = FromYmd((int)s.N("start")).AddMonths(-6); var d = new DateTime(Today.Year, v.Month, v.Day); return Ymd(d < Today ? d.AddYears(1) : d); }
                case "NextRedeemDate": case "NextResaleDate": return (int)s.N("expiry");
                case "StartDate": case "ResaleStartDate": case "RedeemStartDate": return (int)s.N("start");
                case "LowPriceThisYear": return Enumerable.Range(1, Math.Max(1, Offset(new DateTime(Today.Year, 1, 1)))).Min(k => Closes(s)[k]);
                case "StkRightRegisDateClosePrice": case "StkRightRegisDateAvgPrice": case "StkRightRegisNextDateAvgPrice": return c[Math.Min(799, Offset(FromYmd((int)s.N("regis"))) + 1)];
                case "StkRightRegisDate": return (int)s.N("regis");
                case "IssuePrice": return 100;
                case "FirstDayOpenPrice": return s.N("firstopen", 100);
                case "DebtGrade": return s.S("grade");
                case "MainGrade": return s.S("main");
            }
            return null;
        }
    }

    public sealed partial class Services
    {
        static readonly string[] BitsConv =
        {
            "ZGStockLabel:t", "ZGStockName:t", "ZGNewPrice:i*d ZGLastClosePrice:i*d", "StockLabel:t", "StockName:t", "NewPrice:i*d LastClosePrice:i*d",
            "ConvBondNewPrice:i*10000", "Worth:i*10000 PremiumRate:i*10000", "BondPremium:i*10000", "ArbitrageInterestRate:i*10000", "ExpiryDate:i",
            "ExpiryYield:i*10000", "DebtGrade:t", "MainGrade:t", "IsIncludeInterest:b ExpiryRedeemPrice:i*d", "CirculateBalance:i*0.0001",
            "NextInterestPaymentDate:i NextRedeemDate:i NextResaleDate:i", "StartDate:i", "ResaleStartDate:i", "RedeemStartDate:i",
            "SatisfyDays:h", "ResaleSatisfyDays:h", "RedeemSatisfyDays:h", "CalDays:h", "ResaleCalDays:h", "RedeemCalDays:h",
            "TriggerProgress:i*10000", "ResaleTriggerProgress:i*10000", "RedeemTriggerProgress:i*10000", "TriggerPrice:i*10000",
            "ResaleTriggerPrice:i*10000", "RedeemTriggerPrice:i*10000", "ZGIncrease:i*10000", "RoseRateToday:i*10000",
            "UpStandardDays:h", "ResaleUpStandardDays:h", "RedeemUpStandardDays:h", "TriggerRate:i*10000", "ResaleTriggerRate:i*10000",
            "RedeemTriggerRate:i*10000", "VolPercentage:h*100 Amount:M*0.0001",
            "SuccessRate:i*10000 IssuePrice:i*d ListingDate:i FirstDayOpenPrice:i*d",
            "PlacementAmount:i*d StkRightRegisDate:i StkRightRegisDateClosePrice:i*d StkRightRegisDateAvgPrice:i*d StkRightRegisNextDateAvgPrice:i*d LowPriceThisYear:i*d"
        };

        static readonly string[] BitsBond =
        {
            "LastClosePrice:i*d OpenPrice:i*d HighPrice:i*d LowPrice:i*d NewPrice:i*d AveragePrice:i*d AdvStopPrice:i*d DecStopPrice:i*d Volume:M Amount:M*0.0001",
            "MatchNewPrice:i*d MatchAmount:M*0.0001 MatchVolume:M",
            "DealDatetime:i DealMode:b ValuationMode:b DealNewPrice:i*d DealLots:i BuyDeclareLots:i SellDeclareLots:i",
            "TradingStatus:b ClickStatus:b ConsultStatus:b EnquiryStatus:b BidStatus:b MatchStatus:b IntentionStatus:b",
            "PropertyMark:b Yield:i*10000 HundredInterest:i*10000 RemainMaturity:i CouponRate:i*10000 BondRemainSum:i*0.0001 MainGrade:t DebtGrade:t",
            "TradeName:t AreaName:t EnterpriseNatureName:t BondTypeName:t IsUDIC:b", "IssuerCode:i IssuerName:t",
            "TradeMode:b RecordDateTime:i DealPrice:i*d DealPriceYield:i*1000000 DealVolume:i SettlementCycle:i SettlementMode:i BuyEntrustPrice:i*d BuyEntrustPriceYield:i*1000000 BuySettlementCycle:i BuySettlementMode:i BuyDealVolume:i BuyDealerMainType:h BuyDealerCode:t BuyTraderCode:t SellEntrustPrice:i*d SellEntrustPriceYield:i*1000000 SellSettlementCycle:i SellSettlementMode:i SellDealVolume:i SellDealerMainType:h SellDealerCode:t SellTraderCode:t",
            "ValueDate:i ExpiryDate:i InterestValueDate:i BondMaturity:i", "NewYieldPrice:i*d NewYield:i*1000000 NewSettlementCycle:i",
            "CanUseDays:i CanGoBackDays:i TotalDays:h", "QuotationDate:i", "BuyBackAveragePrice:i*10000 BuyBackLastClosePrice:i*10000 BuyBackBP:i"
        };

        /// <summary>Sort ids of the bond plug-in's tables.</summary>
        static readonly string[] ConvSort = { null, "ZGNewPrice", "ZGIncrease", "NewPrice", "RoseRateToday", "ConvBondNewPrice", "Worth", "PremiumRate", "BondPremium",
            "ExpiryYield", "ArbitrageInterestRate", "NextInterestPaymentDate", "NextRedeemDate", "NextResaleDate", "StartDate", "ResaleStartDate", "RedeemStartDate",
            "TriggerPrice", "ResaleTriggerPrice", "RedeemTriggerPrice", null, null, null, "SatisfyDays", "ResaleSatisfyDays", "RedeemSatisfyDays", "DebtGrade", "MainGrade",
            "CirculateBalance", "ExpiryRedeemPrice", "TriggerProgress", "ResaleTriggerProgress", "RedeemTriggerProgress" };
        static readonly string[] BondSort = { null, "NewPrice", "RoseRateToday", "Volume", "Amount", "DealLots", "BuyDeclareLots", "SellDeclareLots", "NewYield", "HundredInterest", "DebtGrade", "MainGrade" };
        const int BondDigit = 3, RatePrecision = 4;

        public byte[] S5328(Req q)
        {
            var r = q.Body; int start = r.I16(), count = r.I16(), sortId = r.U8(), sortType = r.U8(); long mask = r.I64() & ((1L << 43) - 1);
            var all = Sort(M.All.Where(s => s.Type == 4), sortId < ConvSort.Length ? ConvSort[sortId] : null, DirLsd(sortType));
            var rows = Page(all, start, count);
            var w = new W().U8(BondDigit).U8(RatePrecision).I64(mask).I16(all.Count).I16(rows.Count);
            foreach (var s in rows) w.Rec(W.Masked(mask, BitsConv), M.Getter(s), BondDigit);
            q.Note = $"sort={sortId}/{sortType} start={start} mask={mask:X} -> {rows.Count}/{all.Count}";
            return w.ToArray();
        }

        public byte[] S5329(Req q)
        {
            var s = Need(q, q.Body.Str()); long mask = q.Body.I64() & ((1L << 43) - 1);
            if (s == null || s.Type != 4) return new byte[0];
            return new W().U8(BondDigit).U8(RatePrecision).I64(mask).Rec(W.Masked(mask, BitsConv), M.Getter(s), BondDigit).ToArray();
        }

        /// <summary>Bond market codes: the plug-in's BondMarketScopeEnum order puts 上海现券买卖 at 4 and 深圳现券买卖 at 5.</summary>
        public byte[] S3359(Req q)
        {
            var r = q.Body; int market = r.I16(), start = r.I32(), count = r.I32(), listType = r.U8(), sortId = r.U8(), sortType = r.U8(); long mask = r.I64() & 0x1FFF;
            string prefix = (string)M.Settings["bondMarkets"]?[market.ToString()] ?? "";
            var all = Sort(M.All.Where(s => s.Type == 3 && s.Code.StartsWith(prefix)), sortId < BondSort.Length ? BondSort[sortId] : null, DirLsd(sortType));
            var rows = Page(all, start, count);
            var w = new W().U8(listType).U8(RatePrecision).I64(mask).I32(all.Count).I32(rows.Count);
            foreach (var s in rows) w.Rec("StockLabel:t StockName:t StockType:b PriceDigit:b" + W.Masked(mask, BitsBond), M.Getter(s), s.Digit);
            q.Note = $"market={market}('{prefix}') sort={sortId}/{sortType} mask={mask:X} -> {rows.Count}/{all.Count}";
            return w.ToArray();
        }

        public byte[] S3360(Req q)
        {
            var s = Need(q, q.Body.Str()); long mask = q.Body.I64() & 0x1FFF;
            if (s == null || s.Type != 3) return new byte[0];
            return new W().U8(s.Digit).U8(RatePrecision).I64(mask).Rec("StockLabel:t StockName:t StockType:b PriceDigit:b" + W.Masked(mask, BitsBond), M.Getter(s), s.Digit).ToArray();
        }

        /// <summary>Settlement way the client names: 103 multilateral net, 104 gross trade by trade.</summary>
        static int SettlementWay(string key) => 103 + (Market.Hash(key + "settle") >> 8) % 2;

        /// <summary>Today's trades of a bond, newest first: one every few minutes from the generated path.</summary>
        List<Func<string, object>> Trades(Sec s)
        {
            var d = M.Path(s, 0); var l = new List<Func<string, object>>(); int n = 0;
            for (int i = 1; i <= M.NowIdx; i++)
            {
                if (Market.Hash(s.Code + "t" + i) % 4 != 0) continue;
                int no = ++n, ii = i; double px = d[0][i], yld = (double)M.Get(s, "Yield", new Snap { Price = px });
                long ts = (long)(Market.IdxTime(M.Today, i).ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds + Market.Hash(s.Code + i) % 60;
                l.Add(f => f == "Bargain" ? no : f == "SoldWay" ? Market.Hash(s.Code + "w" + ii) % 3 + 1 : f == "SoldTime" ? ts : f == "SoldPrice" || f == "BorderPrice" ? px
                    : f == "SoldVolume" ? d[1][ii] / 10 : f == "PriceEarning" ? yld * 100 : f == "Settlement" ? 1 : f == "SettlementWay" ? SettlementWay(s.Code + "w" + ii) : f == "Type" ? 1 : f == "Business" ? 1
                    : f == "Number" ? "T" + no.ToString("D5") : f == "SoldFor" ? (object)(d[1][ii] / 10) : 0);
            }
            l.Reverse();
            return l;
        }

        /// <summary>Declarations (quotes) of a bond, newest first: bid/ask around the price every few minutes.</summary>
        List<Func<string, object>> Declarations(Sec s)
        {
            var d = M.Path(s, 0); var l = new List<Func<string, object>>(); double tick = Math.Pow(10, -s.Digit);
            for (int i = 1; i <= M.NowIdx; i++)
            {
                int h = Market.Hash(s.Code + "d" + i); if (h % 5 != 0) continue;
                double px = d[0][i], bid = px - tick * (h % 9 + 1), ask = px + tick * (h % 7 + 1);
                double yb = (double)M.Get(s, "Yield", new Snap { Price = bid }), ya = (double)M.Get(s, "Yield", new Snap { Price = ask });
                long ts = (long)(Market.IdxTime(M.Today, i).ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
                int way = h % 3 + 1;
                l.Add(f => f == "DeclarationKey" ? h % 100000 : f == "DeclareMeans" ? way : f == "DeclareTime" ? ts : f == "BidPrice" ? bid : f == "SellPrice" ? ask
                    : f == "BidVolume" || f == "SellVolume" ? 100 * (h % 50 + 1) : f == "BuyPriceYield" ? yb * 100 : f == "SellPriceYield" ? ya * 100
                    : f.EndsWith("Time") ? ts : f.EndsWith("Way") ? SettlementWay(f + h) : f.EndsWith("Period") ? 1 : f.EndsWith("Volume") ? 100 * (h % 30)
                    : f == "BuyServiceName" || f == "SellServiceName" ? "做市商" + (h % 4 + 1) : (object)(f.StartsWith("Buy") || f.StartsWith("Bug") || f.StartsWith("Sell") ? "D" + h % 1000 : ""));
            }
            l.Reverse();
            return l;
        }

        const string Trade3353 = "Bargain:i SoldWay:b SoldTime:i SoldPrice:i*d SoldVolume:i";
        static readonly string[] Bits3353 = { "PriceEarning:i*10000", "Settlement:i SettlementWay:i Type:b Business:b", "Number:t SoldFor:i BorderPrice:i*d" };
        const string Decl = "DeclarationKey:u DeclareMeans:b DeclareTime:i BidPrice:i*d BidVolume:i SellPrice:i*d SellVolume:i";
        static readonly string[] BitsDecl =
        {
            "BuyPriceYield:i*10000 SellPriceYield:i*10000",
            "BuyTime:i BuyPeriod:i BuyWay:i BuyNumb:t BugStockLable:t BuyStraightType:t BuyStraightLabel:t BuyServiceName:t BuyTarderNumb:t SellTime:i SellPeriod:i SellWay:i SellNumb:t SellStockLable:t SellStraightType:t SellStraightLabel:t SellServiceName:t SellTarderNumb:t",
            "BuyBackVolume:i BuyTransactionVolume:i SellBackVolume:i SellTransactionVolume:i"
        };

        public byte[] S3353(Req q)
        {
            var r = q.Body; int way = r.U8(), prop = r.I16() & 7, start = r.I32(), n = r.I32(); var s = Need(q, r.Str());
            if (s == null) return new byte[0];
            var all = Trades(s).Where(t => way == 0 || Convert.ToInt32(t("SoldWay")) == way).ToList(); var rows = Page(all, start, n);
            var w = new W().U8(s.Digit).I16(prop).I32(start).I32(all.Count).I32(rows.Count);
            foreach (var t in rows) w.Rec(Trade3353 + W.Masked(prop, Bits3353), t, s.Digit);
            q.Note += $" way={way} -> {rows.Count}/{all.Count} trades";
            return w.ToArray();
        }

        public byte[] S3354(Req q)
        {
            var r = q.Body; int way = r.U8(), prop = r.I16() & 7; var s = Need(q, r.Str());
            if (s == null) return new byte[0];
            var rows = Declarations(s).Where(t => way == 0 || Convert.ToInt32(t("DeclareMeans")) == way).Take(5).ToList();
            var w = new W().U8(s.Digit).I16(prop).I32(rows.Count);
            foreach (var t in rows) w.Rec(Decl + W.Masked(prop, BitsDecl), t, s.Digit);
            q.Note += $" way={way} -> {rows.Count} latest";
            return w.ToArray();
        }

        public byte[] S3356(Req q)
        {
            var r = q.Body; int way = r.U8(), prop = r.I16() & 7, start = r.I32(), n = r.I32(); var s = Need(q, r.Str());
            if (s == null) return new byte[0];
            var all = Declarations(s).Where(t => way == 0 || Convert.ToInt32(t("DeclareMeans")) == way).ToList(); var rows = Page(all, start, n);
            var w = new W().U8(s.Digit).I16(prop).I32(start).I32(all.Count).I32(rows.Count);
            foreach (var t in rows) w.Rec(Decl + W.Masked(prop, BitsDecl), t, s.Digit);
            q.Note += $" way={way} -> {rows.Count}/{all.Count}";
            return w.ToArray();
        }

        /// <summary>3357: matched trades per minute (time hhmmss, raw price, volume); Tag 1 (cash bonds) adds the yield, percent x1000000.</summary>
        public byte[] S3357(Req q)
        {
            var r = q.Body; var s = Need(q, r.Str()); int start = Math.Max(0, r.I32()), n = r.I16();
            if (s == null) return new byte[0];
            var d = M.Path(s, 0); var mins = Enumerable.Range(0, M.NowIdx + 1).ToList(); var rows = Page(mins, start, n);
            var w = new W().U8(s.Type == 3 ? 1 : 2).I32(start).I16(rows.Count);
            foreach (int i in rows)
            {
                w.I32(Market.HHmm(i) * 100).I32((long)Math.Round(d[0][i] * Math.Pow(10, s.Digit))).I64((long)d[1][i]);
                if (s.Type == 3) w.I32((long)Math.Round((double)M.Get(s, "Yield", new Snap { Price = d[0][i] }) * 1e8));
            }
            q.Note += $" from {start} -> {rows.Count}";
            return w.ToArray();
        }

        /// <summary>3358: today's minute trend; YieldMark 1 (cash bonds) adds the yield, percent x1000000, 2 sends none.</summary>
        public byte[] S3358(Req q)
        {
            var r = q.Body; var s = Need(q, r.Str()); int start = Math.Max((short)0, r.I16());
            if (s == null) return new byte[0];
            var d = M.Path(s, 0); bool yld = s.Type == 3; int last = M.NowIdx;
            var w = new W().U8(yld ? 1 : 2).U8(Reminders(s).Count()).U8(0).I16(start).I16(Math.Max(0, last - start + 1));
            double cv = 0, ca = 0;
            for (int i = 0; i <= last; i++)
            {
                cv += d[1][i]; ca += d[1][i] * d[0][i]; if (i < start) continue;
                double sc = Math.Pow(10, s.Digit);
                w.I32((long)(Market.IdxTime(M.Today, i).ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds).I32((long)Math.Round(d[0][i] * sc)).I64((long)d[1][i]).I32((long)Math.Round(ca / cv * sc));
                if (yld) w.I32((long)Math.Round((double)M.Get(s, "Yield", new Snap { Price = d[0][i] }) * 1e8));
            }
            q.Note += $" from {start} -> {Math.Max(0, last - start + 1)}";
            return w.ToArray();
        }
    }
}
