/*
 * Describes one row of an income list. Setting the raw timestamp XinHaoShiJian also fills
 * DateTimeXinHaoShiJian through DataConvert.TimeStamp10ToDateTime, so the two stay in step unless
 * the DateTime property is assigned on its own. Each nullable decimal return has a matching
 * Boolean Has flag.
 */
using WelbeVel.Base;
using System;

namespace WelbeVel.DALYun.Entity
{
    public class ResponseIncomeList
    {
        public String DaiMa { get; set; }

        /// <summary>
        /// Starts at 0, but the initializer does not run the conversion, so DateTimeXinHaoShiJian
        /// stays default(DateTime) until the setter is called.
        /// </summary>
        private Double xinHaoShiJian=0;
        public Double XinHaoShiJian
        {
            get => xinHaoShiJian;
            // Stores the raw value first, then converts it; the conversion runs on every set,
            // including a set to 0.
            set { xinHaoShiJian = value;DateTimeXinHaoShiJian = DataConvert.TimeStamp10ToDateTime(value); }
        }
        public DateTime DateTimeXinHaoShiJian { get; set; }
        public Double JinRuJia { get; set; }
        public Decimal? DangRiShouYi { get; set; }
        public Decimal? WuRiShouYi { get; set; }
        public Decimal? SanRiShouYi { get; set; }
        public Decimal? SanRiZuiDaShouYi { get; set; }
        public Decimal? WuRiZuiDaShouYi { get; set; }
        public Decimal? ShiRiZuiDaShouYi { get; set; }
        public Decimal? ShiWuRiZuiDaShouYi { get; set; }
        public Decimal? SanShiRiZuiDaShouYi { get; set; }
        public Decimal? ShiRiShouYi { get; set; }
        public Decimal? ShiWuRiShouYi { get; set; }
        public String MingCheng { get; set; }
        /// <summary>
        /// Each Has flag is set on its own; nothing in this class ties it to whether the matching
        /// nullable value is null.
        /// </summary>
        public Boolean HasDangRiShouYi { get; set; }
        public Boolean HasWuRiShouYi { get; set; }
        public Boolean HasSanRiShouYi { get; set; }
        public Boolean HasSanRiZuiDaShouYi { get; set; }
        public Boolean HasWuRiZuiDaShouYi { get; set; }
        public Boolean HasShiRiZuiDaShouYi { get; set; }
        public Boolean HasShiWuRiZuiDaShouYi { get; set; }
        public Boolean HasSanShiRiZuiDaShouYi { get; set; }
        public Boolean HasShiRiShouYi { get; set; }
        public Boolean HasShiWuRiShouYi { get; set; }
    }

}
