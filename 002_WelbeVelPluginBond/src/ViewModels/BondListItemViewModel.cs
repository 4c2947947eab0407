/*
 * Holds one row of a data grid for a bond as a view-model, with each column exposed as a property
 * backed by a private field and assigned through the inherited Set helper. Numeric and formatted
 * columns are DataGridExCell objects and plain text columns are strings. The constructor calls
 * NewValues, which builds every cell with its display settings. SetNullValues then blanks a fixed
 * set of market cells in place for the current StockLabel, while ClearValues wipes the row's
 * identity and text and replaces all cells with new ones. NewPrice, StockLabel, StockDisplayCode
 * and StockName are not declared here and are shared with the base class.
 */
using WelbeVel.Common;
using WelbeVel.Core;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Model;
using System.Windows;


namespace WelbeVel.Plugin.Bond.ViewModels
{
    /// <summary>
    /// A row view-model for the bond list grid. Cell properties are built in NewValues, text
    /// properties start as null, and the two reset methods restore different parts of the row.
    /// </summary>
    public class BondListItemViewModel : DGListItemViewModelBase
    {
        /// <summary>
        /// Neither NewValues nor ClearValues touches this field, so a cleared row keeps its
        /// previous stock type.
        /// </summary>
        private StockTypeEnum _stockType;
        /// <summary>
        /// A byte, so it holds 0 to 255. Like the stock type, it survives ClearValues. Its name
        /// matches the format argument given to the HundredInterest cell in NewValues.
        /// </summary>
        private byte _increasePrecision;
        /// <summary>
        /// From here to _roseToday, the DataGridExCell fields are all assigned in NewValues. They
        /// therefore hold instances from construction on, unless a caller assigns null through a
        /// setter.
        /// </summary>
        private DataGridExCell _lastClosePrice;
        private DataGridExCell _openPrice;
        private DataGridExCell _highPrice;
        private DataGridExCell _lowPrice;
        private DataGridExCell _averagePrice;
        private DataGridExCell _advStopPrice;
        private DataGridExCell _decStopPrice;
        private DataGridExCell _volume;
        private DataGridExCell _amount;
        private DataGridExCell _matchNewPrice;
        private DataGridExCell _matchAmount;
        private DataGridExCell _matchVolume;
        /// <summary>
        /// The constructor does not set the string fields, so they stay null until a caller sets
        /// them or ClearValues sets them to the empty string.
        /// </summary>
        private string _dealDatetime;
        private string _dealMode;
        private string _valuationMode;
        /// <summary>
        /// Lot and declared-quantity cells use the whole-number format "{0:#0}" with the last flag
        /// false, unlike Volume and Amount.
        /// </summary>
        private DataGridExCell _dealLots;
        private DataGridExCell _buyDeclareLots;
        private DataGridExCell _sellDeclareLots;
        private string _tradingStatus;
        /// <summary>
        /// These status cells, together with PropertyMark, are numeric cells formatted as "{0:#0}"
        /// rather than text. Each starts with "--" as the value shown when it is empty.
        /// </summary>
        private DataGridExCell _clickStatus;
        private DataGridExCell _consultStatus;
        private DataGridExCell _enquiryStatus;
        private DataGridExCell _bidStatus;
        private DataGridExCell _matchStatus;
        private DataGridExCell _intentionStatus;
        private DataGridExCell _propertyMark;
        private DataGridExCell _yield;
        private DataGridExCell _hundredInterest;
        /// <summary>
        /// Remaining maturity is kept as a preformatted string. BondMaturity, by contrast, is a
        /// cell.
        /// </summary>
        private string _remainMaturity;
        private DataGridExCell _couponRate;
        private DataGridExCell _bondRemainSum;
        private string _mainGrade;
        private string _debtGrade;
        private string _tradeName;
        private string _areaName;
        private string _enterpriseNatureName;
        private string _bondTypeName;
        private string _isUDIC;
        /// <summary>
        /// The issuer code is a cell, but the issuer name beside it is a plain string that
        /// ClearValues sets to the empty string.
        /// </summary>
        private DataGridExCell _issuerCode;
        private string _issuerName;
        private DataGridExCell _tradeMode;
        private DataGridExCell _recordDateTime;
        private DataGridExCell _dealNewPrice;
        private DataGridExCell _dealPriceYield;
        private DataGridExCell _dealVolume;
        private DataGridExCell _settlementCycle;
        private DataGridExCell _settlementMode;
        /// <summary>
        /// Each buy-side field has a matching sell-side field below it, and NewValues configures
        /// each pair the same way.
        /// </summary>
        private DataGridExCell _buyEntrustPrice;
        private DataGridExCell _buyEntrustPriceYield;
        private DataGridExCell _buySettlementCycle;
        private DataGridExCell _buySettlementMode;
        private DataGridExCell _buyDealVolume;
        private DataGridExCell _buyDealerMainType;
        private DataGridExCell _buyDealerCode;
        private DataGridExCell _buyTraderCode;
        private DataGridExCell _sellEntrustPrice;
        private DataGridExCell _sellEntrustPriceYield;
        private DataGridExCell _sellSettlementCycle;
        private DataGridExCell _sellSettlementMode;
        private DataGridExCell _sellDealVolume;
        private DataGridExCell _sellDealerMainType;
        private DataGridExCell _sellDealerCode;
        private DataGridExCell _sellTraderCode;
        /// <summary>
        /// Dates are stored as strings, so no date parsing or validation happens in this class.
        /// </summary>
        private string _valueDate;
        private string _expiryDate;
        private string _interestValueDate;
        private DataGridExCell _bondMaturity;
        private DataGridExCell _newYieldPrice;
        private DataGridExCell _newYield;
        private DataGridExCell _newSettlementCycle;
        /// <summary>
        /// These day counts are strings too, and ClearValues sets them to the empty string rather
        /// than to "--".
        /// </summary>
        private string _canUseDays;
        private string _canGoBackDays;
        private string _totalDays;
        /// <summary>
        /// These two cells are built differently from all the others: they take a decimal? zero
        /// instead of a string source, use null as the empty text, and set the fifth flag true.
        /// </summary>
        private DataGridExCell _roseRateToday;
        private DataGridExCell _roseToday;

        /// <summary>
        /// This is the only property here with no summary. It is not part of either reset path.
        /// </summary>
        public StockTypeEnum StockType
        {
            get { return _stockType; }
            set { Set(ref _stockType, value); }
        }

        /// <summary>
        /// 加价精度
        /// </summary>
        public byte IncreasePrecision
        {
            // HundredInterest is created with "IncreasePrecision" as its format argument, which
            // ties that cell to the name of this property rather than to "DecimalDigit".
            get { return _increasePrecision; }
            set { Set(ref _increasePrecision, value); }
        }

        /// <summary>
        /// 昨收价
        /// </summary>
        public DataGridExCell LastClosePrice
        {
            // LastClosePrice is a "BaseValue" cell with 1 as its third argument. SetNullValues
            // does not touch it, so it keeps its value when the live price cells are blanked.
            get { return _lastClosePrice; }
            set { Set(ref _lastClosePrice, value); }
        }
        /// <summary>
        /// 今开
        /// </summary>
        public DataGridExCell OpenPrice
        {
            // OpenPrice, HighPrice and LowPrice are all reset by SetNullValues. AveragePrice and
            // the two limit prices are not.
            get { return _openPrice; }
            set { Set(ref _openPrice, value); }
        }
        /// <summary>
        /// 最高价
        /// </summary>
        public DataGridExCell HighPrice
        {
            get { return _highPrice; }
            set { Set(ref _highPrice, value); }
        }
        /// <summary>
        /// 最低价
        /// </summary>
        public DataGridExCell LowPrice
        {
            get { return _lowPrice; }
            set { Set(ref _lowPrice, value); }
        }
        /// <summary>
        /// 均价
        /// </summary>
        public DataGridExCell AveragePrice
        {
            // AveragePrice is configured like LastClosePrice ("BaseValue", "DecimalDigit", 1). It
            // is left alone by SetNullValues.
            get { return _averagePrice; }
            set { Set(ref _averagePrice, value); }
        }
        /// <summary>
        /// 涨停价
        /// </summary>
        public DataGridExCell AdvStopPrice
        {
            // AdvStopPrice and DecStopPrice share the one-argument "BaseValue" setup. They are
            // reset only when ClearValues rebuilds every cell.
            get { return _advStopPrice; }
            set { Set(ref _advStopPrice, value); }
        }
        /// <summary>
        /// 跌停价
        /// </summary>
        public DataGridExCell DecStopPrice
        {
            get { return _decStopPrice; }
            set { Set(ref _decStopPrice, value); }
        }
        /// <summary>
        /// 成交总量
        /// </summary>
        public DataGridExCell Volume
        {
            // Volume has its last constructor flag set true. Five other cells share that flag:
            // Amount, MatchAmount, MatchVolume, BondRemainSum and DealVolume.
            get { return _volume; }
            set { Set(ref _volume, value); }
        }
        /// <summary>
        /// 成交总金额
        /// </summary>
        public DataGridExCell Amount
        {
            get { return _amount; }
            set { Set(ref _amount, value); }
        }
        /// <summary>
        /// 成交最新价
        /// </summary>
        public DataGridExCell MatchNewPrice
        {
            // MatchNewPrice takes 2 as its third argument, as do NewPrice and DealNewPrice. The
            // other ten "BaseValue" cells take 1.
            get { return _matchNewPrice; }
            set { Set(ref _matchNewPrice, value); }
        }
        /// <summary>
        /// 成交现量
        /// </summary>
        public DataGridExCell MatchAmount
        {
            get { return _matchAmount; }
            set { Set(ref _matchAmount, value); }
        }
        /// <summary>
        /// 最新一笔成交量
        /// </summary>
        public DataGridExCell MatchVolume
        {
            // MatchVolume and MatchAmount are both whole-number cells with the last flag true, and
            // SetNullValues blanks both of them.
            get { return _matchVolume; }
            set { Set(ref _matchVolume, value); }
        }
        /// <summary>
        /// 交易时间
        /// </summary>
        public string DealDatetime
        {
            // DealDatetime is a string, so any time formatting is done before it is assigned.
            get { return _dealDatetime; }
            set { Set(ref _dealDatetime, value); }
        }
        /// <summary>
        /// 交易方式
        /// </summary>
        public string DealMode
        {
            get { return _dealMode; }
            set { Set(ref _dealMode, value); }
        }
        /// <summary>
        /// 估值方式
        /// </summary>
        public string ValuationMode
        {
            get { return _valuationMode; }
            set { Set(ref _valuationMode, value); }
        }
        /// <summary>
        /// 成交手数
        /// </summary>
        public DataGridExCell DealLots
        {
            // DealLots, BuyDeclareLots and SellDeclareLots use "{0:#0}" with the last flag false.
            // If read as a .NET composite format, 12.6 would display as "13".
            get { return _dealLots; }
            set { Set(ref _dealLots, value); }
        }
        /// <summary>
        /// 买入申报量
        /// </summary>
        public DataGridExCell BuyDeclareLots
        {
            get { return _buyDeclareLots; }
            set { Set(ref _buyDeclareLots, value); }
        }
        /// <summary>
        /// 卖出申报量
        /// </summary>
        public DataGridExCell SellDeclareLots
        {
            get { return _sellDeclareLots; }
            set { Set(ref _sellDeclareLots, value); }
        }
        /// <summary>
        /// 交易状态
        /// </summary>
        public string TradingStatus
        {
            get { return _tradingStatus; }
            set { Set(ref _tradingStatus, value); }
        }
        /// <summary>
        /// 点击成交状态
        /// </summary>
        public DataGridExCell ClickStatus
        {
            // ClickStatus and the other status cells are numeric cells, not strings. A status code
            // therefore displays as an integer through "{0:#0}".
            get { return _clickStatus; }
            set { Set(ref _clickStatus, value); }
        }
        /// <summary>
        /// 协商成交状态
        /// </summary>
        public DataGridExCell ConsultStatus
        {
            get { return _consultStatus; }
            set { Set(ref _consultStatus, value); }
        }
        /// <summary>
        /// 询价成交状态
        /// </summary>
        public DataGridExCell EnquiryStatus
        {
            get { return _enquiryStatus; }
            set { Set(ref _enquiryStatus, value); }
        }
        /// <summary>
        /// 对话成交状态
        /// </summary>
        public DataGridExCell BidStatus
        {
            get { return _bidStatus; }
            set { Set(ref _bidStatus, value); }
        }
        /// <summary>
        /// 中央交易所电子化交易(匹配)成交状态
        /// </summary>
        public DataGridExCell MatchStatus
        {
            get { return _matchStatus; }
            set { Set(ref _matchStatus, value); }
        }
        /// <summary>
        /// 意向成交状态
        /// </summary>
        public DataGridExCell IntentionStatus
        {
            get { return _intentionStatus; }
            set { Set(ref _intentionStatus, value); }
        }
        /// <summary>
        /// 债券属性标记
        /// </summary>
        public DataGridExCell PropertyMark
        {
            get { return _propertyMark; }
            set { Set(ref _propertyMark, value); }
        }
        /// <summary>
        /// 收益率
        /// </summary>
        public DataGridExCell Yield
        {
            // Yield uses "{0:#0.00}%". The percent sign sits outside the braces, so under .NET
            // formatting it is literal and the value is not scaled. For example, 3.456 shows as
            // "3.46%", not "345.60%".
            get { return _yield; }
            set { Set(ref _yield, value); }
        }
        /// <summary>
        /// 百元利息
        /// </summary>
        public DataGridExCell HundredInterest
        {
            // This is the only cell whose format argument is "IncreasePrecision", which links its
            // display to the IncreasePrecision property by name.
            get { return _hundredInterest; }
            set { Set(ref _hundredInterest, value); }
        }
        /// <summary>
        /// 剩余期限
        /// </summary>
        public string RemainMaturity
        {
            get { return _remainMaturity; }
            set { Set(ref _remainMaturity, value); }
        }
        /// <summary>
        /// 票面利率
        /// </summary>
        public DataGridExCell CouponRate
        {
            // CouponRate shares the literal-percent format with Yield, NewYield and RoseRateToday,
            // so it expects values already expressed in percent.
            get { return _couponRate; }
            set { Set(ref _couponRate, value); }
        }
        /// <summary>
        /// 债券余额
        /// </summary>
        public DataGridExCell BondRemainSum
        {
            // BondRemainSum combines "DecimalDigit" with the last flag true, the same pairing as
            // DealVolume.
            get { return _bondRemainSum; }
            set { Set(ref _bondRemainSum, value); }
        }
        /// <summary>
        /// 发行主体评级
        /// </summary>
        public string MainGrade
        {
            get { return _mainGrade; }
            set { Set(ref _mainGrade, value); }
        }
        /// <summary>
        /// 债项评级
        /// </summary>
        public string DebtGrade
        {
            get { return _debtGrade; }
            set { Set(ref _debtGrade, value); }
        }
        /// <summary>
        /// 债券交易所简称
        /// </summary>
        public string TradeName
        {
            get { return _tradeName; }
            set { Set(ref _tradeName, value); }
        }
        /// <summary>
        /// 省份
        /// </summary>
        public string AreaName
        {
            get { return _areaName; }
            set { Set(ref _areaName, value); }
        }
        /// <summary>
        /// 企业性质
        /// </summary>
        public string EnterpriseNatureName
        {
            get { return _enterpriseNatureName; }
            set { Set(ref _enterpriseNatureName, value); }
        }
        /// <summary>
        /// 证券种类
        /// </summary>
        public string BondTypeName
        {
            get { return _bondTypeName; }
            set { Set(ref _bondTypeName, value); }
        }
        /// <summary>
        /// 是否城投类
        /// </summary>
        public string IsUDIC
        {
            get { return _isUDIC; }
            set { Set(ref _isUDIC, value); }
        }
        /// <summary>
        /// 发行主体代码
        /// </summary>
        public DataGridExCell IssuerCode
        {
            // IssuerCode is a "DecimalDigit" cell with 0 as its third argument, even though it is
            // a code. Its companion IssuerName is a string.
            get { return _issuerCode; }
            set { Set(ref _issuerCode, value); }
        }
        /// <summary>
        /// 发行主体名称
        /// </summary>
        public string IssuerName
        {
            get { return _issuerName; }
            set { Set(ref _issuerName, value); }
        }
        /// <summary>
        /// 交易方式
        /// </summary>
        public DataGridExCell TradeMode
        {
            get { return _tradeMode; }
            set { Set(ref _tradeMode, value); }
        }
        /// <summary>
        /// 报价时间
        /// </summary>
        public DataGridExCell RecordDateTime
        {
            // RecordDateTime is formatted with "{0:#0}", so it holds a numeric timestamp value
            // rather than text.
            get { return _recordDateTime; }
            set { Set(ref _recordDateTime, value); }
        }
        /// <summary>
        /// 成交价
        /// </summary>
        public DataGridExCell DealNewPrice
        {
            // DealNewPrice is one of the three price cells built with 2 as the third argument.
            get { return _dealNewPrice; }
            set { Set(ref _dealNewPrice, value); }
        }
        /// <summary>
        /// 成交收益率
        /// </summary>
        public DataGridExCell DealPriceYield
        {
            get { return _dealPriceYield; }
            set { Set(ref _dealPriceYield, value); }
        }
        /// <summary>
        /// 成交量
        /// </summary>
        public DataGridExCell DealVolume
        {
            get { return _dealVolume; }
            set { Set(ref _dealVolume, value); }
        }
        /// <summary>
        /// 结算周期
        /// </summary>
        public DataGridExCell SettlementCycle
        {
            get { return _settlementCycle; }
            set { Set(ref _settlementCycle, value); }
        }

        /// <summary>
        /// 结算方式
        /// </summary>
        public DataGridExCell SettlementMode
        {
            get { return _settlementMode; }
            set { Set(ref _settlementMode, value); }
        }
        /// <summary>
        /// 买入委托价
        /// </summary>
        public DataGridExCell BuyEntrustPrice
        {
            // BuyEntrustPrice is a "BaseValue" cell with 1. BuyEntrustPriceYield uses
            // "DecimalDigit" with 0, not the percent format used by Yield.
            get { return _buyEntrustPrice; }
            set { Set(ref _buyEntrustPrice, value); }
        }
        /// <summary>
        /// 买入委托价收益率
        /// </summary>
        public DataGridExCell BuyEntrustPriceYield
        {
            get { return _buyEntrustPriceYield; }
            set { Set(ref _buyEntrustPriceYield, value); }
        }
        /// <summary>
        /// 买入结算周期
        /// </summary>
        public DataGridExCell BuySettlementCycle
        {
            get { return _buySettlementCycle; }
            set { Set(ref _buySettlementCycle, value); }
        }
        /// <summary>
        /// 买入结算方式
        /// </summary>
        public DataGridExCell BuySettlementMode
        {
            get { return _buySettlementMode; }
            set { Set(ref _buySettlementMode, value); }
        }
        /// <summary>
        /// 买入成交量
        /// </summary>
        public DataGridExCell BuyDealVolume
        {
            // BuyDealVolume keeps the last flag false, unlike DealVolume, even though both use
            // "DecimalDigit".
            get { return _buyDealVolume; }
            set { Set(ref _buyDealVolume, value); }
        }
        /// <summary>
        /// 买入做市商类型
        /// </summary>
        public DataGridExCell BuyDealerMainType
        {
            get { return _buyDealerMainType; }
            set { Set(ref _buyDealerMainType, value); }
        }
        /// <summary>
        /// 买入做市商代码
        /// </summary>
        public DataGridExCell BuyDealerCode
        {
            get { return _buyDealerCode; }
            set { Set(ref _buyDealerCode, value); }
        }
        /// <summary>
        /// 买入交易商代码
        /// </summary>
        public DataGridExCell BuyTraderCode
        {
            get { return _buyTraderCode; }
            set { Set(ref _buyTraderCode, value); }
        }
        /// <summary>
        /// 卖出委托价
        /// </summary>
        public DataGridExCell SellEntrustPrice
        {
            // SellEntrustPrice mirrors BuyEntrustPrice ("BaseValue", 1). The remaining sell-side
            // cells mirror their buy-side counterparts.
            get { return _sellEntrustPrice; }
            set { Set(ref _sellEntrustPrice, value); }
        }
        /// <summary>
        /// 卖出委托价收益率
        /// </summary>
        public DataGridExCell SellEntrustPriceYield
        {
            get { return _sellEntrustPriceYield; }
            set { Set(ref _sellEntrustPriceYield, value); }
        }
        /// <summary>
        /// 卖出结算周期
        /// </summary>
        public DataGridExCell SellSettlementCycle
        {
            get { return _sellSettlementCycle; }
            set { Set(ref _sellSettlementCycle, value); }
        }
        /// <summary>
        /// 卖出结算方式
        /// </summary>
        public DataGridExCell SellSettlementMode
        {
            get { return _sellSettlementMode; }
            set { Set(ref _sellSettlementMode, value); }
        }
        /// <summary>
        /// 卖出成交量
        /// </summary>
        public DataGridExCell SellDealVolume
        {
            get { return _sellDealVolume; }
            set { Set(ref _sellDealVolume, value); }
        }
        /// <summary>
        /// 卖出做市商类型
        /// </summary>
        public DataGridExCell SellDealerMainType
        {
            get { return _sellDealerMainType; }
            set { Set(ref _sellDealerMainType, value); }
        }
        /// <summary>
        /// 卖出做市商代码
        /// </summary>
        public DataGridExCell SellDealerCode
        {
            get { return _sellDealerCode; }
            set { Set(ref _sellDealerCode, value); }
        }
        /// <summary>
        /// 卖出交易商代码
        /// </summary>
        public DataGridExCell SellTraderCode
        {
            get { return _sellTraderCode; }
            set { Set(ref _sellTraderCode, value); }
        }
        /// <summary>
        /// 起息日
        /// </summary>
        public string ValueDate
        {
            // ValueDate, ExpiryDate and InterestValueDate are text that ClearValues sets to the
            // empty string.
            get { return _valueDate; }
            set { Set(ref _valueDate, value); }
        }
        /// <summary>
        /// 到期日
        /// </summary>
        public string ExpiryDate
        {
            get { return _expiryDate; }
            set { Set(ref _expiryDate, value); }
        }
        /// <summary>
        /// 计息起始日
        /// </summary>
        public string InterestValueDate
        {
            get { return _interestValueDate; }
            set { Set(ref _interestValueDate, value); }
        }
        /// <summary>
        /// 债券期限
        /// </summary>
        public DataGridExCell BondMaturity
        {
            // BondMaturity is a "DecimalDigit" cell, while RemainMaturity is a string.
            get { return _bondMaturity; }
            set { Set(ref _bondMaturity, value); }
        }
        /// <summary>
        /// 新券价格
        /// </summary>
        public DataGridExCell NewYieldPrice
        {
            // NewYieldPrice is a "BaseValue" cell with 1, configured like LastClosePrice.
            get { return _newYieldPrice; }
            set { Set(ref _newYieldPrice, value); }
        }
        /// <summary>
        /// 新券收益率
        /// </summary>
        public DataGridExCell NewYield
        {
            // NewYield uses the literal-percent format, so an input of 2.5 displays as "2.50%".
            get { return _newYield; }
            set { Set(ref _newYield, value); }
        }
        /// <summary>
        /// 新券结算方式
        /// </summary>
        public DataGridExCell NewSettlementCycle
        {
            get { return _newSettlementCycle; }
            set { Set(ref _newSettlementCycle, value); }
        }
        /// <summary>
        /// 可和未来天数
        /// </summary>
        public string CanUseDays
        {
            // CanUseDays, CanGoBackDays and TotalDays are strings, reset to the empty string by
            // ClearValues.
            get { return _canUseDays; }
            set { Set(ref _canUseDays, value); }
        }
        /// <summary>
        /// 可查历史天数
        /// </summary>
        public string CanGoBackDays
        {
            get { return _canGoBackDays; }
            set { Set(ref _canGoBackDays, value); }
        }
        /// <summary>
        /// 冻结总天数
        /// </summary>
        public string TotalDays
        {
            get { return _totalDays; }
            set { Set(ref _totalDays, value); }
        }
        /// <summary>
        /// 当日涨跌幅
        /// </summary>
        public DataGridExCell RoseRateToday
        {
            // RoseRateToday starts at a decimal zero rather than empty, uses null as its empty
            // text, and formats with the literal percent, so 1.234 shows as "1.23%". SetNullValues
            // blanks it.
            get { return _roseRateToday; }
            set { Set(ref _roseRateToday, value); }
        }

        /// <summary>
        /// 当日涨跌
        /// </summary>
        public DataGridExCell RoseToday
        {
            // RoseToday also starts at a decimal zero with 2 as its third argument and the fifth
            // flag true. It uses "DecimalDigit" instead of a percent format.
            get { return _roseToday; }
            set { Set(ref _roseToday, value); }
        }
 
        /// <summary>
        /// Calls NewValues so every cell property holds an instance before any caller reads it.
        /// SetNullValues depends on this, because it calls methods on cells without checking for
        /// null.
        /// </summary>
        public BondListItemViewModel()
        {
            NewValues();
        }
        /// <summary>
        /// Creates a new DataGridExCell for every cell property, plus the inherited NewPrice, and
        /// assigns each through its setter. Any binding to an old cell object is therefore replaced
        /// by the fresh one rather than mutated. Strings, StockType and IncreasePrecision are not
        /// touched here.
        /// </summary>
        public void NewValues()
        {
            // The price cells take "BaseValue" as the source and "DecimalDigit" as the format,
            // with 1 as the third argument except NewPrice, MatchNewPrice and DealNewPrice, which
            // take 2. All of them show "--" when empty.
            LastClosePrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            OpenPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            HighPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            LowPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            NewPrice = new DataGridExCell("BaseValue", "DecimalDigit", 2, "--", false, false);
            AveragePrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            AdvStopPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            DecStopPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            // Quantity cells use "{0:#0}" with the last flag true. Under .NET formatting, 1234.5
            // would render as "1235".
            Volume = new DataGridExCell("", "{0:#0}", 0, "--", false, true);
            Amount = new DataGridExCell("", "{0:#0}", 0, "--", false, true);
            MatchNewPrice = new DataGridExCell("BaseValue", "DecimalDigit", 2, "--", false, false);
            MatchAmount = new DataGridExCell("", "{0:#0}", 0, "--", false, true);
            MatchVolume = new DataGridExCell("", "{0:#0}", 0, "--", false, true);
            DealLots = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            BuyDeclareLots = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            SellDeclareLots = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            ClickStatus = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            ConsultStatus = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            EnquiryStatus = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            BidStatus = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            MatchStatus = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            IntentionStatus = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            PropertyMark = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            // The literal-percent format appends "%" without scaling, so a stored 5 shows as
            // "5.00%".
            Yield = new DataGridExCell("", "{0:#0.00}%", 0, "--", false, false);
            // This is the only cell formatted by the name "IncreasePrecision". Every other
            // non-percent cell uses "DecimalDigit" or "{0:#0}".
            HundredInterest = new DataGridExCell("", "IncreasePrecision", 0, "--", false, false);
            CouponRate = new DataGridExCell("", "{0:#0.00}%", 0, "--", false, false);
            // BondRemainSum is the only "DecimalDigit" cell in this block with the last flag true.
            // DealVolume below is the other one.
            BondRemainSum = new DataGridExCell("", "DecimalDigit", 0, "--", false, true);
            IssuerCode = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            TradeMode = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            RecordDateTime = new DataGridExCell("", "{0:#0}", 0, "--", false, false);
            DealNewPrice = new DataGridExCell("BaseValue", "DecimalDigit", 2, "--", false, false);
            DealPriceYield = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            DealVolume = new DataGridExCell("", "DecimalDigit", 0, "--", false, true);
            SettlementCycle = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            SettlementMode = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            BuyEntrustPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            BuyEntrustPriceYield = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            BuySettlementCycle = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            BuySettlementMode = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            BuyDealVolume = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            BuyDealerMainType = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            BuyDealerCode = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            BuyTraderCode = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            SellEntrustPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            SellEntrustPriceYield = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            SellSettlementCycle = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            SellSettlementMode = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            SellDealVolume = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            SellDealerMainType = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            SellDealerCode = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            SellTraderCode = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            BondMaturity = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            NewYieldPrice = new DataGridExCell("BaseValue", "DecimalDigit", 1, "--", false, false);
            NewYield = new DataGridExCell("", "{0:#0.00}%", 0, "--", false, false);
            NewSettlementCycle = new DataGridExCell("", "DecimalDigit", 0, "--", false, false);
            // The two daily-change cells are the only ones seeded with a decimal? zero, given null
            // as empty text, and given the fifth flag true.
            RoseRateToday = new DataGridExCell((decimal?)0m, "{0:#0.00}%", 2, null, true, false);
            RoseToday = new DataGridExCell((decimal?)0m, "DecimalDigit", 2, null, true, false);
        }

        /// <summary>
        /// Blanks eleven cells in place, passing StockLabel and null to each: NewPrice, RoseToday,
        /// RoseRateToday, MatchAmount, MatchVolume, HighPrice, LowPrice, Volume, Amount,
        /// MatchNewPrice and OpenPrice. The cell objects themselves are kept, and every other cell
        /// and string is unchanged.
        /// </summary>
        public void SetNullValues()
        {
            // Passes the current StockLabel, which is null right after ClearValues. Each call
            // throws if that cell property was set to null.
            NewPrice.SetCellValue(StockLabel, null);
            RoseToday.SetCellValue(StockLabel, null);
            RoseRateToday.SetCellValue(StockLabel, null);
            MatchAmount.SetCellValue(StockLabel, null);
            MatchVolume.SetCellValue(StockLabel, null);
            HighPrice.SetCellValue(StockLabel, null);
            LowPrice.SetCellValue(StockLabel, null);
            Volume.SetCellValue(StockLabel, null);
            Amount.SetCellValue(StockLabel, null);
            MatchNewPrice.SetCellValue(StockLabel, null);
            OpenPrice.SetCellValue(StockLabel, null);
        }
        /// <summary>
        /// Fully resets the row. Identity becomes null or "--", every text property becomes the
        /// empty string, and NewValues then rebuilds all cells. StockType and IncreasePrecision are
        /// left unchanged.
        /// </summary>
        public void ClearValues()
        {
            // StockLabel is cleared first, so any later SetNullValues call on this row passes null
            // as the label.
            StockLabel = null;
            // Code and name show "--", matching the empty text of most cells, whereas the other
            // strings below are set to the empty string.
            StockDisplayCode = "--";
            StockName = "--";
            DealDatetime = "";
            DealMode = "";
            ValuationMode = "";
            TradingStatus = "";
            RemainMaturity = "";
            MainGrade = "";
            DebtGrade = "";
            TradeName = "";
            AreaName = "";
            EnterpriseNatureName = "";
            BondTypeName = "";
            IsUDIC = "";
            IssuerName = "";
            ValueDate = "";
            ExpiryDate = "";
            InterestValueDate = "";
            CanUseDays = "";
            CanGoBackDays = "";
            TotalDays = "";
            // This runs last, so the rebuilt cells replace whatever values were in the old ones. A
            // later SetNullValues works on these new instances.
            NewValues();
        }
    }
}
