/*
 * Turns bond and convertible-bond queries sent to the data-access layer into client model objects
 * for one shared service instance. Most query methods build a request, call the matching Bond
 * operation on clientAppContext.DALServiceContext, and convert each returned row. Scaled integers
 * are divided by 10 to the power of the response's price or increase precision, or by fixed
 * factors such as 10000 and 1000000. Optional field groups are copied only when their bit is set
 * in the response mask. The two list converters write into the shared
 * clientAppContext.DataContext.Stock.StockPrices cache and update the entry for each stock label
 * in place, so returned rows and cached entries are usually the same instances. Two static
 * name-to-ID tables, filled by the constructor, turn sort property names into the numeric sort
 * field IDs that list requests carry.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using WelbeVel.Base;
using WelbeVel.Base.Log;
using WelbeVel.Core.Business;
using WelbeVel.Core.Interface;
using WelbeVel.DAL.Entity;
using WelbeVel.Model;

namespace WelbeVel.Plugin.Bond.Business
{
    /// <summary>
    /// 债券服务实现
    /// </summary>
    [Export("BondService", typeof(IBondService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class BondService : ServiceBase, IBondService
    {
        /// <summary>
        /// Maps a spot-bond sort property name to the numeric sort field ID used in list requests,
        /// and is read by GetBondSortFieldId. Because it is static, every instance shares it, and
        /// each constructor call replaces it with a freshly built table.
        /// </summary>
        public static Dictionary<string, byte> BondSortFieldIdDictionary;

        /// <summary>
        /// Convertible-bond counterpart read by GetConvBondSortFieldId. A name can map to a
        /// different ID here: NewPrice is 1 in the spot table but 3 in this one, and RoseRateToday
        /// is 2 there but 4 here.
        /// </summary>
        public static Dictionary<string, byte> ConvBondSortFieldIdDictionary;

        /// <summary>
        /// Keys in both tables must stay unique, because Dictionary.Add throws on a duplicate and
        /// the constructor would fail. Lookups use the default case-sensitive ordinal comparer, so
        /// "newprice" does not match "NewPrice".
        /// </summary>
        public BondService()
        {
            // 现券列表排序字段ID表
            BondSortFieldIdDictionary = new Dictionary<string, byte>();
            BondSortFieldIdDictionary.Add("NewPrice", 1);// 现价
            BondSortFieldIdDictionary.Add("RoseRateToday", 2);// 今日涨幅
            BondSortFieldIdDictionary.Add("Volume", 3); // 总量
            BondSortFieldIdDictionary.Add("Amount", 4);// 总额
            BondSortFieldIdDictionary.Add("DealLots", 5);// 成交手数
            BondSortFieldIdDictionary.Add("BuyDeclareLots", 6);// 买价(申买手数)
            BondSortFieldIdDictionary.Add("SellDeclareLots", 7);// 卖价(申卖手数)
            BondSortFieldIdDictionary.Add("NewYield", 8);// 现价收益
            BondSortFieldIdDictionary.Add("HundredInterest", 9);// 百元净价
            BondSortFieldIdDictionary.Add("DebtGrade", 10);// 债项评级
            BondSortFieldIdDictionary.Add("MainGrade", 11);// 主体评级

            // 可转债
            ConvBondSortFieldIdDictionary = new Dictionary<string, byte>();
            ConvBondSortFieldIdDictionary.Add("ZGNewPrice", 1);
            ConvBondSortFieldIdDictionary.Add("ZGIncrease", 2);
            ConvBondSortFieldIdDictionary.Add("NewPrice", 3); // 现价
            ConvBondSortFieldIdDictionary.Add("RoseRateToday", 4); // 今日涨幅
            ConvBondSortFieldIdDictionary.Add("ConvBondNewPrice", 5);
            ConvBondSortFieldIdDictionary.Add("Worth", 6);
            ConvBondSortFieldIdDictionary.Add("PremiumRate", 7);
            ConvBondSortFieldIdDictionary.Add("BondPremium", 8);
            ConvBondSortFieldIdDictionary.Add("ExpiryYield", 9); // 下修到期收益率
            ConvBondSortFieldIdDictionary.Add("ArbitrageInterestRate", 10);// 套利利息成本
            ConvBondSortFieldIdDictionary.Add("NextInterestPaymentDate", 11);// 下一个付息日
            ConvBondSortFieldIdDictionary.Add("NextRedeemDate", 12);
            ConvBondSortFieldIdDictionary.Add("NextResaleDate", 13);
            ConvBondSortFieldIdDictionary.Add("StartDate", 14);
            ConvBondSortFieldIdDictionary.Add("ResaleStartDate", 15);
            ConvBondSortFieldIdDictionary.Add("RedeemStartDate", 16);
            ConvBondSortFieldIdDictionary.Add("TriggerPrice", 17);
            ConvBondSortFieldIdDictionary.Add("ResaleTriggerPrice", 18);
            ConvBondSortFieldIdDictionary.Add("RedeemTriggerPrice", 19);
            // IDs jump from 19 to 23 at this entry. No name maps to 20, 21 or 22, so those IDs
            // reach a request only if a caller passes them in directly.
            ConvBondSortFieldIdDictionary.Add("SatisfyDays", 23);
            ConvBondSortFieldIdDictionary.Add("ResaleSatisfyDays", 24);
            ConvBondSortFieldIdDictionary.Add("RedeemSatisfyDays", 25);
            ConvBondSortFieldIdDictionary.Add("DebtGrade", 26); // 债项评级
            ConvBondSortFieldIdDictionary.Add("MainGrade", 27); // 主体评级
            ConvBondSortFieldIdDictionary.Add("CirculateBalance", 28);
            ConvBondSortFieldIdDictionary.Add("ExpiryRedeemPrice", 29); // 下修到期赎回价
            ConvBondSortFieldIdDictionary.Add("TriggerProgress", 30);
            ConvBondSortFieldIdDictionary.Add("ResaleTriggerProgress", 31);
            ConvBondSortFieldIdDictionary.Add("RedeemTriggerProgress", 32);
        }

        #region 转债
        /// <summary>
        /// 获取现券列表排序字段ID
        /// </summary>
        public byte GetBondSortFieldId(string sortingProperty, byte defaultId = 0)
        {
            // Falls back to defaultId for a null or empty name and for any name missing from the
            // table. On a miss TryGetValue leaves 0, which is then overwritten. Example: "Volume"
            // returns 3, while "Price" or null with defaultId 1 returns 1.
            byte sortingFieldId = 0;
            if (string.IsNullOrEmpty(sortingProperty) ||
                !BondSortFieldIdDictionary.TryGetValue(sortingProperty, out sortingFieldId))
            {
                sortingFieldId = defaultId;
            }
            return sortingFieldId;
        }

        /// <summary>
        /// 获取可转债列表排序字段ID
        /// </summary>
        public byte GetConvBondSortFieldId(string sortingProperty, byte defaultId = 0)
        {
            // Uses the same fallback rule against the convertible table. "PremiumRate" returns 7,
            // but "HundredInterest", which only the spot table holds, returns defaultId.
            byte sortingFieldId = 0;
            if (string.IsNullOrEmpty(sortingProperty) ||
                !ConvBondSortFieldIdDictionary.TryGetValue(sortingProperty, out sortingFieldId))
            {
                sortingFieldId = defaultId;
            }
            return sortingFieldId;
        }

        /// <summary>
        /// 查询可转债列表
        /// </summary>
        public List<ConvBondStockPrice> QueryConvBondList(short startSeq, short rowCount, byte sortFieldId,
            SortTypeEnum sortType, long requestMark, ref short totalRowCount)
        {
            // The result is never null. It stays empty when the response or its row list is null.
            // totalRowCount keeps the caller's value when the response is null.
            List<ConvBondStockPrice> bondStockPriceList = new List<ConvBondStockPrice>();

            // The sort direction enum is narrowed to a byte for the request. requestMark goes
            // through unchanged, and the response's own ResponseMask, not this value, decides
            // which field groups get copied.
            QueryConvBondListRequest request = new QueryConvBondListRequest
            {
                StartSeq = startSeq,
                RowCount = rowCount,
                SortFieldId = sortFieldId,
                SortType = (byte) sortType,
                RequestMark = requestMark,
            };

            // The second argument is an empty string, as in every data-access call in this class.
            QueryConvBondListResponse response
                = this.clientAppContext.DALServiceContext.Bond.QueryConvBondList(request, "");

            if (response != null)
            {
                totalRowCount = response.TotalRowCount;

                if (response.BondStockList != null)
                {
                    // Converts the 64-bit mask into a 64-character string of '0' and '1', most
                    // significant bit first, so index 63 is bit 0 and index 63-n is bit n.
                    // Example: a mask of 5 (binary 101) sets indices 63 and 61, so only the
                    // conversion-stock code group and the conversion-price group are copied. The
                    // string is built once and used for every row.
                    string binFieldAttnStr = Convert.ToString(response.ResponseMask, 2).PadLeft(64, '0');

                    foreach (var bondItem in response.BondStockList)
                    {
                        // A null row still adds this blank ConvBondStockPrice, so list positions
                        // line up with the server's rows. QueryBondList skips null rows instead.
                        ConvBondStockPrice bondStockPrice = new ConvBondStockPrice();

                        if (bondItem != null)
                        {
                            // Passes the row's own StockLabel as the cache key. The object
                            // returned is the cached instance for that label whenever the cache
                            // holds a ConvBondStockPrice under it.
                            bondStockPrice = this.ToConvBondStockPrice(bondItem.StockLabel, binFieldAttnStr,
                                response.PriceDigit, response.IncreasePrecision, bondItem);
                        }

                        bondStockPriceList.Add(bondStockPrice);

                    }
                }
            }

            return bondStockPriceList;
        }

        /// <summary>
        /// 转化成可转债数据
        /// </summary>
        private ConvBondStockPrice ToConvBondStockPrice(string stockLabel,
            string fieldAttnStr, byte pricePrecision, byte increasePrecision, QueryConvBondStockItem item)
        {
            // TryAdd stores this new object only if the label has no entry yet. Otherwise the
            // existing entry stays, and the read-back below discards this object. The entry is
            // then updated in place, so fields whose mask bits are clear keep whatever an earlier
            // response stored.
            ConvBondStockPrice bondStockPrice = new ConvBondStockPrice();
            this.clientAppContext.DataContext.Stock.StockPrices.TryAdd(stockLabel, bondStockPrice);
            if (string.IsNullOrEmpty(stockLabel))
            {
                // The warning is logged after the cache insert has already been tried with the
                // empty label as its key.
                Logger.Warn($"接口5328 股票代码为空");
            }
            // Reads back whatever the cache holds for the label. If that entry is another
            // StockPrice type, 'as' yields null and the next branch uses a detached object that is
            // never written to the cache. ToBondStockPrice, by contrast, replaces such an entry.
            bondStockPrice = this.clientAppContext.DataContext.Stock.StockPrices[stockLabel] as ConvBondStockPrice;

            if (bondStockPrice == null)
            {
                bondStockPrice = new ConvBondStockPrice();
            }

            // Both scale factors are 10 to the power of a precision. Example: pricePrecision 3
            // gives 1000, so a raw price of 102350 becomes 102.35; increasePrecision 4 gives a
            // ratePrecision of 10000.
            decimal priceDigit = DataConvert.Object2Decimal(Math.Pow(10, pricePrecision), 2);
            decimal ratePrecision = DataConvert.Object2Decimal(Math.Pow(10, increasePrecision), 2);
            // The precisions are stored on the object as received, not as the derived factors, so
            // consumers can rebuild the same scale.
            bondStockPrice.PriceDigit = pricePrecision;
            bondStockPrice.IncreasePrecision = increasePrecision;
            bondStockPrice.StockType = StockTypeEnum.ConvBond;

            // 转股代码
            if (fieldAttnStr[63] == '1')
            {
                bondStockPrice.ZGStockLabel = item.ZGStockLabel;
                // The display code drops the first two characters of the label. A null label
                // yields null through ?., and a label shorter than two characters makes Substring
                // throw ArgumentOutOfRangeException.
                bondStockPrice.ZGStockDisplayCode = item.ZGStockLabel?.Substring(2);
            }

            // 转股名称
            if (fieldAttnStr[62] == '1')
            {
                bondStockPrice.ZGStockName = item.ZGStockName;
            }

            // 转股价
            if (fieldAttnStr[61] == '1')
            {
                // The stock's new and last-close prices are scaled with the bond's price precision
                // from the response header; no separate precision exists for the stock.
                bondStockPrice.ZGNewPrice = DataConvert.Object2Decimal(item.ZGNewPrice, 0) / priceDigit;
                bondStockPrice.ZGLastClosePrice = DataConvert.Object2Decimal(item.ZGLastClosePrice, 0) / priceDigit;
            }

            // 撮合市场内码
            if (fieldAttnStr[60] == '1')
            {
                // This overwrites the stored label only when bit 3 is set. In QueryConvBond the
                // cache key is the requested label, so this field holds whatever label the row
                // itself carries.
                bondStockPrice.StockLabel = item.StockLabel;
                bondStockPrice.StockDisplayCode = item.StockLabel?.Substring(2);
            }

            // 转债名称
            if (fieldAttnStr[59] == '1')
            {
                bondStockPrice.StockName = item.StockName;
            }

            // 转债现价
            if (fieldAttnStr[58] == '1')
            {
                bondStockPrice.NewPrice = DataConvert.Object2Decimal(item.NewPrice, 0) / priceDigit;
                // LastClosePrice is set equal to LastRealClosePrice, so both start from the same
                // close value for this row.
                bondStockPrice.LastRealClosePrice = DataConvert.Object2Decimal(item.LastClosePrice, 0) / priceDigit;
                bondStockPrice.LastClosePrice = bondStockPrice.LastRealClosePrice;
            }

            // 转债百元价值
            if (fieldAttnStr[57] == '1')
            {
                // The divisor is fixed at 10000 whatever pricePrecision is: a raw 1234567 becomes
                // 123.4567.
                bondStockPrice.ConvBondNewPrice = DataConvert.Object2Decimal(item.ConvBondNewPrice, 0) / 10000;
            }

            // 理论价值
            if (fieldAttnStr[56] == '1')
            {
                bondStockPrice.Worth = DataConvert.Object2Decimal(item.Worth, 0) / 10000;
                // Worth uses the fixed 10000 divisor, while PremiumRate becomes a percentage. With
                // ratePrecision 10000, a raw 2550 gives 0.255 and then 25.5.
                bondStockPrice.PremiumRate = DataConvert.Object2Decimal(item.PremiumRate, 0) / ratePrecision * 100;
            }

            // 债券溢价(元)，含小数点2位
            if (fieldAttnStr[55] == '1')
            {
                // Fixed divisor of 10000, independent of both precisions from the response.
                bondStockPrice.BondPremium = DataConvert.Object2Decimal(item.BondPremium, 0) / 10000;
            }

            // 套利利息成本
            if (fieldAttnStr[54] == '1')
            {
                // Divided by ratePrecision without the *100 used by the percentage fields: a raw
                // 150 with ratePrecision 10000 gives 0.015.
                bondStockPrice.ArbitrageInterestRate = DataConvert.Object2Decimal(item.ArbitrageInterestRate, 0) / ratePrecision;
            }

            // 到期日
            if (fieldAttnStr[53] == '1')
            {
                bondStockPrice.ExpiryDate = item.ExpiryDate;
            }

            // 下修到期收益率
            if (fieldAttnStr[52] == '1')
            {
                // Uses the same unmultiplied ratePrecision scale as ArbitrageInterestRate.
                bondStockPrice.ExpiryYield = DataConvert.Object2Decimal(item.ExpiryYield, 0) / ratePrecision;
            }

            // 债项评级
            if (fieldAttnStr[51] == '1')
            {
                bondStockPrice.DebtGrade = item.DebtGrade;
            }

            // 主体评级
            if (fieldAttnStr[50] == '1')
            {
                bondStockPrice.MainGrade = item.MainGrade;
            }

            // 赎回计息提示
            if (fieldAttnStr[49] == '1')
            {
                bondStockPrice.IsIncludeInterest = item.IsIncludeInterest;
                // ExpiryRedeemPrice shares a mask bit with the interest flag and uses the price
                // precision.
                bondStockPrice.ExpiryRedeemPrice = DataConvert.Object2Decimal(item.ExpiryRedeemPrice, 0) / priceDigit;
            }

            // 流通份额
            if (fieldAttnStr[48] == '1')
            {
                // CirculateBalance arrives in units of 10000, so a raw 12 is stored as 120000.
                bondStockPrice.CirculateBalance = item.CirculateBalance * 10000L;
            }

            // 付息日
            if (fieldAttnStr[47] == '1')
            {
                // One mask bit (index 47, bit 16) carries all three next dates together.
                bondStockPrice.NextInterestPaymentDate = item.NextInterestPaymentDate;
                bondStockPrice.NextResaleDate = item.NextResaleDate;
                bondStockPrice.NextRedeemDate = item.NextRedeemDate;
            }

            // 转股起始日
            if (fieldAttnStr[46] == '1')
            {
                // Dates and day counts from bit 17 (index 46) through bit 25 (index 38) are copied
                // as they arrive, with no scaling.
                bondStockPrice.StartDate = item.StartDate;
            }

            // 回售开始日
            if (fieldAttnStr[45] == '1')
            {
                bondStockPrice.ResaleStartDate = item.ResaleStartDate;
            }

            // 赎回开始日
            if (fieldAttnStr[44] == '1')
            {
                bondStockPrice.RedeemStartDate = item.RedeemStartDate;
            }

            // 转股满足天数
            if (fieldAttnStr[43] == '1')
            {
                bondStockPrice.SatisfyDays = item.SatisfyDays;
            }

            // 回售满足天数
            if (fieldAttnStr[42] == '1')
            {
                bondStockPrice.ResaleSatisfyDays = item.ResaleSatisfyDays;
            }

            // 赎回满足天数
            if (fieldAttnStr[41] == '1')
            {
                bondStockPrice.RedeemSatisfyDays = item.RedeemSatisfyDays;
            }

            // 转股成计算天数
            if (fieldAttnStr[40] == '1')
            {
                bondStockPrice.CalDays = item.CalDays;
            }

            // 回售成计算天数
            if (fieldAttnStr[39] == '1')
            {
                bondStockPrice.ResaleCalDays = item.ResaleCalDays;
            }

            // 赎回成计算天数
            if (fieldAttnStr[38] == '1')
            {
                bondStockPrice.RedeemCalDays = item.RedeemCalDays;
            }

            // 转股触发进度
            if (fieldAttnStr[37] == '1')
            {
                // Math.Min caps the raw progress at ratePrecision, so the percentage never goes
                // above 100. With ratePrecision 10000, a raw 13000 is cut to 10000 and gives 100,
                // while 4200 gives 42. Only the upper bound is capped.
                bondStockPrice.TriggerProgress = DataConvert.Object2Decimal(Math.Min(ratePrecision, item.TriggerProgress), 0) / ratePrecision * 100;
            }

            // 回售触发进度
            if (fieldAttnStr[36] == '1')
            {
                // Uses the same 100 cap as TriggerProgress.
                bondStockPrice.ResaleTriggerProgress = DataConvert.Object2Decimal(Math.Min(ratePrecision, item.ResaleTriggerProgress), 0) / ratePrecision * 100;
            }

            // 赎回触发进度
            if (fieldAttnStr[35] == '1')
            {
                // Uses the same 100 cap as TriggerProgress.
                bondStockPrice.RedeemTriggerProgress = DataConvert.Object2Decimal(Math.Min(ratePrecision, item.RedeemTriggerProgress), 0) / ratePrecision * 100;
            }

            // 转股触发价格
            if (fieldAttnStr[34] == '1')
            {
                // The trigger prices use the fixed 10000 divisor, not pricePrecision.
                bondStockPrice.TriggerPrice = DataConvert.Object2Decimal(item.TriggerPrice, 0) / 10000;
            }

            // 回售触发价格
            if (fieldAttnStr[33] == '1')
            {
                bondStockPrice.ResaleTriggerPrice = DataConvert.Object2Decimal(item.ResaleTriggerPrice, 0) / 10000;
            }

            // 赎回触发价格
            if (fieldAttnStr[32] == '1')
            {
                bondStockPrice.RedeemTriggerPrice = DataConvert.Object2Decimal(item.RedeemTriggerPrice, 0) / 10000;
            }

            // 转股价涨幅
            if (fieldAttnStr[31] == '1')
            {
                // Percentage on the ratePrecision scale: a raw -150 with ratePrecision 10000 gives
                // -1.5.
                bondStockPrice.ZGIncrease = DataConvert.Object2Decimal(item.ZGIncrease, 0) / ratePrecision * 100;
            }

            // 今日涨幅
            if (fieldAttnStr[30] == '1')
            {
                // The day's rise rate is taken straight from the server here. ToBondStockPrice
                // instead derives it from new and last-close prices.
                bondStockPrice.RoseRateToday = DataConvert.Object2Decimal(item.RoseRateToday, 0) / ratePrecision * 100;
            }

            // 转股价连续大于规定比例的统计天数
            if (fieldAttnStr[29] == '1')
            {
                // The three up-standard day counts (bits 34 to 36) are copied without scaling.
                bondStockPrice.UpStandardDays = item.UpStandardDays;
            }

            // 回售价连续大于规定比例的统计天数
            if (fieldAttnStr[28] == '1')
            {
                bondStockPrice.ResaleUpStandardDays = item.ResaleUpStandardDays;
            }

            // 赎回价连续大于规定比例的统计天数
            if (fieldAttnStr[27] == '1')
            {
                bondStockPrice.RedeemUpStandardDays = item.RedeemUpStandardDays;
            }

            // 转股触发比例
            if (fieldAttnStr[26] == '1')
            {
                // Trigger rates become percentages like the progress fields but have no 100 cap: a
                // raw 13000 with ratePrecision 10000 gives 130.
                bondStockPrice.TriggerRate = DataConvert.Object2Decimal(item.TriggerRate, 0) / ratePrecision * 100;
            }

            // 回售触发比例
            if (fieldAttnStr[25] == '1')
            {
                bondStockPrice.ResaleTriggerRate = DataConvert.Object2Decimal(item.ResaleTriggerRate, 0) / ratePrecision * 100;
            }

            // 赎回触发比例
            if (fieldAttnStr[24] == '1')
            {
                bondStockPrice.RedeemTriggerRate = DataConvert.Object2Decimal(item.RedeemTriggerRate, 0) / ratePrecision * 100;
            }

            // 换手率；成交总量
            if (fieldAttnStr[23] == '1')
            {
                // VolPercentage uses a fixed divisor of 100 rather than ratePrecision, so a raw
                // 356 gives 3.56. Amount is decoded by SMWORD2Long and then multiplied by 10000.
                bondStockPrice.VolPercentage = DataConvert.Object2Decimal(item.VolPercentage, 0) / 100;
                bondStockPrice.Amount = DataConvert.SMWORD2Long(item.Amount) * 10000; ;
            }

            // 转股率
            if (fieldAttnStr[22] == '1')
            {
                // Issue price, listing date and first-day open share a mask bit with the
                // conversion rate. The prices use pricePrecision, while SuccessRate becomes a
                // percentage.
                bondStockPrice.SuccessRate = DataConvert.Object2Decimal(item.SuccessRate, 0) / ratePrecision * 100;
                bondStockPrice.IssuePrice = DataConvert.Object2Decimal(item.IssuePrice, 0) / priceDigit;
                bondStockPrice.ListingDate = item.ListingDate;
                bondStockPrice.FirstDayOpenPrice = DataConvert.Object2Decimal(item.FirstDayOpenPrice, 0) / priceDigit;
            }

            // 配售
            if (fieldAttnStr[21] == '1')
            {
                // Every placement price, PlacementAmount included, is scaled by pricePrecision.
                bondStockPrice.PlacementAmount = DataConvert.Object2Decimal(item.PlacementAmount, 0) / priceDigit;
                bondStockPrice.StkRightRegisDate = item.StkRightRegisDate;
                bondStockPrice.StkRightRegisDateClosePrice = DataConvert.Object2Decimal(item.StkRightRegisDateClosePrice, 0) / priceDigit;
                bondStockPrice.StkRightRegisDateAvgPrice = DataConvert.Object2Decimal(item.StkRightRegisDateAvgPrice, 0) / priceDigit;
                bondStockPrice.StkRightRegisNextDateAvgPrice = DataConvert.Object2Decimal(item.StkRightRegisNextDateAvgPrice, 0) / priceDigit;
                bondStockPrice.LowPriceThisYear = DataConvert.Object2Decimal(item.LowPriceThisYear, 0) / priceDigit;
            }


            // Runs on every conversion whatever bits are set. It stamps the current local time
            // through GetTimeStampTen and sets the base-info flag. With a mask of zero, only these
            // two, the precisions and StockType change.
            bondStockPrice.LastBaseDataUpDataTime = DataConvert.GetTimeStampTen(DateTime.Now);
            bondStockPrice.IsHave5990BaseInfo = true;
            return bondStockPrice;
        }

        /// <summary>
        /// 查询单个可转债标的
        /// </summary>
        public ConvBondStockPrice QueryConvBond(string stockLabel, long requestMark, ref long responseMark)
        {
            // responseMark is written only when a bond comes back. Otherwise the caller's value is
            // kept and null is returned.
            QueryConvBondRequest request = new QueryConvBondRequest
            {
                StockLabel = stockLabel,
                RequestMark = requestMark
            };

            QueryConvBondResponse response
                = this.clientAppContext.DALServiceContext.Bond.QueryConvBond(request, "");

            ConvBondStockPrice bondStockPrice = null;

            if (response != null && response.ConvBondStock != null)
            {
                responseMark = response.ResponseMask;
                string binFieldAttnStr = Convert.ToString(response.ResponseMask, 2).PadLeft(64, '0');

                // Unlike the list query, the cache key here is the requested stockLabel, not the
                // label inside the returned row.
                bondStockPrice = this.ToConvBondStockPrice(stockLabel, binFieldAttnStr,
                    response.PriceDigit, response.IncreasePrecision, response.ConvBondStock);
            }

            return bondStockPrice;
        }

        #endregion

        /// <summary>
        /// 债券历史分笔成交
        /// </summary>
        /// <param name="trading"></param>
        /// <param name="property"></param>
        /// <param name="startRow"></param>
        /// <param name="numb"></param>
        /// <param name="stockLabel"></param>
        /// <returns></returns>
        public HistoryBondVolume QueryHistoryBondVolume(byte trading, short property, int startRow, int numb, string stockLabel)
        {
            // Request fields pass straight through. Which optional columns get filled depends on
            // the response's Attribute, not on this request.
            QueryHistoryBondVolumeRequest queryHistoryBondVolumeRequest = new QueryHistoryBondVolumeRequest();
            queryHistoryBondVolumeRequest.Trading = trading;
            queryHistoryBondVolumeRequest.Property = property;
            queryHistoryBondVolumeRequest.StartRow = startRow;
            queryHistoryBondVolumeRequest.Numb = numb;
            queryHistoryBondVolumeRequest.StockLabel = stockLabel;
            QueryHistoryBondVolumeResponse tqueryHistoryBondVolumeResponse = this.clientAppContext.DALServiceContext.Bond.QueryHistoryBondVolume(queryHistoryBondVolumeRequest, "");
            HistoryBondVolume historyBondVolume = new HistoryBondVolume();
            historyBondVolume.QueryHistoryBondVolumeItems = new List<HistoryBondVolumeItem>();
            // A null response yields an object with an empty item list and default header values,
            // not null.
            if (tqueryHistoryBondVolumeResponse == null)
            {
                return historyBondVolume;
            }
            historyBondVolume.PriceDigit = tqueryHistoryBondVolumeResponse.PriceDigit;
            historyBondVolume.StartRow = tqueryHistoryBondVolumeResponse.StartRow;
            historyBondVolume.TotalCount = tqueryHistoryBondVolumeResponse.TotalCount;
            historyBondVolume.QueryHistoryBondVolumeItems = new List<HistoryBondVolumeItem>();
            // Attribute is padded to 16 binary digits, so index 15 is bit 0, 14 is bit 1 and 13 is
            // bit 2, as long as the value needs no more than 16 digits. Example: Attribute 3 fills
            // PriceEarning and the bond-attribute group but not the extension group.
            string binFieldAttnStr = Convert.ToString(tqueryHistoryBondVolumeResponse.Attribute, 2).PadLeft(16, '0');
            // The price scale is computed once per response and applied to both SoldPrice and
            // BorderPrice.
            decimal priceDigit = DataConvert.Object2Decimal(Math.Pow(10, tqueryHistoryBondVolumeResponse.PriceDigit), 2);
            if (tqueryHistoryBondVolumeResponse != null && tqueryHistoryBondVolumeResponse.QueryHistoryBondVolumeItems != null)
            {
                foreach (QueryHistoryBondVolumeItem item in tqueryHistoryBondVolumeResponse.QueryHistoryBondVolumeItems)
                {
                    HistoryBondVolumeItem historyBondVolumeItem = new HistoryBondVolumeItem();
                    historyBondVolumeItem.Bargain = item.Bargain;
                    // SoldWay is cast directly to BondTradeTypeEnum. A value with no named member
                    // still casts and is kept as a bare number.
                    historyBondVolumeItem.SoldWay = (BondTradeTypeEnum)item.SoldWay;
                    historyBondVolumeItem.SoldTime = item.SoldTime;
                    historyBondVolumeItem.SoldPrice = DataConvert.Object2Decimal(item.SoldPrice, 0) / priceDigit;
                    historyBondVolumeItem.SoldVolume = (long)item.SoldVolume;

                    #region 条件显示
                    if (binFieldAttnStr[15] == '1') // 赎回计息提示
                    {
                        // PriceEarning uses the fixed 10000 divisor, not the price precision.
                        historyBondVolumeItem.PriceEarning = DataConvert.Object2Decimal(item.PriceEarning, 0) / 10000;
                    }

                    if (binFieldAttnStr[14] == '1') // 债券属性
                    {
                        historyBondVolumeItem.Settlement = item.Settlement;    //结算周期
                        historyBondVolumeItem.SettlementWay = item.SettlementWay;   //结算方式
                        historyBondVolumeItem.Type = item.Type;   //债券类型
                        historyBondVolumeItem.Business = item.Business;   //利差类型
                    }

                    if (binFieldAttnStr[13] == '1') // 成交扩展
                    {
                        historyBondVolumeItem.Number = item.Number;  //成交金额
                        historyBondVolumeItem.SoldFor = item.SoldFor;   //回购期限
                        historyBondVolumeItem.BorderPrice = DataConvert.Object2Decimal(item.BorderPrice, 0) / priceDigit;   //交易价格
                    }
                    #endregion


                    historyBondVolume.QueryHistoryBondVolumeItems.Add(historyBondVolumeItem);
                }
            }
            return historyBondVolume;
        }
        /// <summary>
        /// 获取债券最新的报价信息
        /// </summary>
        /// <param name="way"></param>
        /// <param name="requestMark"></param>
        /// <param name="stocklabel"></param>
        /// <returns></returns>
        public BondLatestDeclaration QueryBondLatestDeclaration(byte way, int requestMark, string stocklabel)
        {
            // The item list is never null. With a null response it stays empty and PriceDigit
            // keeps its default.
            BondLatestDeclaration bondLatestDeclaration = new BondLatestDeclaration();
            bondLatestDeclaration.BondLatestDeclarationiItems = new List<BondLatestDeclarationiItem>();
            QueryBondLastesRequest queryBondLastesRequest = new QueryBondLastesRequest();
            queryBondLastesRequest.Way = way;
            // requestMark is narrowed to short for the request's Property field. In the default
            // unchecked context only its low 16 bits survive, so 65537 becomes 1.
            queryBondLastesRequest.Property = (short)requestMark;
            queryBondLastesRequest.Stocklabel = stocklabel;
            QueryBondLatestDeclarationResponse tqueryBondLatestDeclarationResponse = this.clientAppContext.DALServiceContext.Bond.QueryBondLatestDeclaration(queryBondLastesRequest, "");
            if (tqueryBondLatestDeclarationResponse != null)
            {
                bondLatestDeclaration.BondLatestDeclarationiItems = new List<BondLatestDeclarationiItem>();
                bondLatestDeclaration.PriceDigit = tqueryBondLatestDeclarationResponse.PriceDigit;
                decimal priceDigit = DataConvert.Object2Decimal(Math.Pow(10, bondLatestDeclaration.PriceDigit), 2);
                // The mask comes from the response's Property. Index 15 (bit 0) gates the yields,
                // index 14 (bit 1) the status and counterpart fields, and index 13 (bit 2) the
                // back and transaction volumes.
                string binFieldAttnStr = Convert.ToString(tqueryBondLatestDeclarationResponse.Property, 2).PadLeft(16, '0');
                foreach (QueryBondLatestDeclarationiItem item in tqueryBondLatestDeclarationResponse.QueryBondLatestDeclarationiItems)
                {
                    BondLatestDeclarationiItem bondLatestDeclarationiItem = new BondLatestDeclarationiItem();
                    bondLatestDeclarationiItem.DeclarationKey = item.DeclarationKey;
                    bondLatestDeclarationiItem.DeclareMeans = (BondTradeTypeEnum)item.DeclareMeans;
                    bondLatestDeclarationiItem.DeclareTime = item.DeclareTime;
                    // Bid and sell prices share the response's price precision. Volumes go through
                    // Object2Long without scaling.
                    bondLatestDeclarationiItem.BidPrice = DataConvert.Object2Decimal(item.BidPrice, 0) / priceDigit;
                    bondLatestDeclarationiItem.BidVolume = DataConvert.Object2Long(item.BidVolume);
                    bondLatestDeclarationiItem.SellPrice = DataConvert.Object2Decimal(item.SellPrice, 0) / priceDigit;
                    bondLatestDeclarationiItem.SellVolume = DataConvert.Object2Long(item.SellVolume);


                    #region 条件显示
                    // 赎回计息提示
                    if (binFieldAttnStr[15] == '1')
                    {
                        // Both yields use the fixed 10000 divisor: a raw 32500 becomes 3.25.
                        bondLatestDeclarationiItem.BuyPriceYield =
                            DataConvert.Object2Decimal(item.BuyPriceYield, 0) / 10000; ;
                        bondLatestDeclarationiItem.SellPriceYield =
                            DataConvert.Object2Decimal(item.SellPriceYield, 0) / 10000; ;
                    }
                    // 成交状态
                    if (binFieldAttnStr[14] == '1')
                    {
                        bondLatestDeclarationiItem.BuyTime = item.BuyTime;
                        bondLatestDeclarationiItem.BuyPeriod = item.BuyPeriod;
                        bondLatestDeclarationiItem.BuyWay = item.BuyWay;
                        bondLatestDeclarationiItem.BuyNumb = item.BuyNumb;
                        bondLatestDeclarationiItem.BugStockLable = item.BugStockLable;
                        bondLatestDeclarationiItem.BuyStraightType = item.BuyStraightType;
                        bondLatestDeclarationiItem.BuyStraightLabel = item.BuyStraightLabel;
                        bondLatestDeclarationiItem.BuyServiceName = item.BuyServiceName;
                        bondLatestDeclarationiItem.BuyTarderNumb = item.BuyTarderNumb;
                        bondLatestDeclarationiItem.SellTime = item.SellTime;
                        bondLatestDeclarationiItem.SellPeriod = item.SellPeriod;
                        bondLatestDeclarationiItem.SellWay = item.SellWay;
                        bondLatestDeclarationiItem.SellNumb = item.SellNumb;
                        bondLatestDeclarationiItem.SellStockLable = item.SellStockLable;
                        bondLatestDeclarationiItem.SellStraightType = item.SellStraightType;
                        bondLatestDeclarationiItem.SellStraightLabel = item.SellStraightLabel;
                        bondLatestDeclarationiItem.SellServiceName = item.SellServiceName;
                        bondLatestDeclarationiItem.SellTarderNumb = item.SellTarderNumb;
                    }
                    // 成交量
                    if (binFieldAttnStr[13] == '1')
                    {
                        bondLatestDeclarationiItem.BuyBackVolume = DataConvert.Object2Long(item.BuyBackVolume);
                        bondLatestDeclarationiItem.BuyTransactionVolume = DataConvert.Object2Long(item.BuyTransactionVolume);
                        bondLatestDeclarationiItem.SellBackVolume = DataConvert.Object2Long(item.SellBackVolume);
                        bondLatestDeclarationiItem.SellTransactionVolume = DataConvert.Object2Long(item.SellTransactionVolume);
                    }
                    #endregion



                    bondLatestDeclaration.BondLatestDeclarationiItems.Add(bondLatestDeclarationiItem);
                }
            }
            return bondLatestDeclaration;
        }

        /// <summary>
        /// 债券申报成交及最新数据(总表级别)
        /// </summary>
        /// <param name="way"></param>
        /// <param name="requestMark"></param>
        /// <param name="startRow"></param>
        /// <param name="numb"></param>
        /// <param name="stocklabel"></param>
        /// <returns></returns>
        public BondDeclarationForms QueryBondDeclarationForms(byte way, short requestMark, int startRow, int numb, string stocklabel)
        {
            // Paged form of QueryBondLatestDeclaration. It takes requestMark as a short directly
            // and adds StartRow, Numb and TotalCount, but maps each row by the same rules and mask
            // layout.
            QueryBondDeclarationFormsRequest queryBondDeclarationFormsRequest = new QueryBondDeclarationFormsRequest();
            queryBondDeclarationFormsRequest.Way = way;
            queryBondDeclarationFormsRequest.RequestMark = requestMark;
            queryBondDeclarationFormsRequest.StartRow = startRow;
            queryBondDeclarationFormsRequest.Numb = numb;
            queryBondDeclarationFormsRequest.Stocklabel = stocklabel;
            QueryBondDeclarationFormsResponse queryBondDeclarationFormsResponse = this.clientAppContext.DALServiceContext.Bond.QueryBondDeclarationForms(queryBondDeclarationFormsRequest, "");
            BondDeclarationForms bondDeclarationForms = new BondDeclarationForms();
            bondDeclarationForms.BondLatestDeclarationiItems = new List<BondLatestDeclarationiItem>();

            // A null response returns the object with its empty list and default header fields.
            if (queryBondDeclarationFormsResponse == null)
            {
                return bondDeclarationForms;
            }
            bondDeclarationForms.StartRow = queryBondDeclarationFormsResponse.StartRow;
            bondDeclarationForms.PriceDigit = queryBondDeclarationFormsResponse.PriceDigit;
            bondDeclarationForms.TotalCount = queryBondDeclarationFormsResponse.TotalCount;
            decimal priceDigit = DataConvert.Object2Decimal(Math.Pow(10, bondDeclarationForms.PriceDigit), 2);
            // Here the mask comes from the response's Attribute, with the same layout: index 15 is
            // bit 0, 14 is bit 1 and 13 is bit 2.
            string binFieldAttnStr = Convert.ToString(queryBondDeclarationFormsResponse.Attribute, 2).PadLeft(16, '0');
            if (queryBondDeclarationFormsResponse != null)
            {
                foreach (QueryBondLatestDeclarationiItem item in queryBondDeclarationFormsResponse.QueryBondLatestDeclarationiItems)
                {
                    BondLatestDeclarationiItem bondLatestDeclarationiItem = new BondLatestDeclarationiItem();
                    bondLatestDeclarationiItem.DeclarationKey = item.DeclarationKey;
                    bondLatestDeclarationiItem.DeclareMeans = (BondTradeTypeEnum)item.DeclareMeans;
                    bondLatestDeclarationiItem.DeclareTime = item.DeclareTime;
                    bondLatestDeclarationiItem.BidPrice = DataConvert.Object2Decimal(item.BidPrice, 0) / priceDigit;
                    bondLatestDeclarationiItem.BidVolume = DataConvert.Object2Long(item.BidVolume);
                    bondLatestDeclarationiItem.SellPrice = DataConvert.Object2Decimal(item.SellPrice, 0) / priceDigit;
                    bondLatestDeclarationiItem.SellVolume = DataConvert.Object2Long(item.SellVolume);


                    #region 条件显示
                    // 赎回计息提示
                    if (binFieldAttnStr[15] == '1')
                    {
                        bondLatestDeclarationiItem.BuyPriceYield =
                            DataConvert.Object2Decimal(item.BuyPriceYield, 0) / 10000; ;
                        bondLatestDeclarationiItem.SellPriceYield =
                            DataConvert.Object2Decimal(item.SellPriceYield, 0) / 10000; ;
                    }
                    // 成交状态
                    if (binFieldAttnStr[14] == '1')
                    {
                        bondLatestDeclarationiItem.BuyTime = item.BuyTime;
                        bondLatestDeclarationiItem.BuyPeriod = item.BuyPeriod;
                        bondLatestDeclarationiItem.BuyWay = item.BuyWay;
                        bondLatestDeclarationiItem.BuyNumb = item.BuyNumb;
                        bondLatestDeclarationiItem.BugStockLable = item.BugStockLable;
                        bondLatestDeclarationiItem.BuyStraightType = item.BuyStraightType;
                        bondLatestDeclarationiItem.BuyStraightLabel = item.BuyStraightLabel;
                        bondLatestDeclarationiItem.BuyServiceName = item.BuyServiceName;
                        bondLatestDeclarationiItem.BuyTarderNumb = item.BuyTarderNumb;
                        bondLatestDeclarationiItem.SellTime = item.SellTime;
                        bondLatestDeclarationiItem.SellPeriod = item.SellPeriod;
                        bondLatestDeclarationiItem.SellWay = item.SellWay;
                        bondLatestDeclarationiItem.SellNumb = item.SellNumb;
                        bondLatestDeclarationiItem.SellStockLable = item.SellStockLable;
                        bondLatestDeclarationiItem.SellStraightType = item.SellStraightType;
                        bondLatestDeclarationiItem.SellStraightLabel = item.SellStraightLabel;
                        bondLatestDeclarationiItem.SellServiceName = item.SellServiceName;
                        bondLatestDeclarationiItem.SellTarderNumb = item.SellTarderNumb;
                    }
                    // 成交量
                    if (binFieldAttnStr[13] == '1')
                    {
                        bondLatestDeclarationiItem.BuyBackVolume = DataConvert.Object2Long(item.BuyBackVolume);
                        bondLatestDeclarationiItem.BuyTransactionVolume = DataConvert.Object2Long(item.BuyTransactionVolume);
                        bondLatestDeclarationiItem.SellBackVolume = DataConvert.Object2Long(item.SellBackVolume);
                        bondLatestDeclarationiItem.SellTransactionVolume = DataConvert.Object2Long(item.SellTransactionVolume);
                    }
                    #endregion
                    bondDeclarationForms.BondLatestDeclarationiItems.Add(bondLatestDeclarationiItem);
                }
            }
            return bondDeclarationForms;
        }

        /// <summary>
        /// 获取债券即时分笔
        /// </summary>
        /// <param name="stocklabel">标的LABEL</param>
        /// <param name="startRow">起始行</param>
        /// <param name="requestNumb">请求个数</param>
        public BondBidTrend QueryBondBidTrendData(string stocklabel, short startRow, short requestNumb)
        {
            // Returns an empty item list when the response is null or holds no items. StartRow is
            // copied only when items are present.
            BondBidTrend bondBidTrend = new BondBidTrend();
            bondBidTrend.QueryBondBidTrendItems = new List<BondBidTrendItem>();
            QueryBondBidTrendRequest queryBondBidTrendRequest = new QueryBondBidTrendRequest();
            queryBondBidTrendRequest.Stocklabel = stocklabel;
            queryBondBidTrendRequest.StartRow = startRow;
            queryBondBidTrendRequest.Numb = requestNumb;
            QueryBondBidTrendResponse queryBondBidTrendResponse =
                this.clientAppContext.DALServiceContext.Bond.QueryBondBidTrendData(queryBondBidTrendRequest, "");
            if (queryBondBidTrendResponse != null &&
                queryBondBidTrendResponse.QueryBondBidTrendItems != null &&
                queryBondBidTrendResponse.QueryBondBidTrendItems.Count > 0)
            {
                bondBidTrend.StartRow = queryBondBidTrendResponse.StartRow;
                foreach (var item in queryBondBidTrendResponse.QueryBondBidTrendItems)
                {
                    BondBidTrendItem bondBidTrendItem = new BondBidTrendItem();
                    // Price is converted without being divided by any precision, unlike the prices
                    // in the other queries, so it keeps the server's scale.
                    bondBidTrendItem.Price = DataConvert.Object2Decimal(item.Price, 0);
                    bondBidTrendItem.TrendTime = item.TrendTime;
                    bondBidTrendItem.Volume = item.Volume;
                    // Yield is filled only when the response Tag is 1, divided by 1000000: a raw
                    // 2850000 gives 2.85. Otherwise it keeps its default value.
                    if (queryBondBidTrendResponse.Tag == 1)
                    {
                        bondBidTrendItem.Yield = DataConvert.Object2Decimal(item.Yield, 0) / 1000000;
                    }
                    bondBidTrend.QueryBondBidTrendItems.Add(bondBidTrendItem);
                }
            }
            return bondBidTrend;
        }

        /// <summary>
        /// 获取债券即时走势
        /// </summary>
        /// <param name="stocklabel">标的LABEL</param>
        /// <param name="startRow">起始行</param>
        public BondTrend QueryBondTrendData(string stocklabel, short startRow)
        {
            // This method assigns BondTrendDataLst and the header fields only when the response
            // has at least one point. Otherwise the object comes back exactly as constructed.
            BondTrend bondTrend = new BondTrend();
            QueryBondTrendRequest queryBondTrendRequest = new QueryBondTrendRequest();
            queryBondTrendRequest.Stocklabel = stocklabel;
            queryBondTrendRequest.StartRow = startRow;
            QueryBondTrendResponse queryBondTrendResponse =
                this.clientAppContext.DALServiceContext.Bond.QueryBondTrendData(queryBondTrendRequest, "");
            if (queryBondTrendResponse != null && queryBondTrendResponse.BondTrendDataLst != null && queryBondTrendResponse.BondTrendDataLst.Count > 0)
            {
                bondTrend.BondTrendDataLst = new List<BondTrendDataItem>();
                bondTrend.InfoLandminesNum = queryBondTrendResponse.InfoLandminesNum;
                bondTrend.Rate = queryBondTrendResponse.Rate;
                bondTrend.YieldMark = queryBondTrendResponse.YieldMark;
                bondTrend.StartRow = queryBondTrendResponse.StartRow;
                foreach (var item in queryBondTrendResponse.BondTrendDataLst)
                {
                    BondTrendDataItem bondTrenddataitem = new BondTrendDataItem();
                    // Average and new prices are taken unscaled, as in the bid-trend query.
                    bondTrenddataitem.AveragePrice = DataConvert.Object2Decimal(item.AveragePrice, 0);
                    bondTrenddataitem.NewPrice = DataConvert.Object2Decimal(item.NewPrice, 0);
                    bondTrenddataitem.TrendTime = item.TrendTime;
                    bondTrenddataitem.Volume = item.Volume;
                    // Yield depends on the response's YieldMark being 1 and uses the same 1000000
                    // divisor as the bid-trend query.
                    if (bondTrend.YieldMark == 1)
                    {
                        bondTrenddataitem.Yield = DataConvert.Object2Decimal(item.Yield, 0) / 1000000;
                    }
                    bondTrend.BondTrendDataLst.Add(bondTrenddataitem);
                }
            }
            return bondTrend;
        }

        /// <summary>
        /// 查询债券行情列表
        /// </summary>
        public List<BondStockPrice> QueryBondList(BondMarketScopeEnum market, int startSeq, int rowCount,
            BondListTypeEnum listType, byte sortFieldId, ListSortDirection sortType, long requestMark, ref int totalRowCount)
        {
            // Returns null, not an empty list, when the response or its row list is null.
            // totalRowCount is written whenever a response arrives, even if it has no rows.
            List<BondStockPrice> bondStockPriceList = null;

            // MarketCode and ListType are narrowed from enums for the request. ListSortDirection
            // gives 0 for Ascending and 1 for Descending.
            QueryBondListRequest request = new QueryBondListRequest
            {
                MarketCode = (short)market,
                StartSeq = startSeq,
                RowCount = rowCount,
                ListType = (byte)listType,
                SortFieldId = sortFieldId,
                SortType = (byte)sortType,
                RequestMark = requestMark,
            };

            QueryBondListResponse response
                = this.clientAppContext.DALServiceContext.Bond.QueryBondList(request, "");

            if (response != null)
            {
                if (response.BondStockList != null)
                {
                    bondStockPriceList = new List<BondStockPrice>();
                    string binFieldAttnStr = Convert.ToString(response.ResponseMask, 2).PadLeft(64, '0');
                    foreach (var bondItem in response.BondStockList)
                    {
                        // This placeholder is never added. It is replaced for non-null rows and
                        // dropped for null ones, so the result can be shorter than the server's
                        // row list.
                        BondStockPrice bondStockPrice = new BondStockPrice();

                        if (bondItem != null)
                        {
                            // Unlike the convertible path, no label or price precision is passed
                            // in, because each row carries its own StockLabel and PriceDigit.
                            bondStockPrice = this.ToBondStockPrice(binFieldAttnStr, response.IncreasePrecision, bondItem);

                            bondStockPriceList.Add(bondStockPrice);
                        }
                    }
                }

                totalRowCount = response.TotalRowCount;
            }

            return bondStockPriceList;
        }

        /// <summary>
        /// Overload that takes a prebuilt request, so the caller sets every request field. The
        /// result and totalRowCount follow the same rules as the other overload.
        /// </summary>
        public List<BondStockPrice> QueryBondList(QueryBondListRequest request, ref int totalRowCount)
        {
            List<BondStockPrice> bondStockPriceList = null;

            QueryBondListResponse response
                = this.clientAppContext.DALServiceContext.Bond.QueryBondList(request, "");

            if (response != null)
            {
                if (response.BondStockList != null)
                {
                    bondStockPriceList = new List<BondStockPrice>();
                    string binFieldAttnStr = Convert.ToString(response.ResponseMask, 2).PadLeft(64, '0');
                    foreach (var bondItem in response.BondStockList)
                    {
                        BondStockPrice bondStockPrice = new BondStockPrice();

                        if (bondItem != null)
                        {
                            bondStockPrice = this.ToBondStockPrice(binFieldAttnStr, response.IncreasePrecision, bondItem);

                            bondStockPriceList.Add(bondStockPrice);
                        }
                    }
                }

                totalRowCount = response.TotalRowCount;
            }

            return bondStockPriceList;
        }


        /// <summary>
        /// 转化成现券数据
        /// </summary>
        private BondStockPrice ToBondStockPrice(string fieldAttnStr, byte increasePrecision, QueryBondStockItem item)
        {
            // Performs the same get-or-add on the shared cache as ToConvBondStockPrice, keyed by
            // the row's own StockLabel.
            BondStockPrice bondStockPrice = new BondStockPrice();
            this.clientAppContext.DataContext.Stock.StockPrices.TryAdd(item.StockLabel, bondStockPrice);
            bondStockPrice = this.clientAppContext.DataContext.Stock.StockPrices[item.StockLabel] as BondStockPrice;

            if (bondStockPrice == null)
            {
                // If the label already holds another StockPrice type, that entry is mapped into a
                // BondStockPrice and replaces the cache entry. Later reads of the label then see
                // the bond type carrying the mapped values.
                bondStockPrice = Mapper.Map<StockPrice, BondStockPrice>(
                    this.clientAppContext.DataContext.Stock.StockPrices[item.StockLabel] as StockPrice);
                this.clientAppContext.DataContext.Stock.StockPrices[item.StockLabel] = bondStockPrice;
            }

            // Identity fields are overwritten on every conversion, whatever the mask holds.
            bondStockPrice.StockLabel = item.StockLabel;
            bondStockPrice.StockDisplayCode = item.StockLabel?.Substring(2);
            bondStockPrice.StockName = item.StockName;
            bondStockPrice.StockType = (StockTypeEnum)item.StockType;
            // Each row supplies its own price precision, while the increase precision is shared by
            // the whole response.
            bondStockPrice.PriceDigit = item.PriceDigit;
            bondStockPrice.IncreasePrecision = increasePrecision;
            // Example: a row PriceDigit of 2 gives a priceDigit of 100, so a raw 10150 becomes
            // 101.5.
            decimal priceDigit = DataConvert.Object2Decimal(Math.Pow(10, item.PriceDigit), 2);
            decimal ratePrecision = DataConvert.Object2Decimal(Math.Pow(10, increasePrecision), 2);

            // 快照字段
            if (fieldAttnStr[63] == '1')
            {
                bondStockPrice.LastRealClosePrice = DataConvert.Object2Decimal(item.LastClosePrice, 0) / priceDigit;
                bondStockPrice.LastClosePrice = bondStockPrice.LastRealClosePrice;
                bondStockPrice.OpenPrice = DataConvert.Object2Decimal(item.OpenPrice, 0) / priceDigit;
                bondStockPrice.HighPrice = DataConvert.Object2Decimal(item.HighPrice, 0) / priceDigit;
                bondStockPrice.LowPrice = DataConvert.Object2Decimal(item.LowPrice, 0) / priceDigit;
                bondStockPrice.NewPrice = DataConvert.Object2Decimal(item.NewPrice, 0) / priceDigit;
                bondStockPrice.AveragePrice = DataConvert.Object2Decimal(item.AveragePrice, 0) / priceDigit;
                bondStockPrice.AdvStopPrice = DataConvert.Object2Decimal(item.AdvStopPrice, 0) / priceDigit;
                bondStockPrice.DecStopPrice = DataConvert.Object2Decimal(item.DecStopPrice, 0) / priceDigit;
                // Volume is decoded by SMWORD2Long without scaling, while Amount is also
                // multiplied by 10000.
                bondStockPrice.Volume = DataConvert.SMWORD2Long(item.Volume);
                bondStockPrice.Amount = DataConvert.SMWORD2Long(item.Amount) * 10000;
                // The change is derived from the prices just set instead of being taken from the
                // server. Example: a last close of 100 and a new price of 101.5 give RoseToday 1.5
                // and RoseRateToday 1.5. A last close of 0 or below forces the rate to 0 rather
                // than dividing by it.
                bondStockPrice.RoseToday = bondStockPrice.NewPrice - bondStockPrice.LastClosePrice;
                bondStockPrice.RoseRateToday = bondStockPrice.LastClosePrice <= 0
                    ? 0
                    : bondStockPrice.RoseToday / bondStockPrice.LastClosePrice * 100;
            }

            if (fieldAttnStr[62] == '1')
            {
                // Match price uses the row's precision, MatchAmount gets the extra 10000 factor,
                // and MatchVolume stays unscaled, following the snapshot group's pattern.
                bondStockPrice.MatchNewPrice = DataConvert.Object2Decimal(item.MatchNewPrice, 0) / priceDigit;
                bondStockPrice.MatchAmount = DataConvert.SMWORD2Long(item.MatchAmount) * 10000;
                bondStockPrice.MatchVolume = DataConvert.SMWORD2Long(item.MatchVolume);
            }

            if (fieldAttnStr[61] == '1')
            {
                bondStockPrice.DealDatetime = item.DealDatetime;
                bondStockPrice.DealMode = item.DealMode;
                bondStockPrice.ValuationMode = item.ValuationMode;
                bondStockPrice.DealNewPrice = DataConvert.Object2Decimal(item.DealNewPrice, 0) / priceDigit;
                // The three lot counts are converted with Object2Long and left unscaled.
                bondStockPrice.DealLots = DataConvert.Object2Long(item.DealLots);
                bondStockPrice.BuyDeclareLots = DataConvert.Object2Long(item.BuyDeclareLots);
                bondStockPrice.SellDeclareLots = DataConvert.Object2Long(item.SellDeclareLots);
            }

            if (fieldAttnStr[60] == '1')
            {
                bondStockPrice.ClickStatus = item.ClickStatus;
                bondStockPrice.ConsultStatus = item.ConsultStatus;
                bondStockPrice.EnquiryStatus = item.EnquiryStatus;
                bondStockPrice.BidStatus = item.BidStatus;
                bondStockPrice.MatchStatus = item.MatchStatus;
                bondStockPrice.IntentionStatus = item.IntentionStatus;
            }

            if (fieldAttnStr[59] == '1')
            {
                // 债券业务属性
                bondStockPrice.PropertyMark = item.PropertyMark;
                // Yield becomes a percentage, while HundredInterest and CouponRate stay on the
                // unmultiplied ratePrecision scale. BondRemainSum is multiplied by 10000.
                bondStockPrice.Yield = DataConvert.Object2Decimal(item.Yield, 0) / ratePrecision * 100;
                bondStockPrice.HundredInterest = DataConvert.Object2Decimal(item.HundredInterest, 0) / ratePrecision;
                bondStockPrice.RemainMaturity = item.RemainMaturity;
                bondStockPrice.CouponRate = DataConvert.Object2Decimal(item.CouponRate, 0) / ratePrecision;
                bondStockPrice.BondRemainSum = DataConvert.Object2Long(item.BondRemainSum) * 10000;
                bondStockPrice.MainGrade = item.MainGrade;
                bondStockPrice.DebtGrade = item.DebtGrade;
            }

            if (fieldAttnStr[58] == '1')
            {
                bondStockPrice.TradeName = item.TradeName;
                // 债券的区域名称  以区域名称判断是否为金交所
                bondStockPrice.AreaName = item.AreaName;
                // 企业性质
                bondStockPrice.EnterpriseNatureName = item.EnterpriseNatureName;
                // 债券的债券分类或债券品种
                bondStockPrice.BondTypeName = item.BondTypeName;
                // 是否可连续询价
                bondStockPrice.IsUDIC = item.IsUDIC;
            }

            if (fieldAttnStr[57] == '1')
            {
                bondStockPrice.IssuerCode = item.IssuerCode;
                bondStockPrice.IssuerName = item.IssuerName;
            }

            // Yields in this group use a fixed divisor of 1000000 and then *100, independent of
            // increasePrecision: a raw 28500 gives 2.85. Prices use the row's price precision.
            if (fieldAttnStr[56] == '1')
            {
                // 成交方式
                bondStockPrice.TradeMode = item.TradeMode;
                // 记录日期时间
                bondStockPrice.RecordDateTime = item.RecordDateTime;
                // 成交价格
                bondStockPrice.DealPrice = DataConvert.Object2Decimal(item.DealPrice, 0) / priceDigit;
                // 成交收益率
                bondStockPrice.DealPriceYield = DataConvert.Object2Decimal(item.DealPriceYield, 0) / 1000000 * 100;
                // 成交数量
                bondStockPrice.DealVolume = DataConvert.Object2Long(item.DealVolume);
                // 成交结算周期
                bondStockPrice.SettlementCycle = item.SettlementCycle;
                // 成交结算方式
                bondStockPrice.SettlementMode = item.SettlementMode;

                // 买方委托的收益率
                bondStockPrice.BuyEntrustPriceYield = DataConvert.Object2Decimal(item.BuyEntrustPriceYield, 0) / 1000000 * 100;
                // 买方结算周期
                bondStockPrice.BuySettlementCycle = item.BuySettlementCycle;
                // 买方结算方式
                bondStockPrice.BuySettlementMode = item.BuySettlementMode;
                // 买方成交数量
                bondStockPrice.BuyDealVolume = DataConvert.Object2Long(item.BuyDealVolume);
                // 买方机构
                bondStockPrice.BuyDealerMainType = item.BuyDealerMainType;
                bondStockPrice.BuyDealerCode = item.BuyDealerCode;
                bondStockPrice.BuyTraderCode = item.BuyTraderCode;

                // 卖方委托的收益率
                bondStockPrice.SellEntrustPrice = DataConvert.Object2Decimal(item.SellEntrustPrice, 0) / priceDigit;
                // This group copies an entrust price only for the sell side. Both sides' entrust
                // yields use the fixed 1000000 divisor.
                bondStockPrice.SellEntrustPriceYield = DataConvert.Object2Decimal(item.SellEntrustPriceYield, 0) / 1000000 * 100;
                // 卖方结算周期
                bondStockPrice.SellSettlementCycle = item.SellSettlementCycle;
                // 卖方结算方式
                bondStockPrice.SellSettlementMode = item.SellSettlementMode;
                // 卖方成交数量
                bondStockPrice.SellDealVolume = DataConvert.Object2Long(item.SellDealVolume);
                // 卖方机构
                bondStockPrice.SellDealerMainType = item.SellDealerMainType;
                bondStockPrice.SellDealerCode = item.SellDealerCode;
                bondStockPrice.SellTraderCode = item.SellTraderCode;
            }

            if (fieldAttnStr[55] == '1')
            {
                // 起息日
                bondStockPrice.ValueDate = item.ValueDate;
                // 到期日
                bondStockPrice.ExpiryDate = item.ExpiryDate;
                // 计息起始日
                bondStockPrice.InterestValueDate = item.InterestValueDate;
                // 债券期限
                bondStockPrice.BondMaturity = item.BondMaturity;
            }

            // NewYieldPrice uses the row's price precision, while NewYield uses the fixed 1000000
            // divisor and *100.
            if (fieldAttnStr[54] == '1')
            {
                // 百元现价
                bondStockPrice.NewYieldPrice = DataConvert.Object2Decimal(item.NewYieldPrice, 0) / priceDigit;
                // 现收益
                bondStockPrice.NewYield = DataConvert.Object2Decimal(item.NewYield, 0) / 1000000 * 100;
                // 成交结算周期 1:T+0 2:T+1 3:T+3
                bondStockPrice.NewSettlementCycle = item.NewSettlementCycle;
            }

            if (fieldAttnStr[53] == '1')
            {
                // 试算的质押券可使用天数
                bondStockPrice.CanUseDays = item.CanUseDays;
                // 参考的质押券可使用天数
                bondStockPrice.CanGoBackDays = item.CanGoBackDays;
                // 总记帐天数
                bondStockPrice.TotalDays = item.TotalDays;
            }

            if (fieldAttnStr[52] == '1')
            {
                // 报价日
                bondStockPrice.QuotationDate = item.QuotationDate;
            }

            // The repo weighted prices are divided by ratePrecision rather than priceDigit.
            // BuyBackBP is copied without scaling.
            if (fieldAttnStr[51] == '1')
            {
                // 回购加权价
                bondStockPrice.BuyBackAveragePrice = item.BuyBackAveragePrice / (decimal)ratePrecision;
                // 昨收加权价
                bondStockPrice.BuyBackLastClosePrice = item.BuyBackLastClosePrice / (decimal)ratePrecision;
                // 回购加权利率
                bondStockPrice.BuyBackBP = item.BuyBackBP;
            }

            // Stamped on every conversion as in the convertible path, even when no mask bit is
            // set.
            bondStockPrice.LastBaseDataUpDataTime = DataConvert.GetTimeStampTen(DateTime.Now);
            bondStockPrice.IsHave5990BaseInfo = true;
            return bondStockPrice;
        }

        /// <summary>
        /// 查询单个债券标的
        /// </summary>
        public BondStockPrice QueryBond(string stockLabel, long requestMark)
        {
            // The single-bond query uses QueryConvBondRequest as its request type.
            QueryConvBondRequest request = new QueryConvBondRequest
            {
                StockLabel = stockLabel,
                RequestMark = requestMark
            };

            QueryBondResponse response = this.clientAppContext.DALServiceContext.Bond.QueryBond(request, "");

            // When nothing comes back, a fresh BondStockPrice that is not in the cache is
            // returned, so this method never returns null, unlike QueryConvBond.
            BondStockPrice bondStockPrice = new BondStockPrice();

            if (response != null && response.BondStock != null)
            {
                // Uses the same 64-character mask layout as the list query: index 63 is bit 0.
                string binFieldAttnStr = Convert.ToString(response.ResponseMask, 2).PadLeft(64, '0');

                bondStockPrice = this.ToBondStockPrice(binFieldAttnStr, response.IncreasePrecision, response.BondStock);
            }

            return bondStockPrice;
        }
    }
}
