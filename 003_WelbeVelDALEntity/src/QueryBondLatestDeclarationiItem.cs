using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 债券报价数据项
    /// </summary>
    public class QueryBondLatestDeclarationiItem
    {
        /// <summary>
        /// 获取或设置 - 申报关键字(BIT0-9为报价经纪商代码编号)
        /// </summary>
        public UInt32 DeclarationKey { get; set; }
        /// <summary>
        /// 获取或设置 - 申报方式(BIT4,为1时 表示机构撤销上次报价。为0 时正常)
        /// </summary>
        public Byte DeclareMeans { get; set; }
        /// <summary>
        /// 获取或设置 - 申报时间
        /// </summary>
        public Int32 DeclareTime { get; set; } 
        /// <summary>
        /// 获取或设置 - (最新)买入价格
        /// </summary>
        public Int32 BidPrice { get; set; }
        /// <summary>
        /// 获取或设置 - (最新)买入数量
        /// </summary>
        public Int32 BidVolume { get; set; }
        /// <summary>
        /// 获取或设置 - (最新)卖出价格
        /// </summary>
        public Int32 SellPrice { get; set; }
        /// <summary>
        /// 获取或设置 - (最新)卖出数量
        /// </summary>
        public Int32 SellVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 买入价格收益率
        /// </summary>
        public Int32 BuyPriceYield { get; set; }
        /// <summary>
        /// 获取或设置 - 卖出价格收益率
        /// </summary>
        public Int32 SellPriceYield { get; set; }
        /// <summary>
        /// 获取或设置 - 买入时间
        /// </summary>
        public Int32 BuyTime { get; set; }
        /// <summary>
        /// 获取或设置 - 买入期限
        /// </summary>
        public Int32 BuyPeriod { get; set; }
        /// <summary>
        /// 获取或设置 - 买入结算方式
        /// </summary>
        public Int32 BuyWay { get; set; }
        /// <summary>
        /// 获取或设置 - 买入标识号
        /// </summary>
        public String BuyNumb { get; set; }
        /// <summary>
        /// 获取或设置 - 买入债券代码
        /// </summary>
        public String BugStockLable { get; set; }
        /// <summary>
        /// 获取或设置 - 买方直连类型
        /// </summary>
        public String BuyStraightType { get; set; }
        /// <summary>
        /// 获取或设置 - 买方直连标识
        /// </summary>
        public String BuyStraightLabel { get; set; }
        /// <summary>
        /// 获取或设置 - 买方直连服务器名称
        /// </summary>
        public String BuyServiceName { get; set; }
        /// <summary>
        /// 获取或设置 - 买方交易员代码
        /// </summary>
        public String BuyTarderNumb { get; set; }
        /// <summary>
        /// 获取或设置 - 卖出时间
        /// </summary>
        public Int32 SellTime { get; set; }
        /// <summary>
        /// 获取或设置 - 卖出期限
        /// </summary>
        public Int32 SellPeriod { get; set; }
        /// <summary>
        /// 获取或设置 - 卖出结算方式
        /// </summary>
        public Int32 SellWay { get; set; }
        /// <summary>
        /// 获取或设置 - 卖出标识号
        /// </summary>
        public String SellNumb { get; set; }
        /// <summary>
        /// 获取或设置 - 卖出债券代码
        /// </summary>
        public String SellStockLable{ get; set; }
        /// <summary>
        /// 获取或设置 - 卖方直连类型
        /// </summary>
        public String SellStraightType { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方直连标识
        /// </summary>
        public String SellStraightLabel { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方直连服务器名称
        /// </summary>
        public String SellServiceName { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方交易员代码
        /// </summary>
        public String SellTarderNumb { get; set; }
        /// <summary>
        /// 获取或设置 - 买方参考份数
        /// </summary>
        public Int32 BuyBackVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 买方成交成交份数
        /// </summary>
        public Int32 BuyTransactionVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方参考份数
        /// </summary>
        public Int32 SellBackVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 卖方成交份数
        /// </summary>
        public Int32 SellTransactionVolume { get; set; }
    }
}
