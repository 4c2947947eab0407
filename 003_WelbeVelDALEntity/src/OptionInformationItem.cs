using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 期权详情数据项
    /// </summary>
    public class OptionInformationItem
    {
        /// <summary>
        /// 获取或设置 - 行权价
        /// </summary>
        public Int32 ExercisePrice { get; set; }
        /// <summary>
        /// 获取或设置 - 前一单位的委买价
        /// </summary>
        public Int32 BuyLastPosition { get; set; }
        /// <summary>
        /// 获取或设置 - 委买价
        /// </summary>
        public Int32 BuyPosition { get; set; }
        /// <summary>
        /// 获取或设置 - 前一单位的委买量
        /// </summary>
        public Int32 BuyLastInvertory { get; set; }
        /// <summary>
        /// 获取或设置 - 委买量
        /// </summary>
        public Int32 BuyInvertory { get; set; }
        /// <summary>
        /// 获取或设置 - 前一单位的委买笔数（委托量）
        /// </summary>
        public Int32 BuyLastVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 委买笔数（委托量）
        /// </summary>
        public Int32 BuyVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 前一单位的委买金额（委托量）
        /// </summary>
        public Int32 BuyLastAmount { get; set; }
        /// <summary>
        /// 获取或设置 - 委买金额（委托量）
        /// </summary>
        public Int32 BuyAmount { get; set; }
        /// <summary>
        /// 获取或设置 - 前一单位的委卖价
        /// </summary>
        public Int32 SellLastPosition { get; set; }
        /// <summary>
        /// 获取或设置 - 委卖价
        /// </summary>
        public Int32 SellPosition { get; set; }
        /// <summary>
        /// 获取或设置 - 前一单位的委卖量
        /// </summary>
        public Int32 SellLastInvertory { get; set; }
        /// <summary>
        /// 获取或设置 - 委卖量
        /// </summary>
        public Int32 SellInvertory { get; set; }
        /// <summary>
        /// 获取或设置 - 前一单位的委卖笔数（委托量）
        /// </summary>
        public Int32 SellLastVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 委卖笔数（委托量）
        /// </summary>
        public Int32 SellVolume { get; set; }
        /// <summary>
        /// 获取或设置 - 前一单位的委卖金额（委托量）
        /// </summary>
        public Int32 SellLastAmount { get; set; }
        /// <summary>
        /// 获取或设置 - 委卖金额（委托量）
        /// </summary>
        public Int32 SellAmount { get; set; }
    }
}
