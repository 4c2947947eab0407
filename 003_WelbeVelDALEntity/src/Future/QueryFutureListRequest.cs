/*
 * Request body for a futures list query. Obj2String turns it into one log line, and ListRange
 * decides which of the other fields that line includes.
 */
using System;
using System.Linq;

namespace WelbeVel.DAL.Entity.Future
{
    public class QueryFutureListRequest
    {
        /// <summary>
        /// 列表范围
        /// </summary>
        public ushort ListRange { get; set; }

        /// <summary>
        /// 列表字段属性
        /// </summary>
        public long FieldAttribute { get; set; }

        /// <summary>
        /// 股票代码
        /// </summary>
        public string[] StockLabels { get; set; }

        /// <summary>
        /// 排行字段
        /// </summary>
        public byte RankingField { get; set; }

        /// <summary>
        /// 排行方式
        /// </summary>
        public byte RankingMode { get; set; }

        /// <summary>
        /// 启始序号
        /// </summary>
        public Int16 Serial { get; set; }

        /// <summary>
        /// 请求条数
        /// </summary>
        public Int16 RequestNumber { get; set; }

        /// <summary>
        /// 期货板块代码
        /// </summary>
        public string FutureLabel { get; set; }

        /// <summary>
        /// Picks one of three message templates by ListRange. Every template starts with the range
        /// and the field attribute.
        /// </summary>
        public string Obj2String()
        {
            string log;
            switch (ListRange)
            {
                case 1:
                    // Range 1 logs the stock codes joined by commas, so {"A","B"} becomes "A,B".
                    // StockLabels must not be null here, because string.Join throws on a null
                    // array.
                    log = $"列表范围:{ListRange},列表字段属性:{FieldAttribute},股票代码:{string.Join(",", StockLabels)}";
                    break;
                case 2:
                    // Range 2 is the only case that appends FutureLabel after the ranking fields.
                    log = $"列表范围:{ListRange},列表字段属性:{FieldAttribute},排行字段:{RankingField},排行方式:{RankingMode},起始序号:{Serial},请求条数:{RequestNumber},期货板块代码:{FutureLabel}";
                    break;
                default:
                    // Any other range, 0 included, logs the ranking and paging fields but neither
                    // the stock codes nor the futures block code.
                    log = $"列表范围:{ListRange},列表字段属性:{FieldAttribute},排行字段:{RankingField},排行方式:{RankingMode},起始序号:{Serial},请求条数:{RequestNumber}";
                    break;
            }
            return log;
        }
    }
}
