/*
 * Converts option market data from the data-access layer into client model objects: expiration
 * dates, a flat option list, a merged list that pairs calls and puts by strike, summary
 * information for an underlying, and a single option quote. Each query builds a request, passes it
 * to clientAppContext.DALServiceContext.Option with an empty string as the second argument, and
 * returns null when the response or its item list is null. The list conversions turn a 32-bit
 * response mask into a 32-character binary string. They copy a group of fields only when that
 * group's character is '1'. Quotes are looked up or registered by label in the shared
 * clientAppContext.DataContext.Stock.StockPrices map and updated in place, and raw integers are
 * divided by ten to the power of a digit count sent with them.
 */
namespace WelbeVel.Plugin.Option.Business
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;

    using DAL.Entity;
    using WelbeVel.Base;
    using WelbeVel.Core.Business.Common;
    using WelbeVel.Core.Interface;
    using WelbeVel.Plugin.Option.Helper;

    using Frameworks;

    using Model;

    /// <summary>
    /// Exported through MEF under the contract name "OptionService" as IOptionService. The Shared
    /// creation policy makes a container give the same instance to every importer. The class
    /// declares no fields of its own, so continuity between calls comes only from the shared
    /// StockPrices map that the conversions update.
    /// </summary>
    [Export("OptionService", typeof(IOptionService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class OptionService : Core.Business.ServiceBase, IOptionService
    {
        /// <summary>
        /// 查询期权到期日信息
        /// </summary>
        /// <param name="stockLabel">期权套利代码</param>
        /// <returns></returns>
        public List<ExpirationDate> OptionExpirationDate(string stockLabel)
        {
            // The list starts empty, so a response whose item array exists but has no entries
            // yields an empty list rather than null. Callers have to tell the two outcomes apart.
            var result = new List<ExpirationDate>();

            // Only the underlying label is sent. The second argument is an empty string here, as
            // in every data-layer call in this class.
            QueryExpirationDateResponse queryExpirationDateInfo = clientAppContext.DALServiceContext.Option.OptionExpirationDate(stockLabel, "");
            // Both the response and its item array must be non-null. If either is missing, control
            // goes to the null result below.
            if (queryExpirationDateInfo != null && queryExpirationDateInfo.ExpirationDateItems != null)
            {
                foreach (ExpirationDateItem item in queryExpirationDateInfo.ExpirationDateItems)
                {
                    // Only ExerciseDate is carried over, in the order the response lists the
                    // items. No sorting or de-duplication happens here.
                    result.Add(new ExpirationDate()
                    {
                        ExerciseDate = item.ExerciseDate
                    });
                }
            }
            else
            {
                // Null, not an empty list, marks a response with nothing usable.
                result = null;
            }

            return result;
        }

        /// <summary>
        /// 查询期权列表
        /// </summary>
        /// <param name="type">请求类型 0.代码精准查询 1.标的关联查询</param>
        /// <param name="requestMark">请求标识 标识此协议请求是否产品了改变</param>
        /// <param name="optionLabel">期权代码 无则为空</param>
        /// <param name="stockLabel">期权标的代码 为0表示为指数</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="markertType">市场分类码</param>
        /// <param name="sortFieldId">排序字段 0.无 1.买量 2.买价 3.现价 4.卖价 5.卖量 6.涨幅 7.涨速 8.现手 9.总手 10.金额 11.持仓 12.昨持仓 13.势比 14.均价 15. 5分钟换手 16.委比 17.买总 18.卖总 19.今开 20.昨收 21.总金额 22.成交金额 23.内盘 24.外盘 25.现量 26.均量 27.内比 28.外比 29.市盈 30.收益 31.市净 32. 最高 33.最低 34.涨速 36.涨跌 37.委差 38.量比 39.换手 40.振幅 ……..70.涨停价 71.跌停价 80.期权量比 81. 买相对持仓 82.卖相对持仓 83.相对持仓变动 84.正股最新价 85.波动率 86.理论价格</param>
        /// <param name="sortType">排序类型 0.无 1.升序 2.降序</param>
        /// <param name="dealType">交易类型 0.行情中的期权合约 1.期权行权价合约</param>
        /// <param name="contractType">合约类型 0.所有合约 1.认购期权 2.认沽期权</param>
        /// <param name="startRow">排序起始位 返回开始排序的数量.当前显示开始的数量</param>
        /// <param name="numb">引动列表数量 请求个数.当前显示数量</param>
        /// <returns></returns>
        public List<OptionStockPrice> QueryOptionList(byte type, long requestMark, string[] optionLabel, string stockLabel,
            short marketCode, byte markertType, byte sortFieldId, ListSortDirection sortType, byte dealType, byte contractType,
            short startRow, short numb, ref int totalRowCount)
        {
            // Items keep the order the response sends them in, which is where sortFieldId and
            // sortType take effect. Nothing is re-sorted on the client.
            var result = new List<OptionStockPrice>();

            // Every caller parameter is copied one-to-one into the request. No value is checked or
            // defaulted here, so ranges such as the sortFieldId codes or contractType 0 to 2 are
            // passed on unvalidated. Both optionLabel and stockLabel are sent whatever request
            // type is chosen.
            var optionListRequest = new QueryOptionListResquest();
            optionListRequest.RequestType = type;
            optionListRequest.RequestMark = requestMark;
            optionListRequest.OptionLabel = optionLabel;
            optionListRequest.StockLabel = stockLabel;
            optionListRequest.MarketCode = marketCode;
            optionListRequest.MarkertType = markertType;
            optionListRequest.SortFieldId = sortFieldId;
            optionListRequest.SortType = sortType;
            optionListRequest.DealType = dealType;
            optionListRequest.ContractType = contractType;
            optionListRequest.StartRow = startRow;
            optionListRequest.Numb = numb;
            QueryOptionListResponse queryOptionInfo = clientAppContext.DALServiceContext.Option.QueryOptionListDate(optionListRequest, "");
            // totalRowCount is written only on this success path. On a null response the caller's
            // variable keeps whatever value it had before the call.
            if (queryOptionInfo != null && queryOptionInfo.QueryOptionListItems != null)
            {
                totalRowCount = queryOptionInfo.TotalRowCount;

                //二进制长度32位 返回各个字段标识是否允许协议更新 置1协议否
                string fieldAttnStr = Convert.ToString(queryOptionInfo.ResponseMask, 2).PadLeft(32, '0');

                // Each character of the mask string is one bit, most significant first. With
                // ResponseMask 5 the string ends in "101", so indexes 29 and 31 are '1'. The
                // DAL.Business.Option.FieldAttn_ constants index into this string, so they count
                // from the left.
                foreach (QueryOptionListItem item in queryOptionInfo.QueryOptionListItems)
                {
                    var opt = new OptionStockPrice();
                    // Null entries are skipped, so the result can hold fewer items than the
                    // response array.
                    if (item != null)
                    {
                        // The returned object is the cached instance for the item's label. Two
                        // calls that return the same contract therefore add the same object
                        // reference to their lists.
                        opt = ToOptionStockPrice(fieldAttnStr, item);
                        result.Add(opt);
                    }
                }
            }
            else
            {
                // Returns null rather than an empty list when the response or its items are
                // missing.
                return null;
            }

            return result;
        }

        /// <summary>
        /// 期权列表实体数据转化
        /// </summary>
        /// <param name="fieldAttnStr">二进制长度32位 返回各个字段标识是否允许协议更新 置1协议否</param>
        /// <param name="item">实体对象</param>
        /// <returns></returns>
        public OptionStockPrice ToOptionStockPrice(string fieldAttnStr, QueryOptionListItem item)
        {
            //期权结构体
            var opt = (OptionStockPrice)StockPropertiesService.CreateStockPrice(Model.StockCategory.Option);
            // TryAdd registers the fresh object only when the label is new. If the label is
            // already present, the fresh object is discarded, unless the stored value is null, in
            // which case it takes that slot. After this step the map holds a non-null entry for
            // the label.
            if (!clientAppContext.DataContext.Stock.StockPrices.TryAdd(item.StockLabel, opt))
            {
                if (clientAppContext.DataContext.Stock.StockPrices[item.StockLabel] == null)
                {
                    clientAppContext.DataContext.Stock.StockPrices[item.StockLabel] = opt;
                }
            }

            // Reading back from the map makes the rest of the method update the shared instance.
            // Fields whose mask bit is '0' keep the values from an earlier update instead of being
            // reset.
            opt = clientAppContext.DataContext.Stock.StockPrices[item.StockLabel] as OptionStockPrice;
            opt.StockName = item.StockName;
            opt.StockLabel = item.StockLabel;
            // The display code drops the first OptionHelper.OldMarketCodeLength characters of the
            // label. A label shorter than that makes Substring throw ArgumentOutOfRangeException.
            opt.StockDisplayCode = item.StockLabel.Substring(OptionHelper.OldMarketCodeLength);

            //小数位默认为2
            decimal tempDigit = Convert.ToDecimal(Math.Pow(10, OptionHelper.DefaultDigit));
            // tempDigit is the divisor for every ordinary price in this method. It is the default
            // power of ten unless the PriceDigit group is present, in which case the item's own
            // digit count wins: with PriceDigit 3, a raw price of 12345 becomes 12.345. This block
            // must stay ahead of every block that divides by tempDigit.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_PriceDigit] == '1')
            {
                opt.PriceDigit = item.PriceDigit;
                tempDigit = Convert.ToDecimal(Math.Pow(10, item.PriceDigit));
                // StockType, VolUnit and the previous close travel in the same mask group as the
                // digit count, so they change only when that bit is '1'.
                opt.StockType = (StockTypeEnum)item.StockType;
                opt.VolUnit = item.TurnoverUnit;
                // LastRealClosePrice keeps the previous close as sent. It is separate from
                // LastClosePrice, which is overwritten from the settlement price near the end.
                opt.LastRealClosePrice = item.LastClosePrice.Object2Decimal(0) / tempDigit;
            }
            // NewPrice uses tempDigit as set above. When the PriceDigit bit is '0' in this
            // response, it is scaled by the default digit count.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_NewPrice] == '1')
            {
                opt.NewPrice = item.NewPrice.Object2Decimal(0) / tempDigit;
            }
            // Open, high and low share one mask bit and one divisor, so they always update
            // together.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_OhlPrice] == '1')
            {
                opt.OpenPrice = item.OpenPrice.Object2Decimal(0) / tempDigit;
                opt.HighPrice = item.HighPrice.Object2Decimal(0) / tempDigit;
                opt.LowPrice = item.LowPrice.Object2Decimal(0) / tempDigit;
            }
            // Amount and Volume are not divided by any digit count. They go through SMWORD2Long
            // and are stored as whole numbers.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Amount] == '1')
            {
                opt.Amount = item.Amount.SMWORD2Long();
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Volume] == '1')
            {
                opt.Volume = item.Volume.SMWORD2Long();
            }
            // From here on, each analytic value carries its own digit count in the item and is
            // divided by ten to that power, independent of tempDigit. For example, a raw
            // Volatility of 2531 with VolatilityDigit 2 is stored as 25.31. The digit count is
            // stored on the quote too.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_USAPrice] == '1')
            {
                // digit is a local divisor scoped to this block. It does not change tempDigit or
                // any later group.
                opt.USAPriceDigit = item.USAPriceDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.USAPriceDigit));
                opt.USAPrice = item.USAPrice.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Volatility] == '1')
            {
                opt.VolatilityDigit = item.VolatilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.VolatilityDigit));
                opt.Volatility = item.Volatility.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_SensibilityPrice] == '1')
            {
                opt.SensibilityDigit = item.SensibilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.SensibilityDigit));
                opt.SensibilityPrice = item.SensibilityPrice.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_TwiceSensibilityPrice] == '1')
            {
                opt.TwiceSensibilityDigit = item.TwiceSensibilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.TwiceSensibilityDigit));
                opt.TwiceSensibilityPrice = item.TwiceSensibilityPrice.Object2Decimal(0) / digit;
            }
            // This sensitivity group, like the others around it, is scaled only by its own digit
            // count.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_TimeSensibility] == '1')
            {
                opt.TimeSensibilityDigit = item.TimeSensibilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.TimeSensibilityDigit));
                opt.TimeSensibility = item.TimeSensibility.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_VolatilitySensibility] == '1')
            {
                opt.VolatilitySensibilityDigit = item.VolatilitySensibilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.VolatilitySensibilityDigit));
                opt.VolatilitySensibility = item.VolatilitySensibility.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_FreeSensibilityPrice] == '1')
            {
                opt.FreeSensibilityDigit = item.FreeSensibilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.FreeSensibilityDigit));
                opt.FreeSensibilityPrice = item.FreeSensibilityPrice.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Lever] == '1')
            {
                opt.LeverDigit = item.LeverDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.LeverDigit));
                opt.Lever = item.Lever.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_ValidLever] == '1')
            {
                opt.ValidLeverDigit = item.ValidLeverDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.ValidLeverDigit));
                opt.ValidLever = item.ValidLever.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_PremiumRate] == '1')
            {
                opt.PremiumRateDigit = item.PremiumRateDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.PremiumRateDigit));
                opt.PremiumRate = item.PremiumRate.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_TimeValue] == '1')
            {
                opt.TimeValueDigit = item.TimeValueDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.TimeValueDigit));
                opt.TimeValue = item.TimeValue.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_IntrinsicValue] == '1')
            {
                opt.IntrinsicValueDigit = item.IntrinsicValueDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.IntrinsicValueDigit));
                opt.IntrinsicValue = item.IntrinsicValue.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_TimeLoss] == '1')
            {
                opt.TimeLossDigit = item.TimeLossDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.TimeLossDigit));
                opt.TimeLoss = item.TimeLoss.Object2Decimal(0) / digit;
            }
            // ValueType belongs to the same mask group as VirtualValue and is copied unscaled.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_VirtualValue] == '1')
            {
                opt.VirtualValueDigit = item.VirtualValueDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.VirtualValueDigit));
                opt.VirtualValue = item.VirtualValue.Object2Decimal(0) / digit;
                opt.ValueType = item.ValueType;
            }
            // Maturity is divided by its own digit count. ExerciseDate further down is copied
            // unscaled.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Maturity] == '1')
            {
                opt.MaturityDigit = item.MaturityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.MaturityDigit));
                opt.Maturity = item.Maturity.Object2Decimal(0) / digit;
            }
            // The exercise price uses its own ExerciseDigit, not the price divisor tempDigit.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_ExercisePrice] == '1')
            {
                opt.ExerciseDigit = item.ExerciseDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.ExerciseDigit));
                opt.ExercisePrice = item.ExercisePrice.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_FreeInterest] == '1')
            {
                opt.FreeInterestDigit = item.FreeInterestDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.FreeInterestDigit));
                opt.FreeInterest = item.FreeInterest.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_HistoricalVolatility] == '1')
            {
                opt.HistoricalVolatilityDigit = item.HistoricalVolatilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.HistoricalVolatilityDigit));
                opt.HistoricalVolatility = item.HistoricalVolatility.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_RateRisked] == '1')
            {
                opt.RateRiskedDigit = item.RateRiskedDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.RateRiskedDigit));
                opt.RateRisked = item.RateRisked.Object2Decimal(0) / digit;
            }
            // Step, RightType and ExerciseDate are copied as received, with no scaling or parsing.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Step] == '1')
            {
                opt.Step = item.Step;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_RightType] == '1')
            {
                opt.RightType = item.RightType;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_ExerciseDate] == '1')
            {
                opt.ExerciseDate = item.ExerciseDate;
            }
            // Level-one bid and ask prices share tempDigit with the other prices. The item fields
            // are spelled BugPrice and BugVolume and are read as they stand.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Bucket1] == '1')
            {
                opt.BuyPrice1 = item.BugPrice.Object2Decimal(0) / tempDigit;
                opt.SellPrice1 = item.SellPrice.Object2Decimal(0) / tempDigit;
            }
            // Level-one volumes are copied without scaling.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_QueueBucket1] == '1')
            {
                opt.BuyVol1 = item.BugVolume;
                opt.SellVol1 = item.SellVolume;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Inventory] == '1')
            {   //期权 总持仓量 (Inventory) 增加为int型,全部使用uint,避免高位丢失问题 20170109
                opt.Position = (uint)item.Inventory;
            }
            // Settlement prices use tempDigit, like the other prices.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_SettlementPrice] == '1')
            {
                opt.SettlePrice = item.SettlementPrice.Object2Decimal(0) / tempDigit;
            }
            // LastSettlementPrice is read just below as the base for the day's change, so this
            // group must come before that step.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_LastSettlementPrice] == '1')
            {
                opt.LastSettlementPrice = item.LastSettlementPrice.Object2Decimal(0) / tempDigit;
            }
            // LastClosePrice is always replaced by LastSettlementPrice, even when the settlement
            // bit is '0'; in that case the cached settlement from an earlier update is used. The
            // change is therefore measured against settlement, not against LastRealClosePrice.
            opt.LastClosePrice = opt.LastSettlementPrice;
            // For example, a new price of 1.10 and a settlement of 1.00 give a change of 0.10 and
            // a rate of 10. The rate is skipped, keeping its earlier value, when the base is zero,
            // which avoids dividing by zero; an untraded contract (no new price) gets a rate of 0,
            // as in the merged list.
            opt.RoseToday = opt.NewPrice - opt.LastClosePrice;
            if (opt.LastClosePrice != 0)
            {
                // Unlike the merged-list conversion, this rate is not rounded. A settlement of 3
                // and a new price of 4 give 33.333... rather than 33.33.
                opt.RoseRateToday = opt.NewPrice == 0 ? 0 : ((opt.NewPrice - opt.LastClosePrice) / opt.LastClosePrice) * 100;
            }

            return opt;
        }

        /// <summary>
        /// 查询期权合并列表
        /// </summary>
        /// <param name="stockLabel">期权标的代码</param>
        /// <param name="date">行权日 格式：YYYYMMDD，示例：20151016</param>
        /// <param name="requestMark">请求标识 标识此协议请求是否产品了改变</param>
        /// <param name="contractType">合约类型 0.所有合约 1.认购期权 2.认沽期权</param>
        /// <param name="sortFieldId">排序字段（非合并状态） 0.无 1.买量 2.买价 3.现价 4.卖价 5.卖量 6.涨幅 7.涨速 8.现手 9.总手 10.金额 11.持仓 12.昨持仓 13.势比 14.均价 15. 5分钟换手 16.委比 17.买总 18.卖总 19.今开 20.昨收 21.总金额 22.成交金额 23.内盘 24.外盘 25.现量 26.均量 27.内比 28.外比 29.市盈 30.收益 31.市净 32. 最高 33.最低 34.涨速 36.涨跌 37.委差 38.量比 39.换手 40.振幅 61.买均价 62.卖均价 63.买委比 64.卖委比 65.今结算价 66.昨结算价 67.持仓变动 68.买盘小单 69.盘卖小单 80.期权量比 81.买 相对持仓 82.卖相对持仓 83.相对持仓变 动</param>
        /// <param name="sortType">排序类型 0.无 1.升序 2.降序</param>
        /// <param name="sortOptionType">排序期权类型 期权类型为认购和认沽服用 0.认购 1.认沽</param>
        /// <param name="startRow">排序起始位 返回开始排序的数量.当前显示开始的数量</param>
        /// <param name="numb">引动列表数量 请求个数.当前显示数量</param>
        /// <returns></returns>
        public TTypeOptionStockPrices QuertOptionMergeList(string stockLabel, int date, long requestMark, byte contractType,
            byte sortFieldId, ListSortDirection sortType, byte sortOptionType, short startRow, short numb, ref int totalRowCount)
        {
            //期权结构体
            var opts = new TTypeOptionStockPrices();
            // All three lists start empty so the conversion helper can append to them.
            opts.BuyOptionStockPrices = new List<OptionStockPrice>();
            opts.SellOptionStockPrices = new List<OptionStockPrice>();
            opts.OptionExercises = new List<OptionExercise>();

            // StockLabel and Date echo the request arguments, so the result names its underlying
            // and exercise date even when no rows come back.
            opts.StockLabel = stockLabel;
            opts.Date = date;

            // Unlike the flat list, this request has no option-label array and adds
            // sortOptionType. All fields are copied as given, with no checks.
            var optionMergeListRequest = new QueryOptionMergeListRequest();
            optionMergeListRequest.StockLabel = stockLabel;
            optionMergeListRequest.Date = date;
            optionMergeListRequest.RequestMark = requestMark;
            optionMergeListRequest.ContractType = contractType;
            optionMergeListRequest.SortFieldId = sortFieldId;
            optionMergeListRequest.SortType = sortType;
            optionMergeListRequest.SortOptionType = sortOptionType;
            optionMergeListRequest.StartRow = startRow;
            optionMergeListRequest.Numb = numb;
            QueryOptionMergeListResponse queryOptionInfo = clientAppContext.DALServiceContext.Option.QuertOptionMergeList(optionMergeListRequest, "");
            // totalRowCount is set only when both the response and its items are present.
            // Otherwise the method returns null and the caller's value is left unchanged.
            if (queryOptionInfo != null && queryOptionInfo.OptionMergeListItems != null)
            {
                totalRowCount = queryOptionInfo.TotalRowCount;

                //二进制长度32位 返回各个字段标识是否允许协议更新 置1协议返回期权数据
                string fieldAttnStr = Convert.ToString(queryOptionInfo.ResponseMask, 2).PadLeft(32, '0');

                // The mask string is built as in QueryOptionList and read with the same FieldAttn_
                // indexes, so one set of constants serves both response kinds.
                foreach (var item in queryOptionInfo.OptionMergeListItems)
                {
                    // Null rows are skipped. A skipped row adds to none of the three lists.
                    if (item != null)
                    {
                        // opts is passed by ref, but the helper only appends to its lists and
                        // never assigns a new object, so the reference is unchanged afterward.
                        OptionMergeListToOptionStockPrice(fieldAttnStr, item, ref opts);
                    }
                }
            }
            else
            {
                // Null here, even though opts was already built with empty lists; a present but
                // empty item array instead returns opts with empty lists.
                return null;
            }
            return opts;
        }

        /// <summary>
        /// 期权合并列表数据对象转化
        /// </summary>
        /// <param name="fieldAttnStr">请求标识 (位操作)</param>
        /// <param name="item">期权合并列表数据对象</param>
        /// <param name="result">期权合并对象</param>
        private void OptionMergeListToOptionStockPrice(string fieldAttnStr, OptionMergeListItem item, ref TTypeOptionStockPrices result)
        {
            //期权结构体
            var buyOpt = (OptionStockPrice)StockPropertiesService.CreateStockPrice(Model.StockCategory.Option);
            //存放认购期权行情
            if (!clientAppContext.DataContext.Stock.StockPrices.TryAdd(item.BuyStockLabel, buyOpt))
            {
                // Same cache rule as ToOptionStockPrice. The new call-side object is used only
                // when the label is absent or mapped to null; otherwise the existing quote is
                // updated.
                if (clientAppContext.DataContext.Stock.StockPrices[item.BuyStockLabel] == null)
                {
                    clientAppContext.DataContext.Stock.StockPrices[item.BuyStockLabel] = buyOpt;
                }
            }
            //可能会有索引引发异常
            buyOpt = clientAppContext.DataContext.Stock.StockPrices[item.BuyStockLabel] as OptionStockPrice;

            //期权结构体
            var sellOpt = (OptionStockPrice)StockPropertiesService.CreateStockPrice(Model.StockCategory.Option);
            //存放认沽期权行情
            if (!clientAppContext.DataContext.Stock.StockPrices.TryAdd(item.SellStockLabel, sellOpt))
            {
                // The put side follows the same rule under its own label. If the two labels were
                // equal, both variables would point to one cached object.
                if (clientAppContext.DataContext.Stock.StockPrices[item.SellStockLabel] == null)
                {
                    clientAppContext.DataContext.Stock.StockPrices[item.SellStockLabel] = sellOpt;
                }
            }
            //可能会有索引引发异常
            sellOpt = clientAppContext.DataContext.Stock.StockPrices[item.SellStockLabel] as OptionStockPrice;

            //小数位默认为2
            decimal tempBuyDigit = Convert.ToDecimal(Math.Pow(10, OptionHelper.DefaultDigit));
            // Each side keeps its own price divisor because the call and the put in one row can
            // carry different PriceDigit values.
            decimal tempSellDigit = Convert.ToDecimal(Math.Pow(10, OptionHelper.DefaultDigit));

            buyOpt.StockName = item.BuyStockName;
            buyOpt.StockLabel = item.BuyStockLabel;
            sellOpt.StockName = item.SellStockName;
            sellOpt.StockLabel = item.SellStockLabel;
            // Both labels must be at least OptionHelper.OldMarketCodeLength characters long, or
            // Substring throws.
            buyOpt.StockDisplayCode = item.BuyStockLabel.Substring(OptionHelper.OldMarketCodeLength);
            sellOpt.StockDisplayCode = item.SellStockLabel.Substring(OptionHelper.OldMarketCodeLength);

            // The mask has one bit per group for the whole row, so each group is updated on both
            // sides or on neither.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_PriceDigit] == '1')
            {
                buyOpt.PriceDigit = item.BuyPriceDigit;
                tempBuyDigit = Convert.ToDecimal(Math.Pow(10, item.BuyPriceDigit));
                // StockType comes from one shared item field, so both sides receive the same type.
                buyOpt.StockType = (StockTypeEnum)item.StockType;
                buyOpt.VolUnit = item.BuyTurnoverUnit;
                buyOpt.LastRealClosePrice = item.BuyLastClosePrice.Object2Decimal(0) / tempBuyDigit;

                sellOpt.PriceDigit = item.SellPriceDigit;
                tempSellDigit = Convert.ToDecimal(Math.Pow(10, item.SellPriceDigit));
                sellOpt.StockType = (StockTypeEnum)item.StockType;
                sellOpt.VolUnit = item.SellTurnoverUnit;
                sellOpt.LastRealClosePrice = item.SellLastClosePrice.Object2Decimal(0) / tempSellDigit;
            }
            // Each side's new price is divided by its own divisor. For example, a call raw 500
            // with digit 3 gives 0.5, and a put raw 500 with digit 2 gives 5.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_NewPrice] == '1')
            {
                buyOpt.NewPrice = item.BuyNewPrice.Object2Decimal(0) / tempBuyDigit;
                sellOpt.NewPrice = item.SellNewPrice.Object2Decimal(0) / tempSellDigit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_OhlPrice] == '1')
            {
                buyOpt.OpenPrice = item.BuyOpenPrice.Object2Decimal(0) / tempBuyDigit;
                buyOpt.HighPrice = item.BuyHighPrice.Object2Decimal(0) / tempBuyDigit;
                buyOpt.LowPrice = item.BuyLowPrice.Object2Decimal(0) / tempBuyDigit;

                sellOpt.OpenPrice = item.SellOpenPrice.Object2Decimal(0) / tempSellDigit;
                sellOpt.HighPrice = item.SellHighPrice.Object2Decimal(0) / tempSellDigit;
                sellOpt.LowPrice = item.SellLowPrice.Object2Decimal(0) / tempSellDigit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Amount] == '1')
            {
                buyOpt.Amount = item.BuyAmount.SMWORD2Long();
                sellOpt.Amount = item.SellAmount.SMWORD2Long();
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Volume] == '1')
            {
                buyOpt.Volume = item.BuyVolume.SMWORD2Long();
                // Besides Volume, this group fills BuyListVolume on both quotes, from
                // BuyListVolume for the call and from SellListVolume for the put.
                buyOpt.BuyListVolume = item.BuyListVolume.SMWORD2Long();
                sellOpt.Volume = item.SellVolume.SMWORD2Long();
                sellOpt.BuyListVolume = item.SellListVolume.SMWORD2Long();
            }
            // Analytic groups reuse one local digit variable, reassigned before the put side, so
            // each side is scaled by its own digit count.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_USAPrice] == '1')
            {
                buyOpt.USAPriceDigit = item.BuyUSAPriceDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyUSAPriceDigit));
                buyOpt.USAPrice = item.BuyUSAPrice.Object2Decimal(0) / digit;

                sellOpt.USAPriceDigit = item.SellUSAPriceDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellUSAPriceDigit));
                sellOpt.USAPrice = item.SellUSAPrice.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Volatility] == '1')
            {
                buyOpt.VolatilityDigit = item.BuyVolatilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyVolatilityDigit));
                buyOpt.Volatility = item.BuyVolatility.Object2Decimal(0) / digit;

                sellOpt.VolatilityDigit = item.SellVolatilityDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellVolatilityDigit));
                sellOpt.Volatility = item.SellVolatility.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_SensibilityPrice] == '1')
            {
                buyOpt.SensibilityDigit = item.BuySensibilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuySensibilityDigit));
                buyOpt.SensibilityPrice = item.BuySensibilityPrice.Object2Decimal(0) / digit;

                sellOpt.SensibilityDigit = item.SellSensibilityDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellSensibilityDigit));
                sellOpt.SensibilityPrice = item.SellSensibilityPrice.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_TwiceSensibilityPrice] == '1')
            {
                buyOpt.TwiceSensibilityDigit = item.BuyTwiceSensibilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyTwiceSensibilityDigit));
                buyOpt.TwiceSensibilityPrice = item.BuyTwiceSensibilityPrice.Object2Decimal(0) / digit;

                sellOpt.TwiceSensibilityDigit = item.SellTwiceSensibilityDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellTwiceSensibilityDigit));
                sellOpt.TwiceSensibilityPrice = item.SellTwiceSensibilityPrice.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_TimeSensibility] == '1')
            {
                buyOpt.TimeSensibilityDigit = item.BuyTimeSensibilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyTimeSensibilityDigit));
                buyOpt.TimeSensibility = item.BuyTimeSensibility.Object2Decimal(0) / digit;

                sellOpt.TimeSensibilityDigit = item.SellTimeSensibilityDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellTimeSensibilityDigit));
                sellOpt.TimeSensibility = item.SellTimeSensibility.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_VolatilitySensibility] == '1')
            {
                buyOpt.VolatilitySensibilityDigit = item.BuyVolatilitySensibilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyVolatilitySensibilityDigit));
                buyOpt.VolatilitySensibility = item.BuyVolatilitySensibility.Object2Decimal(0) / digit;

                sellOpt.VolatilitySensibilityDigit = item.SellVolatilitySensibilityDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellVolatilitySensibilityDigit));
                sellOpt.VolatilitySensibility = item.SellVolatilitySensibility.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_FreeSensibilityPrice] == '1')
            {
                buyOpt.FreeSensibilityDigit = item.BuyFreeSensibilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyFreeSensibilityDigit));
                buyOpt.FreeSensibilityPrice = item.BuyFreeSensibilityPrice.Object2Decimal(0) / digit;

                sellOpt.FreeSensibilityDigit = item.SellFreeSensibilityDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellFreeSensibilityDigit));
                sellOpt.FreeSensibilityPrice = item.SellFreeSensibilityPrice.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Lever] == '1')
            {
                buyOpt.LeverDigit = item.BuyLeverDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyLeverDigit));
                buyOpt.Lever = item.BuyLever.Object2Decimal(0) / digit;

                sellOpt.LeverDigit = item.SellLeverDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellLeverDigit));
                sellOpt.Lever = item.SellLever.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_ValidLever] == '1')
            {
                buyOpt.ValidLeverDigit = item.BuyValidLeverDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyValidLeverDigit));
                buyOpt.ValidLever = item.BuyValidLever.Object2Decimal(0) / digit;

                sellOpt.ValidLeverDigit = item.SellValidLeverDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellValidLeverDigit));
                sellOpt.ValidLever = item.SellValidLever.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_PremiumRate] == '1')
            {
                buyOpt.PremiumRateDigit = item.BuyPremiumRateDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyPremiumRateDigit));
                buyOpt.PremiumRate = item.BuyPremiumRate.Object2Decimal(0) / digit;

                sellOpt.PremiumRateDigit = item.SellPremiumRateDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellPremiumRateDigit));
                sellOpt.PremiumRate = item.SellPremiumRate.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_TimeValue] == '1')
            {
                buyOpt.TimeValueDigit = item.BuyTimeValueDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyTimeValueDigit));
                buyOpt.TimeValue = item.BuyTimeValue.Object2Decimal(0) / digit;

                sellOpt.TimeValueDigit = item.SellTimeValueDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellTimeValueDigit));
                sellOpt.TimeValue = item.SellTimeValue.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_IntrinsicValue] == '1')
            {
                buyOpt.IntrinsicValueDigit = item.BuyIntrinsicValueDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyIntrinsicValueDigit));
                buyOpt.IntrinsicValue = item.BuyIntrinsicValue.Object2Decimal(0) / digit;

                sellOpt.IntrinsicValueDigit = item.SellIntrinsicValueDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellIntrinsicValueDigit));
                sellOpt.IntrinsicValue = item.SellIntrinsicValue.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_TimeLoss] == '1')
            {
                buyOpt.TimeLossDigit = item.BuyTimeLossDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyTimeLossDigit));
                buyOpt.TimeLoss = item.BuyTimeLoss.Object2Decimal(0) / digit;

                sellOpt.TimeLossDigit = item.SellTimeLossDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellTimeLossDigit));
                sellOpt.TimeLoss = item.SellTimeLoss.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_VirtualValue] == '1')
            {
                buyOpt.VirtualValueDigit = item.BuyVirtualValueDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyVirtualValueDigit));
                buyOpt.VirtualValue = item.BuyVirtualValue.Object2Decimal(0) / digit;
                buyOpt.ValueType = item.BuyValueType;

                sellOpt.VirtualValueDigit = item.SellVirtualValueDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellVirtualValueDigit));
                sellOpt.VirtualValue = item.SellVirtualValue.Object2Decimal(0) / digit;
                sellOpt.ValueType = item.SellValueType;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Maturity] == '1')
            {
                buyOpt.MaturityDigit = item.BuyMaturityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyMaturityDigit));
                buyOpt.Maturity = item.BuyMaturity.Object2Decimal(0) / digit;

                sellOpt.MaturityDigit = item.SellMaturityDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellMaturityDigit));
                sellOpt.Maturity = item.SellMaturity.Object2Decimal(0) / digit;
            }
            // The merged row carries one exercise price and one digit shared by call and put, so
            // both sides get identical values.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_ExercisePrice] == '1')
            {
                buyOpt.ExerciseDigit = item.ExerciseDigit;
                sellOpt.ExerciseDigit = item.ExerciseDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.ExerciseDigit));
                buyOpt.ExercisePrice = item.ExercisePrice.Object2Decimal(0) / digit;
                sellOpt.ExercisePrice = item.ExercisePrice.Object2Decimal(0) / digit;

                //存放行权价
                var optionExercise = new OptionExercise();
                optionExercise.ExerciseDigit = sellOpt.ExerciseDigit;
                optionExercise.ExercisePrice = sellOpt.ExercisePrice;
                result.OptionExercises.Add(optionExercise);
            }
            // FreeInterest is taken per side, each with its own digit count, unlike the shared
            // exercise price.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_FreeInterest] == '1')
            {
                buyOpt.FreeInterestDigit = item.BuyFreeInterestDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyFreeInterestDigit));
                buyOpt.FreeInterest = item.BuyFreeInterest.Object2Decimal(0) / digit;

                sellOpt.FreeInterestDigit = item.SellFreeInterestDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellFreeInterestDigit));
                sellOpt.FreeInterest = item.SellFreeInterest.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_HistoricalVolatility] == '1')
            {
                buyOpt.HistoricalVolatilityDigit = item.BuyHistoricalVolatilityDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyHistoricalVolatilityDigit));
                buyOpt.HistoricalVolatility = item.BuyHistoricalVolatility.Object2Decimal(0) / digit;

                sellOpt.HistoricalVolatilityDigit = item.SellHistoricalVolatilityDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellHistoricalVolatilityDigit));
                sellOpt.HistoricalVolatility = item.SellHistoricalVolatility.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_RateRisked] == '1')
            {
                buyOpt.RateRiskedDigit = item.BuyRateRiskedDigit;
                decimal digit = Convert.ToDecimal(Math.Pow(10, item.BuyRateRiskedDigit));
                buyOpt.RateRisked = item.BuyRateRisked.Object2Decimal(0) / digit;

                sellOpt.RateRiskedDigit = item.SellRateRiskedDigit;
                digit = Convert.ToDecimal(Math.Pow(10, item.SellRateRiskedDigit));
                sellOpt.RateRisked = item.SellRateRisked.Object2Decimal(0) / digit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Step] == '1')
            {
                buyOpt.Step = item.BuyStep;
                sellOpt.Step = item.SellStep;
            }
            // Level-one prices are scaled by each side's price divisor.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Bucket1] == '1')
            {
                buyOpt.BuyPrice1 = item.BuyOptionBuyPrice1.Object2Decimal(0) / tempBuyDigit;
                buyOpt.SellPrice1 = item.BuyOptionSellPrice1.Object2Decimal(0) / tempBuyDigit;

                sellOpt.BuyPrice1 = item.SellOptionBuyPrice1.Object2Decimal(0) / tempSellDigit;
                sellOpt.SellPrice1 = item.SellOptionSellPrice1.Object2Decimal(0) / tempSellDigit;
            }
            // Level-one volumes are copied unscaled for both sides.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_QueueBucket1] == '1')
            {
                buyOpt.BuyVol1 = item.BuyOptionBuyVolume;
                buyOpt.SellVol1 = item.BuyOptionSellVolume;

                sellOpt.BuyVol1 = item.SellOptionBuyVolume;
                sellOpt.SellVol1 = item.SellOptionSellVolume;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_Inventory] == '1')
            {   //期权 总持仓量 (Inventory) 增加为int型,全部使用uint,避免高位丢失问题 20170109
                buyOpt.Position = (uint)item.BuyInventory;
                // BuyListInventory is set only on the call quote and SellListInventory only on the
                // put quote.
                buyOpt.BuyListInventory = item.BuyListInventory;

                sellOpt.Position = (uint)item.SellInventory;
                sellOpt.SellListInventory = item.SellListInventory;
            }
            // Settlement and previous settlement use the side's price divisor. Both feed the
            // change calculation below.
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_SettlementPrice] == '1')
            {
                buyOpt.SettlePrice = item.BuySettlementPrice.Object2Decimal(0) / tempBuyDigit;
                sellOpt.SettlePrice = item.SellSettlementPrice.Object2Decimal(0) / tempSellDigit;
            }
            if (fieldAttnStr[DAL.Business.Option.FieldAttn_LastSettlementPrice] == '1')
            {
                buyOpt.LastSettlementPrice = item.BuyLastSettlementPrice.Object2Decimal(0) / tempBuyDigit;
                sellOpt.LastSettlementPrice = item.SellLastSettlementPrice.Object2Decimal(0) / tempSellDigit;
            }
            // As in the flat list, the change is measured against the settlement price, which is
            // the cached value from an earlier update when its bit is '0'.
            buyOpt.LastClosePrice = buyOpt.LastSettlementPrice;
            sellOpt.LastClosePrice = sellOpt.LastSettlementPrice;
            sellOpt.RoseToday = sellOpt.NewPrice - sellOpt.LastClosePrice;
            // Rates here are rounded to two decimals: a settlement of 3 and a new price of 4 give
            // a change of 1 and a rate of 33.33. With a zero settlement the earlier rate is left
            // as it was, and a zero new price gives 0.
            if (sellOpt.LastClosePrice != 0)
            {
                sellOpt.RoseRateToday = sellOpt.NewPrice == 0 ? 0 : sellOpt.LastClosePrice == 0 ? 0.00M : Math.Round(((sellOpt.RoseToday / sellOpt.LastClosePrice) * 100), 2);
            }
            // The call side gets the same change and rounded rate, computed from its own new price
            // and settlement.
            buyOpt.RoseToday = buyOpt.NewPrice - buyOpt.LastClosePrice;
            if (buyOpt.LastClosePrice != 0)
            {
                buyOpt.RoseRateToday = buyOpt.NewPrice == 0 ? 0 : buyOpt.LastClosePrice == 0 ? 0.00M : Math.Round((buyOpt.RoseToday / buyOpt.LastClosePrice) * 100, 2);
            }

            // The put goes into SellOptionStockPrices and the call into BuyOptionStockPrices, once
            // per row. Index i in both lists therefore refers to the same strike row.
            result.SellOptionStockPrices.Add(sellOpt);
            result.BuyOptionStockPrices.Add(buyOpt);
        }

        /// <summary>
        /// 查询期权套利信息
        /// </summary>
        /// <param name="stockLabel">期权套利代码</param>
        /// <param name="date">行权日 格式：YYYYMMDD，示例：20151016</param>
        /// <returns></returns>
        public OptionInformation QuertOptionMergeInformation(string stockLabel, int date)
        {
            //期权套利
            var opts = new OptionInformation();
            // The item list starts empty. A present but empty response list returns this object
            // with the header filled and no items.
            opts.OptionInfoItems = new List<OptionInfoItem>();

            // No mask is used here: every header and item field is copied whenever the response
            // and its item list are present.
            QuertOptionInformationResponse queryOptionIno = clientAppContext.DALServiceContext.Option.QuertOptionMergeInformation(stockLabel, date, "");
            if (queryOptionIno != null && queryOptionIno.OptionInformationItems != null)
            {
                // The label and name come from the response, not from the stockLabel argument.
                opts.StockLabel = queryOptionIno.StockLabel;
                opts.StockName = queryOptionIno.StockName;
                opts.StructureSize = queryOptionIno.StructureSize;
                opts.PriceDigit = queryOptionIno.PriceDigit;

                // Only the two header prices are scaled, both by the response's PriceDigit. For
                // example, a raw 25800 with PriceDigit 3 becomes 25.8.
                decimal tempDigit = Convert.ToDecimal(Math.Pow(10, queryOptionIno.PriceDigit));
                opts.LastClosePrice = queryOptionIno.LastClosePrice.Object2Decimal(0) / tempDigit;
                opts.NewPrice = queryOptionIno.NewPrice.Object2Decimal(0) / tempDigit;

                foreach (OptionInformationItem item in queryOptionIno.OptionInformationItems)
                {
                    // Item values, including ExercisePrice, are copied as received, with no digit
                    // scaling, unlike in the list conversions. Each item becomes a new object and
                    // nothing is cached in StockPrices.
                    var optInfo = new OptionInfoItem();
                    optInfo.ExercisePrice = item.ExercisePrice;
                    optInfo.BuyLastPosition = item.BuyLastPosition;
                    optInfo.BuyPosition = item.BuyPosition;
                    optInfo.BuyLastInvertory = item.BuyLastInvertory;
                    optInfo.BuyInvertory = item.BuyInvertory;
                    optInfo.BuyLastVolume = item.BuyLastVolume;
                    optInfo.BuyVolume = item.BuyVolume;
                    optInfo.BuyLastAmount = item.BuyLastAmount;
                    optInfo.BuyAmount = item.BuyAmount;
                    optInfo.SellLastPosition = item.SellLastPosition;
                    optInfo.SellPosition = item.SellPosition;
                    optInfo.SellLastInvertory = item.SellLastInvertory;
                    optInfo.SellInvertory = item.SellInvertory;
                    optInfo.SellLastVolume = item.SellLastVolume;
                    optInfo.SellVolume = item.SellVolume;
                    optInfo.SellLastAmount = item.SellLastAmount;
                    optInfo.SellAmount = item.SellAmount;
                    opts.OptionInfoItems.Add(optInfo);
                }
            }
            else
            {
                // Null when the response or its item list is missing.
                return null;
            }

            return opts;
        }

        /// <summary>
        /// 查询单个期权行情
        /// </summary>
        /// <param name="requestMark">标识此协议请求是否产品了改变</param>
        /// <param name="optionLabel">期权套利代码</param>
        /// <returns></returns>
        public OptionStockPrice QueryOptionInformation(long requestMark, string optionLabel)
        {
            //期权结构体
            var opt = new OptionStockPrice();

            // Reuses the flat-list request with RequestType 0, a one-element label array and Numb
            // 1. Every field not set here keeps its default value, so no sort, market or contract
            // filter is set.
            QueryOptionListResquest request = new QueryOptionListResquest();
            request.RequestType = 0;
            request.RequestMark = requestMark;
            request.OptionLabel = new string[] { optionLabel };
            request.Numb = 1;

            // Same data-layer call as QueryOptionList. No total row count is read from the
            // response.
            QueryOptionListResponse queryOptionInfo = clientAppContext.DALServiceContext.Option.QueryOptionListDate(request, "");
            if (queryOptionInfo != null && queryOptionInfo.QueryOptionListItems != null)
            {
                //二进制长度32位 返回各个字段标识是否允许协议更新 置1协议否
                string fieldAttnStr = Convert.ToString(queryOptionInfo.ResponseMask, 2).PadLeft(32, '0');

                // Every non-null item is converted and cached, but opt keeps only the last one. If
                // several rows come back, the earlier ones are updated in StockPrices but not
                // returned.
                foreach (QueryOptionListItem item in queryOptionInfo.QueryOptionListItems)
                {
                    var o = new OptionStockPrice();
                    if (item != null)
                    {
                        // opt now refers to the shared cached quote for the item's label.
                        opt = ToOptionStockPrice(fieldAttnStr, item);
                    }
                }
            }
            else
            {
                return null;
            }
            // If the item list is present but empty or all null, the result is the blank
            // OptionStockPrice created at the top, which is not registered in StockPrices.
            return opt;
        }
    }
}
