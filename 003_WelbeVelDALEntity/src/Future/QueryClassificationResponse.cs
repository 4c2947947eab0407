using System.Collections.Generic;

namespace WelbeVel.DAL.Entity.Future
{
    /// <summary>
    /// 期货分类返回数据实体 c_0306 期货分类取得 01414 (_qh0)
    /// </summary>
    public class QueryClassificationResponse
    {
        /// <summary>
        /// 记录数
        /// </summary>
        public short NoteNumber { get; set; }

        /// <summary>
        /// 分类属性列表
        /// </summary>
        public List<ClassificationItem> ClassificationItems { get; set; }
    }

    /// <summary>
    /// 分类属性列表
    /// </summary>
    public class ClassificationItem
    {
        /// <summary>
        /// 记录数
        /// </summary>
        public short NoteNumber { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// 显示用途
        /// </summary>
        public char DisplayUsage { get; set; }

        /// <summary>
        /// 种类
        /// </summary>
        public char Variety { get; set; }

        /// <summary>
        /// 属性
        /// </summary>
        public char Character { get; set; }

        /// <summary>
        /// 记录种类
        /// </summary>
        public char NoteVariety { get; set; }

        /// <summary>
        /// 记录数或标识符
        /// </summary>
        public ushort NumberOrId { get; set; }
    }
}
