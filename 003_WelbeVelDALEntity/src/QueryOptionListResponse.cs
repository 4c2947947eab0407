using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询期权列表响应对象
    /// </summary>
    public class QueryOptionListResponse
    {
        /// <summary>
        /// 获取或设置 - 返回数据掩码，为1表示返回，为0表示不返回
        /// 0：基本信息类、
        /// 1：现量类、2：盘口行情、
        /// 3：简写品种相关、4：权证信息、5：隐含波动率相关、6：Greek值
        /// 7：个股价格、8：参考指数价格相关、9：虚拟指数价格、10：指数价格
        /// 11：发行人公告
        /// 12：行权日相关字段
        /// 13：主力合约属性相关
        /// 14：场内基金公司简称
        /// 15：交易单位相关
        /// 16：买入卖出品种个数
        /// 17：盘口行情（增加委托量、委托笔数指标）
        /// 18：扩展历史结算价（上日及当日）
        /// 32-47：这16位属性表示是否校验返回所需字段，当该位为0时，表示不需要返回该字段，当该为1时，表示返回需要该字段
        /// 32：基本信息类
        /// 33：现量类
        /// 34：盘口行情
        /// 35：简写品种相关
        /// 36：权证信息
        /// 37：隐含波动率相关
        /// 38：Greek值
        /// 39：个股价格
        /// 40：参考指数价格相关
        /// 41：虚拟指数价格
        /// 42：指数价格
        /// 43：发行人公告
        /// 44：行权日相关字段
        /// 45：主力合约属性相关
        /// 46：场内基金公司简称
        /// 47：交易单位相关
        /// </summary>
        public Int64 ResponseMask { get; set; }
        /// <summary>
        /// 获取或设置 - 品种总数
        /// </summary>
        public Int32 TotalRowCount { get; set; }
        /// <summary>
        /// 获取或设置 - 本次应答品种数
        /// </summary>
        public Int32 RowCount { get; set; }
        /// <summary>
        /// 获取或设置 - 期权列表条目
        /// </summary>
        public List<QueryOptionListItem> QueryOptionListItems { get; set; }
    }
}
