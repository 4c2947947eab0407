/*
 * Models a signal list grouped by date: each ResponseSingalList holds a date, a timestamp and its
 * SingalListShuJu rows, and each row may carry named indicator values in ExtendData. Both
 * timestamp setters store the raw number and also fill a DateTime through
 * DataConvert.TimeStamp10ToDateTime.
 */
using WelbeVel.Base;
using System;
using System.Collections.Generic;

namespace WelbeVel.DALYun.Entity
{
    public class ResponseSingalList
    {
        public String RiQi { get; set; }

        private Double shiJian=0;
        public Double ShiJian
        {
            get => shiJian;
            set { shiJian = value; DateTimeShiJian = DataConvert.TimeStamp10ToDateTime(value); }
        }

        /// <summary>
        /// Written here only by the ShiJian setter; if ShiJian is never set, this keeps
        /// default(DateTime).
        /// </summary>
        public DateTime DateTimeShiJian { get; set; }

        /// <summary>
        /// No list is created by default, so this is null until assigned.
        /// </summary>
        public List<SingalListShuJu> ShuJu { get; set; }

    }

    public class SingalListShuJu
    {
        public String DaiMa { get; set; }

        private Double xinHaoShiJian=0;
        public Double XinHaoShiJian
        {
            get => xinHaoShiJian;
            set 
            { 
                xinHaoShiJian = value;
                DateTimeXinHaoShiJian = DataConvert.TimeStamp10ToDateTime(value);
            }
        }

        public DateTime DateTimeXinHaoShiJian { get; set; }
        /// <summary>
        /// A separate string, not derived from XinHaoShiJian in this class, so it must be filled on
        /// its own.
        /// </summary>
        public String XinHaoShiJianDisplay { get; set; }
        public Double JinRuJia { get; set; }
        public Double ShouYi { get; set; }
        public Double ZhangFu { get; set; }
        public String MingCheng { get; set; }
        public Double ZuiXinJia { get; set; }

        /// <summary>
        /// Also null until assigned; each entry pairs an indicator name with its value.
        /// </summary>
        public List<SingalListShuJuExtendData> ExtendData { get; set; }
    }


    public class SingalListShuJuExtendData
    {
        public String IndiName { get; set; }
        public Double IndiValue { get; set; }
    }
}
