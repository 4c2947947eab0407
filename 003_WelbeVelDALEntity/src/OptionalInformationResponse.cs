using WelbeVel.Model.Information;
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 资讯列表响应
    /// </summary>
    public class OptionalInformationResponse
    {
        /// <summary>
        /// 获取或设置 - 返回资讯条目列表
        /// </summary>
        public List<OptionalInformationItem> Data { get; set; }
        /// <summary>
        /// 获取或设置 - 后继是否有更多的记录（false表示没有，翻页的依据）
        /// </summary>
        public Boolean NextStatus { get; set; }
        /// <summary>
        /// 获取或设置 - 总共满足条件的记录数（不能进行全量的查询操作）
        /// </summary>
        public Int32 Total { get; set; }
    }
}
