using WelbeVel.Base;
using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 获得实时交易行情数据,全局的实时数据
    /// </summary>
    public class QueryFundFlowInformationResponse
    {
        /// <summary>
        /// 主动卖盘委托总量	uint	　	主动卖盘委托总量
        /// </summary>
        public int AggregateSell { get; set; }
        /// <summary>
        /// 主动卖盘平均价	uint	　	主动卖盘平均价
        /// </summary>
        public int AveragePriceSell { get; set; }
        /// <summary>
        /// 主动买盘委托总量	uint	　	主动买盘委托总量
        /// </summary>
        public int AggregateBuy { get; set; }
        /// <summary>
        /// 主动买盘平均价	uint	　	主动买盘平均价
        /// </summary>
        public int AveragePriceBuy { get; set; }
        /// <summary>
        /// ddx	int32	　	ddx
        /// </summary>
        public Int16 ddx { get; set; }
        /// <summary>
        /// 单差	int32	　	单差
        /// </summary>
        public int SingularDifferential { get; set; }

        /// <summary>
        /// 超大买单 EX_BIG	int32	　	超大买单 
        /// </summary>
        public int OutsizePay { get; set; }

        /// <summary>
        /// 超大卖单 EX_BIG	int32	　	超大卖单 
        /// </summary>
        public int OutsizeSale { get; set; }

        /// <summary>
        /// 大买单 MD_BIG	int32	　	大买单 
        /// </summary>
        public int BigPay { get; set; }

        /// <summary>
        /// 大卖单 MD_BIG	int32	　	大卖单 
        /// </summary>
        public int BigSale { get; set; }
        /// <summary>
        /// 中买单 EX_MD	int32	　	中买单 
        /// </summary>
        public int MediumPay { get; set; }

        /// <summary>
        /// 中卖单 EX_MD	int32	　	中卖单 
        /// </summary>
        public int MediumSale { get; set; }

        /// <summary>
        /// 小买单 SM_SMALL	int32	　	小买单 
        /// </summary>
        public int LittlePay { get; set; }
        /// <summary>
        /// 小单 SMALL	int32	　	小单 
        /// </summary>
        public int SmallSingle { get; set; }
    }
}
