namespace WelbeVel.DAL.Entity.StockOptional
{
    /// <summary>
    /// _0521 批量查询股票自选股排序字段值
    /// </summary>
    public class QueryStockOptionalSortValueRequest
    {
        /// <summary>
        /// 排序字段ID，如现价，涨跌幅等。具体ID值，详情参照《字段使用说明》
        /// </summary>
        public short SortFieldId { get; set; }

        /// <summary>
        /// 如果是首次调此接口，应传入0；以后向服务端请求时，采用服务端返回的CRC。 CRC是对吗csStockLabelList所有股票代码字符串求和(即SUM(ASC(StockLabel[0..5])))取低四个16进制数，见示例。
        /// </summary>
        public int Crc { get; set; }

        /// <summary>
        /// 股票代码列表
        /// </summary>
        public string[] StockCodeLst { get; set; }

        /// <summary>
        /// 是否强制上送代码列表
        /// 强制上送StockCodeLst
        /// </summary>
        public bool IsForceUploadStockCodeLst { get; set; } = false;
    }
}
