namespace WelbeVel.Model
{
    /// <summary>
    /// 资讯类别。名称即资讯服务的类别代码（请求参数cate）。
    /// </summary>
    public enum InformationTypeEnum
    {
        /// <summary>
        /// 最新报价资讯
        /// </summary>
        ZXBJZX = 1,

        /// <summary>
        /// 历史报价资讯（申报）
        /// </summary>
        LSBJZX = 2
    }
}
