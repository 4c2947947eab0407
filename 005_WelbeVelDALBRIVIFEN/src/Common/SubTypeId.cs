namespace WelbeVel.DAL.BRIVIFEN.Common
{
    /// <summary>
    /// 券商自选股（3003）子协议号
    /// </summary>
    public enum SubTypeId
    {
        /// <summary>
        /// 查询用户自选股分组
        /// </summary>
        _201_QUERY_USERSTOCKGROUPS = 201,

        /// <summary>
        /// 创建分组
        /// </summary>
        _202_CREAT_USERSTOCKGROUP = 202,

        /// <summary>
        /// 删除分组
        /// </summary>
        _203_DEL_USERSTOCKGROUP = 203,

        /// <summary>
        /// 重命名分组
        /// </summary>
        _204_RNAME_USERSTOCKGROUP = 204,

        /// <summary>
        /// 编辑分组股票（Action 0添加、1删除、2覆盖）
        /// </summary>
        _206_EDIT_USERSTOCK = 206,

        /// <summary>
        /// 查询分组股票
        /// </summary>
        _207_QUERY_USERSTOCK = 207,

        /// <summary>
        /// 创建带股票的分组
        /// </summary>
        _208_CREATE_GROUP_WITHCODE = 208
    }
}
