namespace WelbeVel.DAL.BRIVIFEN.Common
{
    /// <summary>
    /// 券商自选股的结果码（应答的errCode）；本地模拟操作和无应答时使用。
    /// </summary>
    public enum BrivifenTraderErrCode
    {
        /// <summary>
        /// 成功
        /// </summary>
        OK = 0,

        /// <summary>
        /// 其它失败（含无应答）
        /// </summary>
        QS_ERR_OTHER = 1,

        /// <summary>
        /// 分组个数已达上限
        /// </summary>
        QS_ERR_USG_USER_GROUP_OUT_RANGE = 2,

        /// <summary>
        /// 分组内股票个数超出上限
        /// </summary>
        QS_ERR_USG_GROUP_SIZE_OUT_RANGE = 3
    }
}
