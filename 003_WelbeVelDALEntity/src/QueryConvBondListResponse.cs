using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询可转债列表响应对象
    /// </summary>
    public class QueryConvBondListResponse
    {
        /// <summary>
        /// 获取或设置 - 价格小数位：缺省为3
        /// </summary>
        public Byte PriceDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 增幅小数位：缺省为3
        /// </summary>
        public Byte IncreasePrecision { get; set; }
        /// <summary>
        /// 获取或设置 - 返回数据掩码，为1表示返回，为0表示不返回
        /// 0：股票名称、1：均价、2：O/C/H/L、
        /// 3：买五卖五档、4：总金1／总量1、5：内外盘、
        /// 6：现量1、7：板块数量（板块代码存在ExtendedMarket  结构）、8：板块编号（参考nCustomData）、9：增加上网类型和上市日期
        /// 10：增加基本信息（债券利率类型、起息日、到期日）
        /// 11：增加估值信息（估值类型、估值、估值时间）
        /// 12：增加利息信息（债券票面利率、债券剩余年限、付息频率、计息基准类型）
        /// 13：增加发行信息（年发行额、发行总额、已发行总额、发行起始日）13-17为一组
        /// 14：增加评级信息（评级机构、主体评级、债券评级、上次评级日）
        /// 15：增加历史数据信息（历史市值、历史每百元利息）
        /// 16：增加盘后交易数据（价格、收益率）
        /// 17：增加托管量
        /// 18：现价增幅(用于指数)
        /// 32-47：这16位属性表示是否校验返回所需字段，当该位为0时，表示不需要返回该字段，当该为1时，表示返回需要该字段
        /// 32：股票代码
        /// 33：股票名称
        /// 34：均价
        /// 35：O/C/H/L
        /// 36：买五卖五档
        /// 37：总金1／总量1
        /// 38：内外盘
        /// 39：现量1
        /// 40：板块数量（板块代码存在ExtendedMarket  结构）
        /// 41：板块编号（参考nCustomData）
        /// 42：上网类型和上市日期
        /// 43：基本信息（债券利率类型、起息日、到期日）
        /// 44：估值信息（估值类型、估值、估值时间）
        /// 45：利息信息（债券票面利率、债券剩余年限、付息频率、计息基准类型）
        /// 46：发行信息（年发行额、发行总额、已发行总额、发行起始日）
        /// 47：评级信息（评级机构、主体评级、债券评级、上次评级日）
        /// </summary>
        public Int64 ResponseMask { get; set; }
        /// <summary>
        /// 获取或设置 - 证券总数
        /// </summary>
        public Int16 TotalRowCount { get; set; }
        /// <summary>
        /// 获取或设置 - 本次应答数
        /// </summary>
        public Int16 RowCount { get; set; }    
        /// <summary>
        /// 获取或设置 - 债券股票列表
        /// </summary>
        public List<QueryConvBondStockItem> BondStockList { get; set; }
    }
}
