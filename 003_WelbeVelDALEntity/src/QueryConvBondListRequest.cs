using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询可转债列表请求对象
    /// </summary>
    public class QueryConvBondListRequest
    {
        /// <summary>
        /// 获取或设置 - 请求队列起始位置
        /// </summary>
        public Int16 StartSeq { get; set; }
        /// <summary>
        /// 获取或设置 - 请求数，RowCount不能大于256，服务器端也有相应限制，暂定不大于256。
        /// </summary>
        public Int16 RowCount { get; set; }
        /// <summary>
        /// 获取或设置 - 排序域
        /// 0  证券名称
        /// 1  最新指标（页面定制列表时，自定义的子指标按照序号依次填入相关值，多个指标逗号分隔）
        /// 2  涨幅
        /// 3  最新价
        /// 4  最新价（可转债）
        /// 5  涨幅（可转债）
        /// </summary>
        public Byte SortFieldId { get; set; }
        /// <summary>
        /// 获取或设置 - 排序类型
        /// 1  BSF_SORT_LOWER_LETTER
        /// 0  BSF_SORT_UPPER_LEETER
        /// </summary>
        public Byte SortType { get; set; }
        /// <summary>
        /// 获取或设置 - 证券属性
        /// </summary>
        public Int64 RequestMark { get; set; }

        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <returns></returns>
        public String Obj2String()
        {
            // RequestMark is cast to UInt64 so that a mask using bit 63 prints as an unsigned
            // value rather than a negative one. Each label matches its property name. Changing the
            // label text or order changes every line already produced by this method, so anything
            // that parses these strings must change with it.
            return String.Format("StartSeq:{0},RowCount:{1},SortFieldId:{2},SortType:{3},RequestMark:{4}", StartSeq, RowCount, SortFieldId, SortType, (UInt64)RequestMark);
        }
    }
}
