using WelbeVel.Model;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// Result of creating a group. grpID carries either the new ID or a negative error code from -1
    /// to -5, so check its sign before using it as an ID.
    /// </summary>
    public class CreateUserStockOptionalGroupResponse : StockOptionalResponseBase
    {
        /// <summary>
        /// 添加或修改的自选股分组ID=-1表示传输数据超过客户端缓冲区大小而出错； =-2 表示分组名称不合法 或 包含保留字符($|,:;{}()^&*%)；= -3 表示新建分组时没有分组名称；=-4表示自选股分组服务器错误；=-5 表示自选股分组数量超过最大值（25）
        /// </summary>
        public string grpID { get; set; }
        /// <summary>
        /// 添加或修改的自选股分组版本号
        /// </summary>
        public string grpVer { get; set; }
    }
    /// <summary>
    /// Delete result; only errCode and errMsg are meaningful.
    /// </summary>
    public class DeleteUserStockOptionalGroupResponse : StockOptionalResponseBase
    {

    }
    /// <summary>
    /// Stocks of one group. grpID follows the same negative error codes as in the create response.
    /// </summary>
    public class QueryStockOptionalStksResponse : StockOptionalResponseBase
    {
        /// <summary>
        /// 添加或修改的自选股分组ID=-1表示传输数据超过客户端缓冲区大小而出错； =-2 表示分组名称不合法 或 包含保留字符($|,:;{}()^&*%)；= -3 表示新建分组时没有分组名称；=-4表示自选股分组服务器错误；=-5 表示自选股分组数量超过最大值（25）
        /// </summary>
        public string grpID { get; set; }
        /// <summary>
        /// 自选股分组信息
        /// </summary>
        public List<StockOptionalGroupStksItem> grpStksInfo { get; set; }
    }
    /// <summary>
    /// After a removal, returns the full updated group list instead of only the affected group.
    /// </summary>
    public class RemoveStockOptionalStksResponse : StockOptionalResponseBase
    {
        /// <summary>
        /// 自选股移除后，自选股分组列表
        /// </summary>
        public List<StockOptionalGroupsItem> grpsInfo { get; set; }
    }
    /// <summary>
    /// Pin result. Check grpID for a negative error code before reading grpVer.
    /// </summary>
    public class SetTopStockOptionalResponse : StockOptionalResponseBase
    {
        /// <summary>
        /// 自选股分组ID=-1表示传输数据超过客户端缓冲区大小而出错； =-2 表示分组名称不合法 或 包含保留字符($|,:;{}()^&*%)；= -3 表示新建分组时没有分组名称；=-4表示自选股分组服务器错误；=-5 表示自选股分组数量超过最大值（25）
        /// </summary>
        public string grpID { get; set; }
        /// <summary>
        /// 自选股分组版本号
        /// </summary>
        public string grpVer { get; set; }
    }
    /// <summary>
    /// Sort result carrying the group's new version; a negative grpID is an error code.
    /// </summary>
    public class SortStockOptionalResponse : StockOptionalResponseBase
    {
        /// <summary>
        /// 自选股分组ID=-1表示传输数据超过客户端缓冲区大小而出错； =-2 表示分组名称不合法 或 包含保留字符($|,:;{}()^&*%)；= -3 表示新建分组时没有分组名称；=-4表示自选股分组服务器错误；=-5 表示自选股分组数量超过最大值（25）
        /// </summary>
        public string grpID { get; set; }        
        /// <summary>
        /// 排序后自选股分组列表的版本号
        /// </summary>
        public string grpVer { get; set; }

    }

    /// <summary>
    /// One stock in a group, where top is 1 when pinned and 0 otherwise.
    /// </summary>
    public class StockOptionalGroupStksItem
    {
        /// <summary>
        /// 股票代码
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// 是否置顶1或0
        /// </summary>
        public int top { get; set; }
        /// <summary>
        /// 自选股加入时间
        /// </summary>
        public string date { get; set; }
    }

    /// <summary>
    /// One watchlist group. id is numeric here, although grpID in the responses is a string, so
    /// convert between them with care. Stocks is filled only after a sort.
    /// </summary>
    public class StockOptionalGroupsItem
    {
        /// <summary>
        /// 自选股分组ID
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// 自选股分组版本
        /// </summary>
        public string ver { get; set; }
        /// <summary>
        /// 是否系统分组 0：不是, 1：是
        /// </summary>
        public int sys { get; set; }
        /// <summary>
        /// 自选股分组名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 自选股数量
        /// </summary>
        public int number { get; set; }
        /// <summary>
        /// 自选股分组建立时间
        /// </summary>
        public string create { get; set; }
        /// <summary>
        /// 分组的最后修改时间
        /// </summary>
        public string update { get; set; }
        /// <summary>
        /// 排序后自选股分组中的股票代码列表,当此字段存在时表示排序成功
        /// </summary>
        public List<string> Stocks { get; set; }
    }
    /// <summary>
    /// List of all the user's groups.
    /// </summary>
    public class QueryUserStockOptionalGroupsResponse : StockOptionalResponseBase
    {
        /// <summary>
        /// 存储新接口search接口返回的结果集
        /// </summary>
        public List<StockOptionalGroupsItem> grpsInfo { get; set; }
    }
    /// <summary>
    /// Rename result; grpID follows the same negative error codes as in the create response.
    /// </summary>
    public class ReNameUserStockOptionalGroupResponse : StockOptionalResponseBase
    {
        /// <summary>
        /// 添加或修改的自选股分组ID=-1表示传输数据超过客户端缓冲区大小而出错； =-2 表示分组名称不合法 或 包含保留字符($|,:;{}()^&*%)；= -3 表示新建分组时没有分组名称；=-4表示自选股分组服务器错误；=-5 表示自选股分组数量超过最大值（25）
        /// </summary>
        public string grpID { get; set; }
        /// <summary>
        /// 添加或修改的自选股分组版本号
        /// </summary>
        public string grpVer { get; set; }
    }
    /// <summary>
    /// Result of reordering groups; only errCode and errMsg are meaningful.
    /// </summary>
    public class SortUserStockOptionalGroupResponse : StockOptionalResponseBase
    {

    }
    /// <summary>
    /// After an add, returns the full updated group list.
    /// </summary>
    public class AddStockOptionalStksResponse : StockOptionalResponseBase
    {
        /// <summary>
        /// 返回自选分组信息
        /// </summary>
        public List<StockOptionalGroupsItem> grpsInfo { get; set; }
    }
    /// <summary>
    /// Shared error fields for every watchlist response; read errCode before using any payload.
    /// </summary>
    public class StockOptionalResponseBase
    {
        /// <summary>
        /// 错误码
        /// </summary>
        public int errCode { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string errMsg { get; set; }
    }

    #region stockoptionalservice parameter
    /// <summary>
    /// Pushed subscription message whose DataJson holds the payload as JSON text, to be parsed
    /// according to SubTypeId.
    /// </summary>
    public class StockOptionalSubMsg
    {
        /// <summary>
        /// 应答标志，固定为1 - topfenConst.RSP_FLAG_INFO 表示推送数据
        /// </summary>
        public byte RspFlag { get; set; }

        /// <summary>
        /// 订阅业务ID，应答数据的消息类型，选股服务有效
        /// </summary>
        public short SubTypeId { get; set; }

        /// <summary>
        /// 订阅属性，定义订阅行为的属性，选股服务有效
        /// </summary>
        public short SubAttrs { get; set; }
        /// <summary>
        /// 数据
        /// </summary>
        public string DataJson { get; set; }
    }

    #endregion
}
