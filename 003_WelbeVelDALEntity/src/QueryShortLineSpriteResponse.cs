using WelbeVel.Model;
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询短线精灵的包的响应。
    /// </summary>
    public class QueryShortLineSpriteResponse
    {
        /// <summary>
        /// 固定值。
        /// 
        /// 为0表示请求数据组的数据。
        /// 为1表示请求自定义股票池的数据。
        /// </summary>
        public Int16 Type { get; set; }
        /// <summary>
        /// 起始位置。
        /// </summary>
        public int StartingPosition { get; set; }
        /// <summary>
        /// 结束位置
        /// </summary>
        public int EndPosition { get; set; }
        /// <summary>
        /// 记录的数量。
        /// 
        /// #Type AUTO_INCREMENT
        /// </summary>
        public Int16 RecordCount { get; set; }
        /// <summary>
        /// 短线精灵行情。
        /// </summary>
        public List<QueryShortLineSpriteItem> ShortLineSpriteLst { get; set; }
    }
}
