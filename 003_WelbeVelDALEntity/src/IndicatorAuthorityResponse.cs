/*
 * Holds one user's entitlement to a goods item: its id and name, the entitlement start and end
 * times, a validity flag and a purchase link.
 */
namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 指标权限
    /// </summary>
    public class IndicatorAuthorityResponse
    {
        public string goodsName { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public string goodsId { get; set; }

        public string userId { get; set; }

        /// <summary>
        /// Start and end times are kept as plain strings, and nothing here parses or compares them.
        /// </summary>
        public string equityStartTime { get; set; }

        public string equityEndTime { get; set; }

        /// <summary>
        /// 1 有效 2无效
        /// </summary>
        public int ifValid { get; set; }

        public int goodsType { get; set; }

        public string buyUrl { get; set; }
    }
}
