using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    #region 本地存储体
    /// <summary>
    /// Encoded by FundService as six bytes: SortFieldId, SortType, StartSeq, RowCount. StartSeq 0
    /// is the first row and RowCount 0 asks for all rows.
    /// </summary>
    public class Tcp2993Request
    {
        /// <summary>
        /// 排序字段ID
        /// </summary>
        public byte SortFieldId { get; set; }

        /// <summary>
        /// 排序方式，Then Follows Structure:
        /// Char SortType ;//1B，排序方式，0=升序，1=降序
        /// </summary>
        public byte SortType { get; set; }

        /// <summary>
        /// 起始条数
        /// </summary>
        public short StartSeq { get; set; }

        /// <summary>
        /// 显示条数
        /// </summary>
        public short RowCount { get; set; }
    }
    #endregion
}
