namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 商品列表响应对象
    /// </summary>
    public class GoodsListResponse
    {
        /// <summary>
        /// 获取或设置 - 购买路径（scheme://path?param1 ）
        /// </summary>
        public string buyUrl { get; set; }
        /// <summary>
        /// 获取或设置 - 商品编号
        /// </summary>
        public string goodsId { get; set; }
        /// <summary>
        /// 获取或设置 - 商品名称
        /// </summary>
        public string goodsName { get; set; }
        /// <summary>
        /// 获取或设置 - 商品类型（1：服务内商品，2：服务外商品）
        /// </summary>
        public int goodsType { get; set; }
        /// <summary>
        /// 获取或设置 - 指数类型简称
        /// </summary>
        public string indexShortName { get; set; }
    }
}
