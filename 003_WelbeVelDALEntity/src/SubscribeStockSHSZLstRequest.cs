
namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述股市行情点P的订阅消息请求实体。
    /// 
    /// API: 1、30005_股票历史汇总数据.pdf
    /// </summary>
    public class SubscribeStockSHSZLstRequest
    {
        /// <summary>
        /// 股票代码列表。
        /// 
        /// 请求项目列表 
        /// </summary>
        public string[] StockCode { get; set; }
    }
}
