/*
 * Holds one row of the comprehensive convertible-bond list. Descriptive data about the underlying
 * stock (正股), dates and ratings are plain string, decimal or byte properties. Values shown as
 * formatted grid cells are DataGridExCell properties. Every property stores its value through the
 * inherited Set helper. The constructor calls NewValues, which creates a fresh DataGridExCell for
 * each cell-backed property, so all of them are non-null right after construction. SetNullValues
 * blanks six live-quote cells keyed by the inherited StockLabel. ClearValues resets the inherited
 * identity fields and then rebuilds every cell through NewValues.
 */
using WelbeVel.Core.ViewModels;
using WelbeVel.Model;

namespace WelbeVel.Plugin.Bond.ViewModels
{   
    /// <summary>
    /// 综合分析可转债列表明细行ViewModel。
    /// </summary>
    public class ConvBondComprehensiveItemViewModel : DGListItemViewModelBase
    {
        #region 自定义属性

        /// <summary>
        /// This is a plain decimal, not a cell, and ClearValues does not reset it. The string
        /// "ZGLastClosePrice" is passed as the first argument when ZGNewPrice is built in
        /// NewValues, so keep that string in step if this property is renamed.
        /// </summary>
        private decimal _zgLastClosePrice; // 正股昨收
        /// <summary>
        /// 正股昨收
        /// </summary>
        public decimal ZGLastClosePrice
        {
            get { return _zgLastClosePrice; }
            // Set is the helper inherited from DGListItemViewModelBase. Every property in this
            // class writes its backing field through it rather than assigning the field directly.
            set { Set(ref _zgLastClosePrice, value); }
        }

        /// <summary>
        /// A byte, so the range is 0 to 255; it starts at 0. ClearValues does not reset it.
        /// NewValues passes the string "IncreasePrecision" to eight cells: ArbitrageInterestRate,
        /// the three TriggerProgress cells, the three TriggerRate cells and SuccessRate. That
        /// string matches this property's name.
        /// </summary>
        private byte _increasePrecision; // 用于百分比值的小数点精度值。
        /// <summary>
        /// 用于百分比值的小数点精度值。
        /// </summary>
        public byte IncreasePrecision
        {
            get { return _increasePrecision; }
            set { Set(ref _increasePrecision, value); }
        }

        /// <summary>
        /// This is separate from the inherited StockLabel. SetNullValues keys its cells by
        /// StockLabel, not by this value. ClearValues leaves this value, ZGStockDisplayCode and
        /// ZGStockName untouched.
        /// </summary>
        private string _zGStockLabel;
        /// <summary>
        /// 正股证券代码。
        /// </summary>
        public string ZGStockLabel
        {
            get { return _zGStockLabel; }
            set { Set(ref _zGStockLabel, value); }
        }

        private string _zGStockDisplayCode;
        /// <summary>
        /// 正股显示代码。
        /// </summary>
        public string ZGStockDisplayCode
        {
            get { return _zGStockDisplayCode; }
            set { Set(ref _zGStockDisplayCode, value); }
        }

        private string _zGStockName;
        /// <summary>
        /// 正股名称。
        /// </summary>
        public string ZGStockName
        {
            get { return _zGStockName; }
            set { Set(ref _zGStockName, value); }
        }

        /// <summary>
        /// NewValues builds this cell from "ZGLastClosePrice" with a third argument of 2.
        /// SetNullValues blanks it using the row's StockLabel, not ZGStockLabel.
        /// </summary>
        private DataGridExCell _ZGNewPrice;
        /// <summary>
        /// 正股最新价。
        /// </summary>
        public DataGridExCell ZGNewPrice
        {
            get { return _ZGNewPrice; }
            set { Set(ref _ZGNewPrice, value); }
        }

        /// <summary>
        /// NewValues builds this cell with the same arguments as the inherited NewPrice cell, but
        /// as a separate object. SetNullValues blanks NewPrice and does not blank this one.
        /// </summary>
        private DataGridExCell _convBondNewPrice;
        /// <summary>
        /// 可转债最新价。
        /// </summary>
        public DataGridExCell ConvBondNewPrice
        {
            get { return _convBondNewPrice; }
            set { Set(ref _convBondNewPrice, value); }
        }

        private DataGridExCell _Worth;
        /// <summary>
        /// 转股价值。
        /// </summary>
        public DataGridExCell Worth
        {
            get { return _Worth; }
            set { Set(ref _Worth, value); }
        }

        /// <summary>
        /// NewValues starts this cell at decimal 0 with the pattern "{0:#0.00}%". Read as a .NET
        /// composite format, the % sits outside the placeholder, so it is a literal and the value
        /// is not scaled. For example, 3.5 renders as "3.50%" and 12.345 renders as "12.35%".
        /// </summary>
        private DataGridExCell _PremiumRate;
        /// <summary>
        ///转股溢价率
        /// </summary>
        public DataGridExCell PremiumRate
        {
            get { return _PremiumRate; }
            set { Set(ref _PremiumRate, value); }
        }

        private DataGridExCell _bondPremium;
        /// <summary>
        ///纯债溢价
        /// </summary>
        public DataGridExCell BondPremium
        {
            get { return _bondPremium; }
            set { Set(ref _bondPremium, value); }
        }

        /// <summary>
        /// This cell starts at decimal 0 like PremiumRate. Its second argument is the
        /// "IncreasePrecision" name rather than a fixed percent pattern, so it depends on the
        /// IncreasePrecision value.
        /// </summary>
        private DataGridExCell _arbitrageInterestRate;
        /// <summary>
        ///套利利率
        /// </summary>
        public DataGridExCell ArbitrageInterestRate
        {
            get { return _arbitrageInterestRate; }
            set { Set(ref _arbitrageInterestRate, value); }
        }

        /// <summary>
        /// Like every date in this class, this is held as an already formatted string rather than a
        /// DateTime. ClearValues does not reset any of these dates.
        /// </summary>
        private string _expiryDate;
        /// <summary>
        /// 最晚到期日。
        /// </summary>
        public string ExpiryDate
        {
            get { return _expiryDate; }
            set { Set(ref _expiryDate, value); }
        }

        /// <summary>
        /// This cell starts at decimal 0 with the literal-% pattern. Its fifth argument is true,
        /// which it shares only with ZGIncrease and RoseRateToday.
        /// </summary>
        private DataGridExCell _expiryYield;
        /// <summary>
        /// 到期收益率。
        /// </summary>
        public DataGridExCell ExpiryYield
        {
            get { return _expiryYield; }
            set { Set(ref _expiryYield, value); }
        }

        /// <summary>
        /// Both ratings are free strings with no validation here. ClearValues keeps them.
        /// </summary>
        private string _debtGrade;
        /// <summary>
        ///债券评级
        /// </summary>
        public string DebtGrade
        {
            get { return _debtGrade; }
            set { Set(ref _debtGrade, value); }
        }

        private string _mainGrade;
        /// <summary>
        ///主体评级
        /// </summary>
        public string MainGrade
        {
            get { return _mainGrade; }
            set { Set(ref _mainGrade, value); }
        }

        /// <summary>
        /// This flag is a string rather than a bool, so any text the caller supplies is stored as
        /// is.
        /// </summary>
        private string _isIncludeInterest;
        /// <summary>
        /// 到期收益率是否包含利息
        /// </summary>
        public string IsIncludeInterest
        {
            get { return _isIncludeInterest; }
            set { Set(ref _isIncludeInterest, value); }
        }

        private DataGridExCell _expiryRedeemPrice;
        /// <summary>
        /// 到期赎回价。
        /// </summary>
        public DataGridExCell ExpiryRedeemPrice
        {
            get { return _expiryRedeemPrice; }
            set { Set(ref _expiryRedeemPrice, value); }
        }

        /// <summary>
        /// This cell uses "{0:#0.00}" without a % sign. Its sixth argument is true, which it shares
        /// only with Amount.
        /// </summary>
        private DataGridExCell _circulateBalance;
        /// <summary>
        /// 流通量。
        /// </summary>
        public DataGridExCell CirculateBalance
        {
            get { return _circulateBalance; }
            set { Set(ref _circulateBalance, value); }
        }

        private string _nextInterestPaymentDate;
        /// <summary>
        /// 下一付息日。
        /// </summary>
        public string NextInterestPaymentDate
        {
            get { return _nextInterestPaymentDate; }
            set { Set(ref _nextInterestPaymentDate, value); }
        }

        private string _nextResaleDate;
        /// <summary>
        /// 下一回售日。
        /// </summary>
        public string NextResaleDate
        {
            get { return _nextResaleDate; }
            set { Set(ref _nextResaleDate, value); }
        }

        private string _nextRedeemDate;
        /// <summary>
        /// 下一赎回日。
        /// </summary>
        public string NextRedeemDate
        {
            get { return _nextRedeemDate; }
            set { Set(ref _nextRedeemDate, value); }
        }

        private string _StartDate;
        /// <summary>
        /// 下转股期起始日
        /// </summary>
        public string StartDate
        {
            get { return _StartDate; }
            set { Set(ref _StartDate, value); }
        }

        private string _resaleStartDate;
        /// <summary>
        /// 回售期起始日。
        /// </summary>
        public string ResaleStartDate
        {
            get { return _resaleStartDate; }
            set { Set(ref _resaleStartDate, value); }
        }

        private string _redeemStartDate;
        /// <summary>
        /// 不可赎回期起始日。
        /// </summary>
        public string RedeemStartDate
        {
            get { return _redeemStartDate; }
            set { Set(ref _redeemStartDate, value); }
        }

        /// <summary>
        /// The satisfied-days, statistic-days, up-standard-days, trigger-progress, trigger-price
        /// and trigger-rate cells each come in three copies: plain, Resale (回售) and Redeem (赎回).
        /// NewValues builds each trio with identical arguments.
        /// </summary>
        private DataGridExCell _satisfyDays;
        /// <summary>
        /// 已满足天数。
        /// </summary>
        public DataGridExCell SatisfyDays
        {
            get { return _satisfyDays; }
            set { Set(ref _satisfyDays, value); }
        }

        private DataGridExCell _resaleSatisfyDays;
        /// <summary>
        /// 已满足天数（回售）。
        /// </summary>
        public DataGridExCell ResaleSatisfyDays
        {
            get { return _resaleSatisfyDays; }
            set { Set(ref _resaleSatisfyDays, value); }
        }

        private DataGridExCell _redeemSatisfyDays;
        /// <summary>
        /// 已满足天数（赎回）。
        /// </summary>
        public DataGridExCell RedeemSatisfyDays
        {
            get { return _redeemSatisfyDays; }
            set { Set(ref _redeemSatisfyDays, value); }
        }

        /// <summary>
        /// The day-count cells use "{0:#0}". Read as a .NET format, this shows no decimals and
        /// rounds, so 7.6 would render as "8".
        /// </summary>
        private DataGridExCell _calDays;
        /// <summary>
        /// 统计区间天数。
        /// </summary>
        public DataGridExCell CalDays
        {
            get { return _calDays; }
            set { Set(ref _calDays, value); }
        }

        private DataGridExCell _resaleCalDays;
        /// <summary>
        /// 统计区间天数（回售）。
        /// </summary>
        public DataGridExCell ResaleCalDays
        {
            get { return _resaleCalDays; }
            set { Set(ref _resaleCalDays, value); }
        }

        private DataGridExCell _redeemCalDays;
        /// <summary>
        /// 统计区间天数（赎回）。
        /// </summary>
        public DataGridExCell RedeemCalDays
        {
            get { return _redeemCalDays; }
            set { Set(ref _redeemCalDays, value); }
        }

        private DataGridExCell _triggerProgress;
        /// <summary>
        /// 触发进度。
        /// </summary>
        public DataGridExCell TriggerProgress
        {
            get { return _triggerProgress; }
            set { Set(ref _triggerProgress, value); }
        }

        private DataGridExCell _resaleTriggerProgress;
        /// <summary>
        /// 触发进度（回售）。
        /// </summary>
        public DataGridExCell ResaleTriggerProgress
        {
            get { return _resaleTriggerProgress; }
            set { Set(ref _resaleTriggerProgress, value); }
        }

        private DataGridExCell _redeemTriggerProgress;
        /// <summary>
        /// 触发进度（赎回）。
        /// </summary>
        public DataGridExCell RedeemTriggerProgress
        {
            get { return _redeemTriggerProgress; }
            set { Set(ref _redeemTriggerProgress, value); }
        }

        private DataGridExCell _triggerPrice;
        /// <summary>
        /// 触发价。
        /// </summary>
        public DataGridExCell TriggerPrice
        {
            get { return _triggerPrice; }
            set { Set(ref _triggerPrice, value); }
        }

        private DataGridExCell _resaleTriggerPrice;
        /// <summary>
        /// 触发价（回售）。
        /// </summary>
        public DataGridExCell ResaleTriggerPrice
        {
            get { return _resaleTriggerPrice; }
            set { Set(ref _resaleTriggerPrice, value); }
        }

        private DataGridExCell _redeemTriggerPrice;
        /// <summary>
        /// 触发价（赎回）。
        /// </summary>
        public DataGridExCell RedeemTriggerPrice
        {
            get { return _redeemTriggerPrice; }
            set { Set(ref _redeemTriggerPrice, value); }
        }

        /// <summary>
        /// NewValues starts this cell at decimal 0 with the literal-% pattern and a third argument
        /// of 2. It passes null instead of "--" as the fourth argument, and only this cell and
        /// RoseRateToday do so.
        /// </summary>
        private DataGridExCell _zGIncrease;
        /// <summary>
        /// 正股涨幅。
        /// </summary>
        public DataGridExCell ZGIncrease
        {
            get { return _zGIncrease; }
            set { Set(ref _zGIncrease, value); }
        }

        private DataGridExCell _roseRateToday;
        /// <summary>
        /// 今日涨幅。
        /// </summary>
        public DataGridExCell RoseRateToday
        {
            get { return _roseRateToday; }
            set { Set(ref _roseRateToday, value); }
        }

        private DataGridExCell _upStandardDays;
        /// <summary>
        /// 达标天数。
        /// </summary>
        public DataGridExCell UpStandardDays
        {
            get { return _upStandardDays; }
            set { Set(ref _upStandardDays, value); }
        }

        private DataGridExCell _resaleUpStandardDays;
        /// <summary>
        /// 达标天数（回售）。
        /// </summary>
        public DataGridExCell ResaleUpStandardDays
        {
            get { return _resaleUpStandardDays; }
            set { Set(ref _resaleUpStandardDays, value); }
        }

        private DataGridExCell _redeemUpStandardDays;
        /// <summary>
        /// 达标天数（赎回）。
        /// </summary>
        public DataGridExCell RedeemUpStandardDays
        {
            get { return _redeemUpStandardDays; }
            set { Set(ref _redeemUpStandardDays, value); }
        }

        private DataGridExCell _triggerRate;
        /// <summary>
        /// 触发比例。
        /// </summary>
        public DataGridExCell TriggerRate
        {
            get { return _triggerRate; }
            set { Set(ref _triggerRate, value); }
        }

        private DataGridExCell _resaleTriggerRate;
        /// <summary>
        /// 触发比例（回售）。
        /// </summary>
        public DataGridExCell ResaleTriggerRate
        {
            get { return _resaleTriggerRate; }
            set { Set(ref _resaleTriggerRate, value); }
        }

        private DataGridExCell _redeemTriggerRate;
        /// <summary>
        /// 触发比例（赎回）。
        /// </summary>
        public DataGridExCell RedeemTriggerRate
        {
            get { return _redeemTriggerRate; }
            set { Set(ref _redeemTriggerRate, value); }
        }

        /// <summary>
        /// This cell starts at 1 rather than 0 because it is built from the local by = 1. With
        /// "{0:#0.00}" that would read "1.00".
        /// </summary>
        private DataGridExCell _volPercentage;
        /// <summary>
        /// 换手率。
        /// </summary>
        public DataGridExCell VolPercentage
        {
            get { return _volPercentage; }
            set { Set(ref _volPercentage, value); }
        }

        private DataGridExCell _amount;
        /// <summary>
        /// 成交额。
        /// </summary>
        public DataGridExCell Amount
        {
            get { return _amount; }
            set { Set(ref _amount, value); }
        }

        private DataGridExCell _successRate;
        /// <summary>
        /// 中签率。
        /// </summary>
        public DataGridExCell SuccessRate
        {
            get { return _successRate; }
            set { Set(ref _successRate, value); }
        }

        private DataGridExCell _issuePrice;
        /// <summary>
        /// 发行价。
        /// </summary>
        public DataGridExCell IssuePrice
        {
            get { return _issuePrice; }
            set { Set(ref _issuePrice, value); }
        }

        private string _listingDate;
        /// <summary>
        /// 上市日期。
        /// </summary>
        public string ListingDate
        {
            get { return _listingDate; }
            set { Set(ref _listingDate, value); }
        }

        private DataGridExCell _firstDayOpenPrice;
        /// <summary>
        /// 首日开盘价。
        /// </summary>
        public DataGridExCell FirstDayOpenPrice
        {
            get { return _firstDayOpenPrice; }
            set { Set(ref _firstDayOpenPrice, value); }
        }

        private DataGridExCell _placementAmount;
        /// <summary>
        /// 配售金额。
        /// </summary>
        public DataGridExCell PlacementAmount
        {
            get { return _placementAmount; }
            set { Set(ref _placementAmount, value); }
        }

        private string _stkRightRegisDate;
        /// <summary>
        /// 股权登记日
        /// </summary>
        public string StkRightRegisDate
        {
            get { return _stkRightRegisDate; }
            set { Set(ref _stkRightRegisDate, value); }
        }

        /// <summary>
        /// The three StkRightRegis price cells are built with identical arguments to the other
        /// plain price cells: an empty first argument, "DecimalDigit" and 0.
        /// </summary>
        private DataGridExCell _stkRightRegisDateClosePrice;
        /// <summary>
        /// 股权登记日收盘价 昨天的收盘价==当期分红登记日当日收盘价
        /// </summary>
        public DataGridExCell StkRightRegisDateClosePrice
        {
            get { return _stkRightRegisDateClosePrice; }
            set { Set(ref _stkRightRegisDateClosePrice, value); }
        }

        private DataGridExCell _stkRightRegisDateAvgPrice;
        /// <summary>
        /// 股权登记日前一交易日均价 昨天的均价==当期分红登记日当日均价
        /// </summary>
        public DataGridExCell StkRightRegisDateAvgPrice
        {
            get { return _stkRightRegisDateAvgPrice; }
            set { Set(ref _stkRightRegisDateAvgPrice, value); }
        }

        private DataGridExCell _stkRightRegisNextDateAvgPrice;
        /// <summary>
        /// 除权日收盘价 区间统计除权日返回  分红登记日下一交易日均价
        /// </summary>
        public DataGridExCell StkRightRegisNextDateAvgPrice
        {
            get { return _stkRightRegisNextDateAvgPrice; }
            set { Set(ref _stkRightRegisNextDateAvgPrice, value); }
        }

        private DataGridExCell _lowPriceThisYear;

        /// <summary>
        /// 当年最低价。
        /// </summary>
        public DataGridExCell LowPriceThisYear
        {
            get { return _lowPriceThisYear; }
            set { Set(ref _lowPriceThisYear, value); }
        }

        #endregion

        #region 构造方法

        /// <summary>
        /// 初始化可转债综合列表行ViewModel实例。
        /// </summary>
        public ConvBondComprehensiveItemViewModel()
        {
            // NewValues must run here. SetNullValues and any binding dereference the cell
            // properties, and a null cell would throw a NullReferenceException on SetCellValue.
            NewValues();
        }

        #endregion

        /// <summary>
        /// 初始化值。
        /// </summary>
        public void NewValues()
        {
            // This value is used only as the starting value of VolPercentage.
            int by = 1;
            ZGNewPrice = new DataGridExCell("ZGLastClosePrice", "DecimalDigit", 2, "--", false, false);
            // NewPrice is not declared in this class. It is inherited from
            // DGListItemViewModelBase, and NewValues replaces it along with the locally declared
            // cells.
            NewPrice = new DataGridExCell("BaseValue", "DecimalDigit", 2, "--", false, false);
            ConvBondNewPrice = new DataGridExCell("BaseValue", "DecimalDigit", 2, "--", false, false);
            // Cells with no starting number pass an empty string as the first argument. Only
            // ZGNewPrice, NewPrice and ConvBondNewPrice pass a non-empty one.
            Worth = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            // The value is 0m. Casting it to decimal? selects the constructor overload that takes
            // a nullable decimal instead of the string overload.
            decimal difference = default(decimal);
            PremiumRate = new DataGridExCell((decimal?)difference, "{0:#0.00}%", 1, "--", false, false);
            BondPremium = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            ArbitrageInterestRate = new DataGridExCell((decimal?)difference, "IncreasePrecision", 1, "--", false, false);
            ExpiryYield = new DataGridExCell((decimal?)difference, "{0:#0.00}%", 1, "--", true, false);
            ExpiryRedeemPrice = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            // Only this cell and Amount pass true as the sixth argument.
            CirculateBalance = new DataGridExCell("", "{0:#0.00}", 0, "--", false, true);
            SatisfyDays = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            ResaleSatisfyDays = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            RedeemSatisfyDays = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            CalDays = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            ResaleCalDays = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            RedeemCalDays = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            TriggerProgress = new DataGridExCell("", "IncreasePrecision", 0, "--", false, false);
            ResaleTriggerProgress = new DataGridExCell("", "IncreasePrecision", 0, "--", false, false);
            RedeemTriggerProgress = new DataGridExCell("", "IncreasePrecision", 0, "--", false, false);
            TriggerPrice = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            ResaleTriggerPrice = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            RedeemTriggerPrice = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            // The explicit (string)null cast fixes which constructor overload is chosen. A bare
            // null literal in that position would not identify the parameter type.
            ZGIncrease = new DataGridExCell((decimal?)difference, "{0:#0.00}%", 2, (string)null, true, false);
            RoseRateToday = new DataGridExCell((decimal?)difference, "{0:#0.00}%", 2, (string)null, true, false);
            UpStandardDays = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            ResaleUpStandardDays = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            RedeemUpStandardDays = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            TriggerRate = new DataGridExCell("", "IncreasePrecision", 0, "--", false, false);
            ResaleTriggerRate = new DataGridExCell("", "IncreasePrecision", 0, "--", false, false);
            RedeemTriggerRate = new DataGridExCell("", "IncreasePrecision", 0, "--", false, false);
            // The int by = 1 converts to decimal 1 before the nullable cast. So this cell starts
            // with a numeric value of 1, not an empty one.
            VolPercentage = new DataGridExCell((decimal?)by, "{0:#0.00}", 1, "--", false, false);
            Amount = new DataGridExCell("", "DecimalDigit", 0, "--", false, true);
            SuccessRate = new DataGridExCell("", "IncreasePrecision", 0, "--", false, false);
            IssuePrice = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            FirstDayOpenPrice = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            PlacementAmount = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            StkRightRegisDateClosePrice = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            StkRightRegisDateAvgPrice = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            StkRightRegisDateAvgPrice = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            StkRightRegisNextDateAvgPrice = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            // Each call of NewValues assigns brand-new cell objects. Values previously written
            // through SetCellValue are not carried over to the new cells.
            LowPriceThisYear = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
        }

        /// <summary>
        /// 设置值为空
        /// </summary>
        public void SetNullValues()
        {
            // This method assumes the cells already exist, which the constructor guarantees. It
            // passes the inherited StockLabel as the key. If it is called after ClearValues, that
            // key is null. Only these six cells are blanked, and the rest keep their values.
            NewPrice.SetCellValue(StockLabel, null);
            ZGNewPrice.SetCellValue(StockLabel, null);
            RoseRateToday.SetCellValue(StockLabel, null);
            ZGIncrease.SetCellValue(StockLabel, null);
            PremiumRate.SetCellValue(StockLabel, null);
            ArbitrageInterestRate.SetCellValue(StockLabel, null);
        }

        /// <summary>
        /// Resets the row to a blank state. The inherited StockLabel becomes null, and
        /// StockDisplayCode and StockName become "--". The ZG strings, dates, ratings,
        /// ZGLastClosePrice and IncreasePrecision keep their previous values.
        /// </summary>
        public void ClearValues()
        {
            StockLabel = null; ;
            StockDisplayCode = "--";
            StockName = "--";

            // The cells are rebuilt rather than cleared one by one, so every cell-backed property,
            // including NewPrice, is replaced. NewValues does not read StockLabel, so clearing it
            // first does not change the new cells.
            NewValues();
        }


    }
}
