using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Entity.StockOptional;
using WelbeVel.Model;
using System.Collections.Generic;

namespace WelbeVel.DAL.StockOptional
{
    /// <summary>
    /// 自选股接口 DAL
    /// </summary>
    public interface IStockOptional
    {
        /// <summary>
        /// 初始化股票自选股
        /// </summary>
        void InitUserStockOptionalGroups(string username, UserTypeEnum _userType, string LocalGroupInfJson, ref int maxGrpNum, ref int mGrpMaxStkNum, string qsId, string serviceKey = "");

        /// <summary>
        /// 清空股票自选股
        /// </summary>
        void ClearUserStockOptionalGroups();

        /// <summary>
        /// 清除已上传的自选股代码列表的CRC
        /// </summary>
        void ClearStkOptLstUploadedCrc();

        /// <summary>
        /// Returns the local group information as JSON, the same form that
        /// InitUserStockOptionalGroups accepts in LocalGroupInfJson, so it can be saved and passed
        /// back on the next start.
        /// </summary>
        string GetLocalGroupInfJson();

        /// <summary>
        /// _0173 查询用户个人股票自选股分组
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="serviceKey">微服务KEY</param>
        /// <returns></returns>
        QueryUserStockOptionalGroupsResponse QueryUserStockOptionalGroups(string username, string qsId, string serviceKey = "");

        /// <summary>
        /// _0175 创建股票自选股分组
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpName">新分组的名称</param>
        /// <param name="serviceKey">微服务KEY</param>
        /// <returns>0：创建成功; 1：该分组名已存在; 	2：该用户股票自选股分组个数已达上限;3：创建失败</returns>
        CreateUserStockOptionalGroupResponse CreateUserStockOptionalGroup(string username, string grpName, string qsId, string serviceKey = "");

        /// <summary>
        /// _0176 删除股票自选股分组
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpID">分组ID</param>
        /// <param name="serviceKey">微服务KEY</param>
        /// <returns>
        ///     0:删除成功  1:分组ID异常    2:删除失败
        ///     DeleteUserStockOptionalGroupResponse.Status
        /// </returns>
        DeleteUserStockOptionalGroupResponse DeleteUserStockOptionalGroup(string username, long grpID, string qsId, string serviceKey = "");

        /// <summary>
        /// _0177 重命名股票自选股分组（满足7.0上线后，重置自选股分组名字需求）
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpID">分组ID</param>
        /// <param name="grpNewName">分组新名字</param>
        /// <param name="serviceKey">微服务KEY</param>
        /// <returns>
        ///     0:重命名成功    1:分组ID异常 2:名字已存在  3:重命名失败
        ///     ReNameUserStockOptionalGroupResponse.Status
        /// </returns>
        ReNameUserStockOptionalGroupResponse ReNameUserStockOptionalGroup(string username, long grpID, string grpNewName, string qsId, string serviceKey = "");

        /// <summary>
        /// _0178 调整股票自选股分组名称显示次序
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpsInfo">分组信息（分组次序和各分组对应ID，自选股的显示次序iShowOrder即为此次序，应从1开始）</param>
        /// <param name="serviceKey">微服务KEY</param>
        /// <returns>
        ///     0:调整成功  1:调整失败
        ///     SortUserStockOptionalGroupResponse.Status
        /// </returns>
        SortUserStockOptionalGroupResponse SortUserStockOptionalGroup(string username, List<StockOptGroupModel> grpsInfo, string qsId, string serviceKey = "");

        /// <summary>
        /// _0179 从系统样本到自选股分组添加股票
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpsID">分组ID</param>
        /// <param name="stksCode">股票代码</param>
        /// <param name="serviceKey">微服务KEY</param>
        /// <returns>
        ///     0:添加成功  1:失败
        ///     AddStockOptionalStksResponse.Status
        /// </returns>
        AddStockOptionalStksResponse AddStockOptionalStks(string username, List<long> grpsID, List<string> stksCode, string qsId, string serviceKey = "");

        /// <summary>
        /// _0180 从自选股分组删除股票
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpsID">分组ID</param>
        /// <param name="stksCode">股票代码</param>
        /// <param name="serviceKey">微服务KEY</param>
        /// <returns>
        ///     0:删除成功  1:失败
        ///     RemoveStockOptionalStksResponse.Status
        /// </returns>
        RemoveStockOptionalStksResponse RemoveStockOptionalStks(string username, List<long> grpsID, List<string> stksCode, string qsId, string serviceKey = "");

        /// <summary>
        /// _0181 上传自选股票代码（在添加或删除自选股时调用）
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpsID">分组ID</param>
        /// <param name="stksCode">股票代码</param>
        /// <param name="serviceKey">微服务KEY</param>
        /// <returns>
        ///     0:自选股修改成功,代码不做排序   1:自选股修改失败 2:自选股已排序
        ///     StockOptionalResponseBase.Status
        /// </returns>
        StockOptionalResponseBase UploadStockOptionalStks(string username, List<long> grpsID, List<string> stksCode, string qsId, string serviceKey = "");

        /// <summary>
        /// _0198 设置置顶股票自选（C7.0）
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpID">分组ID</param>
        /// <param name="stksCode">股票代码</param>
        /// <param name="setTop">置顶标志（0.取消置顶   1.设置置顶）</param>
        /// <param name="qsId">QsId</param>
        /// <param name="serviceKey">微服务KEY</param>
        /// <returns>
        /// const
        /// Result_Success      = '0';  //'操作成功';
        /// Result_ParamError   = '1';  //'操作失败，请求参数异常，详情请看日志！';
        /// Result_ChangeError  = '2';  //'设置失败，置顶只能保留'5'只';
        /// Result_AddError     = '3';  //'设置失败，你添加的自选股不存在！';
        /// Result_NoRecord     = '4';  //'操作失败，指定分组下该用户没有任何自选股！';
        /// </returns>
        SetTopStockOptionalResponse SetTopStockOptional(string username, long grpID, List<string> stksCode, int setTop, string qsId, string serviceKey = "");

        /// <summary>
        /// _0199 股票自选排序（C7.0）
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpID">分组ID</param>
        /// <param name="grpStksInfo">股票信息（排序次序iSortOrder,股票代码csStockLabel,市场代码csMarketCode）</param>
        /// <param name="qsId">QsId</param>
        /// <param name="serviceKey">微服务KEY</param>
        /// <returns>
        /// Result_Success      = '0';  //'操作成功';
        /// Result_ParamError   = '1';  //'操作失败，请求参数异常，详情请看日志！';
        /// Result_AddError     = '2';  //'设置失败，你添加的自选股不存在！';
        /// Result_NoRecord     = '3';  //'操作失败，指定分组下该用户没有任何自选股！';
        /// Result_UpdateError  = '4';  //'服务器内部错误！';
        /// </returns>
        SortStockOptionalResponse SortStockOptional(string username, long grpID, List<StockOptionalGroupStksItem> grpStksInfo, string qsId, string serviceKey = "");

        /// <summary>
        /// _0200 查询分组自选股（C7.0）
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpID">分组ID</param>
        /// <param name="qsId">QsId</param>
        /// <param name="serviceKey">微服务KEY</param>
        /// <returns>
        /// sStockCountInGroup  分组下股票的个数
        /// sStockLabelList     股票代码（顺序与isShowOrder匹配）
        /// sMarketCodeList     市场代码（顺序与isShowOrder匹配）
        /// isTopStickNum       置顶股票个数
        /// 
        /// _0200返回数据状态：
        /// Result_Success      = '0';  //'查询成功';
        /// Result_ParamError   = '1';  //'查询失败!请求参数异常';
        /// Result_QueryError   = '2';  //'查询失败!您的自选股信息不存在,请先添加';
        /// </returns>
        QueryStockOptionalStksResponse QueryStockOptionalStks(string username, long grpID, string qsId, string serviceKey = "");

        /// <summary>
        /// 根据分组ID查询自选股数据
        /// </summary>
        /// <param name="grpID">分组ID</param>
        /// <returns>当前分组数据</returns>
        StockOptionalGroupsItem QueryStockOptionalGroupByGrpID(string username, long grpID, string qsId, string serviceKey = "");

        /// <summary>
        /// 创建一个将股票添加进去的股票自选股分组
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpName">新分组的名称</param>
        /// <param name="stocks">要添加的股票列表</param>
        /// <param name="serviceKey">TCPKey</param>
        /// <param name="qsId">QsId</param>
        /// <returns>0：创建成功; 1：该分组名已存在; 	2：该用户股票自选股分组个数已达上限;3：创建失败</returns>
        CreateUserStockOptionalGroupResponse CreateUserStockOptionalGroupWithStocks(string username, string grpName, List<string> stocks, string qsId, string serviceKey = "");

        /// <summary>
        /// 查询股票已经添加过的分组
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <returns></returns>
        List<StockOptionalGroupsItem> QueryStockOptionalGroupsByStockLabel(string stockLabel);

        /// <summary>
        /// 股票是否在已选中股票
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <returns></returns>
        bool IsSysOptGrpExistSelectedStk(string stockLabel);

        /// <summary>
        /// 获取系统自选股组id
        /// </summary>
        /// <returns></returns>
        string GetSysOptGrpId();

        /// <summary>
        /// 获取系统自选股组代码
        /// </summary>
        /// <returns></returns>
        List<string> QuerySysOptGrpStocks();

        /// <summary>
        /// 向系统自选股中添加股票
        /// </summary>
        /// <param name="username"></param>
        /// <param name="stksCode"></param>
        /// <param name="qsId"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        StockOptionalResponseBase AddSysStockOptionalStks(string username, List<string> stksCode, string qsId, string serviceKey = "");

        /// <summary>
        /// Uploads the full code list of the system watchlist group, in the same way
        /// UploadStockOptionalStks does for a user group, but without group ids because the system
        /// group is implied.
        /// </summary>
        StockOptionalResponseBase UploadSysStockOptionalStks(string username, List<string> stksCode, string qsId, string serviceKey = "");

        /// <summary>
        /// 从系统自选分组删除股票
        /// </summary>
        /// <param name="username"></param>
        /// <param name="stksCode"></param>
        /// <param name="qsId"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        RemoveStockOptionalStksResponse RemoveSysStockOptionalStks(string username, List<string> stksCode, string qsId, string serviceKey = "");

        /// <summary>
        /// 使用自选股相关业务之前先调用这个方法拉取自选股组信息
        /// </summary>
        /// <param name="username"></param>
        /// <param name="_userType"></param>
        /// <param name="maxGrpNum"></param>
        /// <param name="mGrpMaxStkNum"></param>
        /// <param name="qsId"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        bool DownloadOptGrpStocks(string username, UserTypeEnum _userType, ref int maxGrpNum, ref int mGrpMaxStkNum, string qsId, string serviceKey = "");

        /// <summary>
        /// Refreshes the cached group information from the server for the given user. The bool
        /// result tells whether the refresh succeeded, so callers should check it before relying on
        /// the local group data.
        /// </summary>
        bool UpdateGroupInfoFromSvr(string username, UserTypeEnum userType, string qsId);

        /// <summary>
        /// 自选股排序_0521
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <param name="waitOut"></param>
        /// <returns></returns>
        QueryStockOptionalSortValueResponse QueryStockOptionalSortValue(
            QueryStockOptionalSortValueRequest request,
            string serviceKey = "",
            int waitOut = 0);
    }
}
