using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 资讯类
    /// </summary>
    public class InformationDAL
    {
        /// <summary>
        /// 摘要
        /// </summary>
        public string Summary { get; set; }

        /// <summary>
        /// 股票名
        /// </summary>
        public string Stockname { get; set; }

        /// <summary>
        /// 背景图
        /// </summary>
        public string Img { get; set; }

        /// <summary>
        /// 阅读次数
        /// </summary>
        public string UNum { get; set; }

        /// <summary>
        /// 资讯ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 类型 
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string Otime { get; set; }

        /// <summary>
        /// 链接
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 股票代码
        /// </summary>
        public string Stockcode { get; set; }
    }
}
