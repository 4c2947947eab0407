using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询债券列表响应对象
    /// </summary>
    public class QueryBondListResponse
    {
        /// <summary>
        /// 获取或设置 - 列表类型：ListType==10时的nMask 增加返回项说明 （1）综合列表（ListType 为 0、3、4、5）范围监管债：返回交易流通中261只范围监管债；（2）成交量维度国债（ListType 为 7）：返回非交易流通中97只，二级市场成交量最大的10只国债（3）非RobotFlag类型列表（ListType为5）：返回流通中的非空白报价状态的债券；（4）跨市场快照列表（ListType为0）：返回流通中及非韩亚债券（PropertyMask位11设置为1），远期净价，市场类型，最新净价（e独有）；（5）空白报价（ListType=0,ExpandMask的Bit14）：只返回流通中的空白报价状态的债券；（6）跨市场BondGradeType（返回对应的评级等级）；（7）暂不开放标准券BondGradeType、PendingType、NextRedeemDate、ResaleCalDays；（8）l列表应答时，IncreasePrecision无用，不返回。股票代码，股票名称，均价，OCHL；买五卖五档，总金额1/总量1，内外盘；现量1，涨速，板块数量，板块编号，上网和上市日期；所属公司类型，公司属性，公司中文全称。
        /// </summary>
        public Byte ListType { get; set; }
        /// <summary>
        /// 获取或设置 - 增幅小数位：缺省为3
        /// </summary>
        public Byte IncreasePrecision { get; set; }
        /// <summary>
        /// 获取或设置 - 返回数据掩码，为1表示返回，为0表示不返回（13-22为催化后200项）
        /// 0：证券代码，1：股票名称，2：基本信息（交易代码及类型）
        /// 3：均价，4：OCHL，5：买五卖五档
        /// 6：总金1／总量1，7：内外盘，8：现量1
        /// 9：涨速，10：估值（远期结算金额为现价涨跌幅），11：中证综合涨幅，12：扩展结构（所属公司类型，公司属性，公司中文全称）
        /// 13-16（为一组）：催化全天市场状态，涨跌停价格状态，现量，现手
        /// 17-24（为两组）：衍生品收益率或利率，二级市场收益率或利率，二级市场总市值，二级市场流通市值，二级市场流通量，二级市场总股本,二级市场流通股本，基准价
        /// 25-30(为两组):跨市场理论估值收益率或价格，二级市场市盈率，跨市场非交易时间现单状态，最近一次申报的倒序申报关键码， 养老金产品涨跌标志, 年初价格（净价）（收盘时候更新）
        /// 32-47：这16位属性表示是否校验返回所需字段，当该位为0时，表示不需要返回该字段，当该为1时，表示返回需要该字段
        /// 32：股票代码
        /// 33：股票名称
        /// 34：均价
        /// 35：OCHL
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
        public Int32 TotalRowCount { get; set; }
        /// <summary>
        /// 获取或设置 - 本次应答数
        /// </summary>
        public Int32 RowCount { get; set; }
        /// <summary>
        /// 获取或设置 - 债券股票列表
        /// </summary>
        public List<QueryBondStockItem> BondStockList { get; set; }
    }
}
