/*
 * Keeps a process-wide cache of the user's watchlist groups in static fields, shared by every
 * instance, and brings it back in line with the server after each write. UpdateGrpInfoFromSvr is
 * the sync step. It fetches the group list, reuses cached stocks for groups whose version is
 * unchanged, queries the rest, and then swaps in the new list and records the system group's id.
 * The write methods call the request helpers and then sync, and the system-group helpers target
 * the id stored by the last sync. QueryStockOptionalSortValue sends 5090 and skips re-sending an
 * unchanged stock list by comparing CRCs.
 */
using WelbeVel.Base;
using WelbeVel.Base.Encrypt;
using WelbeVel.Base.Helpers;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Entity.StockOptional;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelbeVel.DAL.BRIVIFEN.StockOptional
{
    /// <summary>
    /// 本地分组缓存：分组从服务端同步（101查询分组，组版本变化时110查询组内股票），系统分组（sys为1）
    /// 和按股票查分组都在缓存上完成。
    /// </summary>
    public partial class StockOptionalService
    {
        /// <summary>
        /// 分组缓存，次序同101应答；Stocks为组内股票代码。同步时整体替换。
        /// </summary>
        private static List<StockOptionalGroupsItem> groupInfs = new List<StockOptionalGroupsItem>();
        /// <summary>
        /// The id, as a string, of the group whose sys is 1, set by each sync that finds such a
        /// group. A sync without one keeps the previous id; ClearUserStockOptionalGroups sets it to
        /// null.
        /// </summary>
        private static string sysOptGrpId;
        /// <summary>
        /// 5090最近一次应答的CRC，与待上传列表的CRC相同时不再上传列表。
        /// </summary>
        private static int stkOptLstUploadedCrc = 0;

        /// <summary>
        /// 清空分组缓存
        /// </summary>
        public void ClearUserStockOptionalGroups()
        {
            groupInfs = new List<StockOptionalGroupsItem>();
            sysOptGrpId = null;
            // Resetting the CRC makes the next 5090 request upload its stock list again.
            stkOptLstUploadedCrc = 0;
        }

        public void ClearStkOptLstUploadedCrc()
        {
            // The next 5090 request then sends its stock list, unless that list's CRC is itself 0.
            stkOptLstUploadedCrc = 0;
        }

        /// <summary>
        /// 分组缓存的JSON
        /// </summary>
        public string GetLocalGroupInfJson()
        {
            return NewtonJsonHelper.ToJson(groupInfs);
        }

        /// <summary>
        /// 覆盖分组股票：3021没有覆盖子协议，所以按组内现有股票（110）与新列表的差别先删除（107）、再添加（106），
        /// 最后按新列表次序排序（109，保留原有的置顶标志和加入时间），之后同步分组缓存。
        /// </summary>
        /// <returns>最后一步的结果</returns>
        public StockOptionalResponseBase UploadStockOptionalStks(string username, List<long> grpsID, List<string> stksCode, string qsId, string serviceKey = "")
        {
            // Returned as it is when grpsID is empty.
            StockOptionalResponseBase resp = new StockOptionalResponseBase();
            // Groups are handled in order, and the loop stops at the first failure, leaving later
            // groups untouched. The cache is synced either way.
            foreach (long grpID in grpsID)
            {
                List<long> ids = new List<long>() { grpID };
                // A null 110 reply is treated as an empty group, so every new code is then added.
                List<StockOptionalGroupStksItem> oldStks = QueryStockOptionalStks(username, grpID, qsId, serviceKey)?.grpStksInfo ?? new List<StockOptionalGroupStksItem>();
                // Except yields distinct codes. For example, old [A,B,C] and new [B,D] removes A
                // and C and adds D.
                List<string> removeStks = oldStks.Select(n => n.code).Except(stksCode).ToList();
                List<string> addStks = stksCode.Except(oldStks.Select(n => n.code)).ToList();
                if (removeStks.Count > 0)
                    resp = RemoveStockOptionalStks(username, ids, removeStks, qsId, serviceKey);
                // Each step runs only if the previous one succeeded. For a later group with
                // nothing to remove, resp is the previous group's successful result, so the chain
                // continues.
                if (resp != null && resp.errCode == 0 && addStks.Count > 0)
                    resp = AddStockOptionalStks(username, ids, addStks, qsId, serviceKey);
                // Each new code appears once, in the given order. Old entries are reused as they
                // are, and new codes get an item with only code set. An empty new list skips
                // sorting.
                if (resp != null && resp.errCode == 0 && stksCode.Count > 0)
                    resp = SortStockOptional(username, grpID, stksCode.Distinct().Select(n => oldStks.FirstOrDefault(m => m.code == n) ?? new StockOptionalGroupStksItem() { code = n }).ToList(), qsId, serviceKey);
                // A null response counts as a failure.
                if (resp == null || resp.errCode != 0)
                    break;
            }
            // isChanged is not used here; only the cache refresh matters.
            UpdateGrpInfoFromSvr(username, qsId, serviceKey, out bool isChanged);
            return resp;
        }

        /// <summary>
        /// 根据分组ID查询缓存中的分组
        /// </summary>
        public StockOptionalGroupsItem QueryStockOptionalGroupByGrpID(string username, long grpID, string qsId, string serviceKey = "")
        {
            // Reads the cache only and ignores the other parameters, so a group created on the
            // server since the last sync is not found.
            return groupInfs.FirstOrDefault(n => n.id == grpID);
        }

        /// <summary>
        /// 创建分组（102）并把股票加入新分组（106），之后同步分组缓存。
        /// </summary>
        /// <returns>创建的结果；加入股票失败时为加入的结果码</returns>
        public CreateUserStockOptionalGroupResponse CreateUserStockOptionalGroupWithStocks(string username, string grpName, List<string> stocks, string qsId, string serviceKey = "")
        {
            CreateUserStockOptionalGroupResponse resp = CreateUserStockOptionalGroup(username, grpName, qsId, serviceKey);
            // A missing or unparsable grpID becomes -1, which skips adding stocks.
            long grpID = DataConvert.Object2Long(resp?.grpID, -1);
            if (resp != null && resp.errCode == 0 && grpID >= 0 && stocks != null && stocks.Count > 0)
            {
                AddStockOptionalStksResponse addResp = AddStockOptionalStks(username, new List<long>() { grpID }, stocks, qsId, serviceKey);
                if (addResp != null)
                {
                    // The create response carries the add result, so the caller sees the add's
                    // error code even though the group was created.
                    resp.errCode = addResp.errCode;
                    resp.errMsg = addResp.errMsg;
                }
            }
            // The sync runs even when creation failed.
            UpdateGrpInfoFromSvr(username, qsId, serviceKey, out bool isChanged);
            return resp;
        }

        /// <summary>
        /// 缓存中含有该股票的分组
        /// </summary>
        public List<StockOptionalGroupsItem> QueryStockOptionalGroupsByStockLabel(string stockLabel)
        {
            // Codes must match exactly; groups whose Stocks is null are skipped.
            return groupInfs.FindAll(n => n.Stocks != null && n.Stocks.Contains(stockLabel));
        }

        /// <summary>
        /// 股票是否在系统分组中
        /// </summary>
        public bool IsSysOptGrpExistSelectedStk(string stockLabel)
        {
            // Null means no system group is cached.
            List<string> stocks = QuerySysOptGrpStocks();
            return !string.IsNullOrEmpty(stockLabel) && stocks != null && stocks.Contains(stockLabel);
        }

        public string GetSysOptGrpId()
        {
            return sysOptGrpId;
        }

        /// <summary>
        /// 系统分组股票的副本；缓存中没有系统分组时为null
        /// </summary>
        public List<string> QuerySysOptGrpStocks()
        {
            // Compares the id's string form with the stored string; a null sysOptGrpId matches no
            // group.
            StockOptionalGroupsItem sysGrp = groupInfs.FirstOrDefault(n => n.id.ToString() == sysOptGrpId);
            // A copy is returned, so callers cannot change the cache through it.
            return sysGrp == null || sysGrp.Stocks == null ? null : new List<string>(sysGrp.Stocks);
        }

        /// <summary>
        /// 向系统分组添加股票（106），之后同步分组缓存。
        /// </summary>
        public StockOptionalResponseBase AddSysStockOptionalStks(string username, List<string> stksCode, string qsId, string serviceKey = "")
        {
            // The stored string id is converted with a fallback of 0 for the request.
            AddStockOptionalStksResponse resp = AddStockOptionalStks(username, new List<long>() { DataConvert.Object2Long(sysOptGrpId, 0) }, stksCode, qsId, serviceKey);
            UpdateGrpInfoFromSvr(username, qsId, serviceKey, out bool isChanged);
            return resp;
        }

        /// <summary>
        /// 覆盖系统分组股票
        /// </summary>
        public StockOptionalResponseBase UploadSysStockOptionalStks(string username, List<string> stksCode, string qsId, string serviceKey = "")
        {
            // The system group goes through the same remove, add and sort path as any other group.
            return UploadStockOptionalStks(username, new List<long>() { DataConvert.Object2Long(sysOptGrpId, 0) }, stksCode, qsId, serviceKey);
        }

        /// <summary>
        /// 从系统分组删除股票（107），之后同步分组缓存。
        /// </summary>
        public RemoveStockOptionalStksResponse RemoveSysStockOptionalStks(string username, List<string> stksCode, string qsId, string serviceKey = "")
        {
            RemoveStockOptionalStksResponse resp = RemoveStockOptionalStks(username, new List<long>() { DataConvert.Object2Long(sysOptGrpId, 0) }, stksCode, qsId, serviceKey);
            UpdateGrpInfoFromSvr(username, qsId, serviceKey, out bool isChanged);
            return resp;
        }

        /// <summary>
        /// 下载自选股列表(一键下载)。行情自选股服务不给出分组个数和组内股票个数的上限，maxGrpNum和mGrpMaxStkNum保持调用方的值。
        /// </summary>
        /// <returns>true：有更改 false：无更改或同步失败</returns>
        public bool DownloadOptGrpStocks(string username, UserTypeEnum _userType, ref int maxGrpNum, ref int mGrpMaxStkNum, string qsId, string serviceKey = "")
        {
            userType = _userType;
            UpdateGrpInfoFromSvr(username, qsId, serviceKey, out bool isChanged);
            // True only when the sync succeeded and the serialized cache differs from before.
            return isChanged;
        }

        /// <returns>同步是否成功</returns>
        public bool UpdateGroupInfoFromSvr(string username, UserTypeEnum userType, string qsId)
        {
            // Qualified with the class name because the parameter hides the static field of the
            // same name.
            StockOptionalService.userType = userType;
            // An empty serviceKey is passed.
            return UpdateGrpInfoFromSvr(username, qsId, "", out bool isChanged);
        }

        /// <summary>
        /// 按服务端更新分组缓存：101取分组；组版本与缓存相同时沿用缓存的股票，否则110取组内股票。
        /// 取股票没有应答的分组版本记为"0"，下次同步重取。
        /// </summary>
        /// <returns>101是否成功；isChanged表示缓存是否有变化</returns>
        private bool UpdateGrpInfoFromSvr(string username, string qsId, string serviceKey, out bool isChanged)
        {
            // Set first so every early return reports no change.
            isChanged = false;
            QueryUserStockOptionalGroupsResponse rsp = QueryUserStockOptionalGroups(username, qsId, serviceKey);
            // On any failure the cache and sysOptGrpId stay as they were.
            if (rsp == null || rsp.errCode != 0 || rsp.grpsInfo == null)
                return false;
            // Kept to copy stocks for unchanged groups and for the change check after the loop.
            List<StockOptionalGroupsItem> oldGrps = groupInfs;
            foreach (StockOptionalGroupsItem grp in rsp.grpsInfo)
            {
                StockOptionalGroupsItem oldGrp = oldGrps.FirstOrDefault(n => n.id == grp.id);
                // A matching version reuses the cached stocks, so an unchanged group costs no 110
                // request. For example, cached ver "3" with server ver "3" reuses; server ver "4"
                // refetches.
                if (oldGrp != null && oldGrp.ver == grp.ver)
                    grp.Stocks = oldGrp.Stocks;
                if (grp.Stocks == null)
                {
                    List<StockOptionalGroupStksItem> stks = QueryStockOptionalStks(username, grp.id, qsId, serviceKey)?.grpStksInfo;
                    grp.Stocks = stks == null ? new List<string>() : stks.Select(n => n.code).ToList();
                    // Marking the version "0" stops the next sync from reusing this empty list,
                    // unless the server itself reports "0".
                    if (stks == null)
                        grp.ver = "0";
                }
            }
            // Change is found by comparing whole JSON forms, so a reordering of groups or stocks
            // also counts as a change.
            isChanged = NewtonJsonHelper.ToJson(oldGrps) != NewtonJsonHelper.ToJson(rsp.grpsInfo);
            // The server's list replaces the cache as a whole, so groups deleted on the server
            // disappear.
            groupInfs = rsp.grpsInfo;
            // Only the first group with sys equal to 1 is taken.
            StockOptionalGroupsItem sysGrp = groupInfs.FirstOrDefault(n => n.sys == 1);
            if (sysGrp != null)
                sysOptGrpId = sysGrp.id.ToString();
            return true;
        }

        /// <summary>
        /// 自选股排序值（5090），请求与应答同券商自选股服务。
        /// </summary>
        /// <param name="request">排序字段和股票列表；Crc由列表算出并写回</param>
        /// <param name="waitOut">等待超时，0表示不等待超时</param>
        /// <returns>无应答时为null</returns>
        public QueryStockOptionalSortValueResponse QueryStockOptionalSortValue(QueryStockOptionalSortValueRequest request, string serviceKey = "", int waitOut = 0)
        {
            // The CRC covers the serialized stock list exactly as it would be sent.
            byte[] stockCodeLst = TcpSocketHelper.ValueToBytes(request.StockCodeLst);
            // Written back into request so RequestObject carries it. The first four CRC bytes are
            // read as an Int32 in the machine's byte order.
            request.Crc = BitConverter.ToInt32(CrcHelper.Crc32(stockCodeLst, 0, stockCodeLst.Length), 0);
            // Body order: SortFieldId, Crc, then either the list or a zero count.
            List<byte> bytes = new List<byte>();
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.SortFieldId));
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.Crc));
            // 不上传列表时以0个代替
            bytes.AddRange(request.Crc != stkOptLstUploadedCrc || request.IsForceUploadStockCodeLst ? stockCodeLst : TcpSocketHelper.ValueToBytes((short)0));

            // A one-off request, not a subscription.
            TcpSocketMsg msg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 5090,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = bytes.ToArray(),
                RequestObject = request
            };
            TcpSocketMsg resultMsg = TcpSocketManager.Instance.TcpRequest(msg, 5090, ServiceTypeEnum.Stock, serviceKey, waitOut);
            // A null or empty reply returns null and leaves the stored CRC unchanged.
            if (resultMsg == null || resultMsg.ResponseContent == null || resultMsg.ResponseContent.Length == 0)
                return null;

            int pos = 0;
            QueryStockOptionalSortValueResponse result = new QueryStockOptionalSortValueResponse();
            // The reply is read in the same order: a short field id, an int CRC, then label and
            // optional 64-bit value pairs.
            result.SortFieldId = TcpSocketHelper.BToShort(resultMsg.ResponseContent, ref pos);
            result.Crc = TcpSocketHelper.BToInt(resultMsg.ResponseContent, ref pos);
            result.Values = TcpSocketHelper.BToListObject<SortValue>(new string[] { "StockLabel", "Value|int64?" }, resultMsg.ResponseContent, ref pos);
            // The reply's CRC is the one remembered, so the list is skipped next time only when it
            // equals the CRC the server echoed.
            stkOptLstUploadedCrc = result.Crc;
            return result;
        }
    }
}
