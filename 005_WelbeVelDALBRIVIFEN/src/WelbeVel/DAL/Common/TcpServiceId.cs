namespace WelbeVel.DAL.Common
{
    /// <summary>
    /// 行情服务号（报文头ServiceId）
    /// </summary>
    public static class TcpServiceId
    {
        /// <summary>
        /// 券商自选股（子协议201-208）
        /// </summary>
        public const short STOCK_OPTIONAL = 3003;

        /// <summary>
        /// 历史债券成交量
        /// </summary>
        public const short QueryHistoryBondVolume = 3353;

        /// <summary>
        /// 债券最新申报
        /// </summary>
        public const short QueryBondLatestDeclarationTcpService = 3354;

        /// <summary>
        /// 债券申报表
        /// </summary>
        public const short QueryBondDeclarationFormsService = 3356;

        /// <summary>
        /// 债券报价走势
        /// </summary>
        public const short QueryBondBidTrendService = 3357;

        /// <summary>
        /// 债券分时走势
        /// </summary>
        public const short QueryBondTrendService = 3358;

        /// <summary>
        /// 债券列表
        /// </summary>
        public const short QueryBondListService = 3359;

        /// <summary>
        /// 单只债券
        /// </summary>
        public const short QueryBond = 3360;

        /// <summary>
        /// 可转债列表
        /// </summary>
        public const short QueryConvBondList = 5328;

        /// <summary>
        /// 单只可转债
        /// </summary>
        public const short QueryConvBond = 5329;
    }
}
