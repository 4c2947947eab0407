using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 历史债券成交数据项
    /// </summary>
    public class QueryHistoryBondVolumeItem
    {
        /// <summary>
        /// 获取或设置 - 成交笔数
        /// </summary>
        public Int32 Bargain { get; set; }
        /// <summary>
        /// 获取或设置 - 售出方式
        /// </summary>
        public Byte SoldWay { get; set; }
        /// <summary>
        /// 获取或设置 - 售出时间
        /// </summary>
        public Int32 SoldTime { get; set; }
        /// <summary>
        /// 获取或设置 - 售出价格
        /// </summary>
        public Int32 SoldPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 售出数量
        /// </summary>
        public Int32 SoldVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 超额收益率
        /// </summary>
        public Int32 PriceEarning { get; set; }
        /// <summary>
        /// 获取或设置 - 结算时间
        /// </summary>
        public Int32 Settlement { get; set; }
        /// <summary>
        /// 获取或设置 - 结算方式
        /// </summary>
        public Int32 SettlementWay { get; set; }
        /// <summary>
        /// 获取或设置 - 成交类型
        /// </summary>
        public Byte Type { get; set; }
        /// <summary>
        /// 获取或设置 - 买卖方向
        /// </summary>
        public Byte Business { get; set; }
        /// <summary>
        /// 获取或设置 - 编号
        /// </summary>
        public String Number { get; set; }
        /// <summary>
        /// 获取或设置 - 成交总价
        /// </summary>
        public Int32 SoldFor { get; set; }
        /// <summary>
        /// 获取或设置 - 边际价格
        /// </summary>
        public Int32 BorderPrice { get; set; }
    }
}
