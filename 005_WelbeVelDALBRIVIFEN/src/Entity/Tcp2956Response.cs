using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    /// <summary>
    /// 2956回包
    /// </summary>
    public  class Tcp2956Response
    {
        /// <summary>
        /// 长度
        /// </summary>
        public short Lengthening { get; set; }

        /// <summary>
        /// 原始长度
        /// </summary>
        public int OriginalLength { get; set; }

        /// <summary>
        /// 校验
        /// </summary>
        public int Crc { get; set; }

        /// <summary>
        /// 个数
        /// </summary>
        public short Count { get; set; }

        /// <summary>
        /// 商品详情
        /// </summary>
        public List<Tcp2956ResponseItems> items { get; set; }
    }
    /// <summary>
    /// One code, name and pinyin entry in the 2956 reply list.
    /// </summary>
    public class Tcp2956ResponseItems
    {
        /// <summary>
        /// 代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 拼音
        /// </summary>
        public string Spell { get; set; }
    }
}
