using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    /// <summary>
    /// 2966回包
    /// </summary>
    public class Tcp2966Response
    {
        /// <summary>
        /// 数据量
        /// </summary>
        public short DataCount { get; set; }

        /// <summary>
        /// 返回数据
        /// </summary>
        public List<Tcp2966ResponseItem> Datas { get; set; }
    }
    /// <summary>
    /// One record of the 2966 reply; every value is a raw int whose unit the layout does not state.
    /// </summary>
    public class Tcp2966ResponseItem
    {
        /// <summary>
        /// "日期"
        /// </summary>
        public int DateTime { get; set; }

        /// <summary>
        /// "送股"
        /// </summary>
        public int SendShare { get; set; }

        /// <summary>
        /// 转股
        /// </summary>
        public int WithShare { get; set; }

        /// <summary>
        /// 配股
        /// </summary>
        public int Shares { get; set; }

        /// <summary>
        /// 分红
        /// </summary>
        public int DividendShare { get; set; }
    }
}
