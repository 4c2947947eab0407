/*
 * Keeps an in-memory cache of one user's watch-list groups and their stock codes, and mirrors
 * edits to a remote service over the shared TCP socket manager; Simulation and Trial users get the
 * same edits applied only to the cache. Each remote call builds a JSON dictionary, wraps it in a
 * sub-message (type byte, sub-type id, attributes, JSON text), sends it with TcpSocketManager and
 * turns the reply back into JSON for a typed response. All state is static and shared by every
 * instance, so InitUserStockOptionalGroups must run first to set the user type, seed the cache and
 * pick the system group. After a remote edit, UpdateGroupInfoFromSvr reconciles the cache with the
 * server's group list. A separate region asks for sort values, sending the full code list or only
 * its CRC when the list matches the CRC from the last reply.
 */
using WelbeVel.Base;
using WelbeVel.Base.Helpers;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.BRIVIFEN.Entity;
using WelbeVel.DAL.Common;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Entity.StockOptional;
using WelbeVel.DAL.StockOptional;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WelbeVel.DAL.BRIVIFEN.StockOptional
{
    using Base = WelbeVel.Base;
    using Log = WelbeVel.Base.Log;
    public class StockOptTraderService : DALServiceBase, IStockOptional
    {
        /// <summary>
        /// Group cache keyed by the group ID string. Because it is static, every instance of the
        /// service reads and writes the same groups.
        /// </summary>
        static Dictionary<string, StockOptTraderGroupInf> GroupInfs = new Dictionary<string, StockOptTraderGroupInf>();
        /// <summary>
        /// Display order of the group keys, which the dictionary cannot hold. Readers walk this
        /// list and look each key up in GroupInfs, skipping any key the dictionary lacks.
        /// </summary>
        static List<string> DicKeysSortedList = new List<string>();
        /// <summary>
        /// Set by InitUserStockOptionalGroups; every mutating method checks it for Simulation or
        /// Trial to choose between the local-only branch and the remote branch.
        /// </summary>
        static UserTypeEnum userType;
        /// <summary>
        /// ID of the system group, the group whose Order is "0". It falls back to "0" when no such
        /// group exists; the Sys* wrappers and IsSysOptGrpExistSelectedStk key on it.
        /// </summary>
        static string sysOptGrpId;
        /// <summary>
        /// When true, UpdateGrpInfoFromSvr returns false at once without querying the server.
        /// </summary>
        static bool isSysGroupIDUpdating = false;
        /// <summary>
        /// CRC reported by the last sort-value reply. ConvertRequest5090ToBytes uploads the full
        /// code list only when the new CRC differs from this value, unless forced; the clear
        /// methods reset it to 0.
        /// </summary>
        static int stkOptLstUploadedCrc = 0;
        /// <summary>
        /// 券商自选股的限制：上送的用户名最长字符数、每个用户的分组个数、每个分组的股票个数。
        /// </summary>
        const int QS_MAX_LENGTH_UNAME = 32;
        /// <summary>
        /// Checked only in the local branch of CreateUserStockOptionalGroupWithStocks against
        /// GroupInfs.Count, so with 25 cached groups the next create is refused.
        /// </summary>
        const int QS_MAX_STK_OPTIONAL_GROUP_NUM = 25;
        /// <summary>
        /// Also local-only: a create request carrying 501 or more stock codes is refused before
        /// anything is added.
        /// </summary>
        const int QS_MAX_STK_OPTIONAL_GROUP_STOCK_NUM = 500;

        /// <summary>
        /// Serializes a request sub-message in a fixed order: the request type byte, then
        /// SubTypeId, SubAttrs and DataJson, each encoded by TcpSocketHelper.ValueToBytes. Any
        /// encoding error is replaced by a generic exception, so the original exception is not
        /// passed on.
        /// </summary>
        private static byte[] StockOptionalSubMsgToByte(StockOptionalSubMsg subMsg)
        {
            List<byte> bytes = new List<byte>();
            try
            {
                bytes.Add(TcpMsgHead.MSG_TYPE_REQ);
                bytes.AddRange(TcpSocketHelper.ValueToBytes(subMsg.SubTypeId));
                bytes.AddRange(TcpSocketHelper.ValueToBytes(subMsg.SubAttrs));
                bytes.AddRange(TcpSocketHelper.ValueToBytes(subMsg.DataJson));
            }
            catch (Exception)
            {
                throw new Exception("自选股子报文组装失败");
            }

            return bytes.ToArray();
        }

        /// <summary>
        /// Reads a reply in the order it was written: a flag byte, the sub-type id, the attributes
        /// and then the JSON string, with pos advancing past each field. On any read error the JSON
        /// becomes "", and callers then get whatever the JSON helper returns for empty input, which
        /// the null checks after deserialization handle.
        /// </summary>
        private static string ConvertTcpSocketMsgToSubMsgResponseJson(TcpSocketMsg msg)
        {
            byte[] content = msg.ResponseContent;
            StockOptionalSubMsg subRsp = new StockOptionalSubMsg();
            int pos = 0;
            try
            {

                subRsp.RspFlag = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
                subRsp.SubTypeId = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
                subRsp.SubAttrs = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
                subRsp.DataJson = TcpSocketHelper.BToString(msg.ResponseContent, ref pos);
            }
            catch (Exception)
            {
                subRsp.DataJson = "";
            }
            return subRsp.DataJson;
        }

        /// <summary>
        /// 初始化用户与自选股分组
        /// </summary>
        /// <returns></returns>
        public void InitUserStockOptionalGroups(string username, UserTypeEnum _userType, string LocalGroupInfJson, ref int maxGrpNum, ref int mGrpMaxStkNum, string qsId, string serviceKey = "")
        {
            // Stored first because every later create, delete, rename and stock edit branches on
            // this value.
            userType = _userType;
            // GroupInfs and DicKeysSortedList are cleared together, so keys from an earlier call
            // do not remain in the list.
            GroupInfs.Clear();
            // Keeps the order list in step with the dictionary; a list left holding old keys would
            // make readers skip them, but Add would append duplicates to it.
            DicKeysSortedList.Clear();
            // With no saved JSON, the cache starts with a single group: ID "0", version "0", Order
            // "0" (so it becomes the system group), filled with the configured default codes.
            if (String.IsNullOrEmpty(LocalGroupInfJson))
            {
                StockOptTraderGroupInf grp = new StockOptTraderGroupInf();
                grp.GrpID = "0";
                grp.GrpName = "自选股";
                grp.GrpVer = "0";
                grp.Order = "0";
                grp.Stocks = new List<string>();
                string sDefaultStocks = clientAppContext.ConfigService.GetString(WelbeVel.Common.ConfigKeys.USER_STOCK_OPTIONAL_DEFAULT_STOCKS);
                if (!string.IsNullOrEmpty(sDefaultStocks))
                {
                    // Split keeps empty pieces, so a setting of "A,,B" yields three entries
                    // including an empty one; Split never returns null, so only the Length check
                    // matters.
                    string[] defaultStocks = sDefaultStocks.Split(',');
                    if (null != defaultStocks && defaultStocks.Length > 0)
                    {
                        grp.Stocks.AddRange(defaultStocks.ToList());
                    }
                }
                Add("0", grp);
            }
            else
            {
                // The saved JSON is the list produced by GetLocalGroupInfJson. Each item's GrpID
                // becomes its dictionary key, so two items with the same ID make Dictionary.Add
                // throw.
                List<StockOptTraderGroupInf> tmpList = NewtonJsonHelper.ToObject<List<StockOptTraderGroupInf>>(LocalGroupInfJson);
                if (tmpList != null && tmpList.Count > 0)
                {
                    // string.CompareTo compares text, not numbers: IDs "9" and "10" end up as
                    // "10", "9". The display order after loading is this sorted order.
                    tmpList.Sort((x, y) => x.GrpID.CompareTo(y.GrpID));
                    foreach (StockOptTraderGroupInf item in tmpList)
                    {
                        Add(item.GrpID, item);
                    }
                }
                else
                {
                    // JSON that parses to null or to an empty list falls back to the same single
                    // default group as an empty string.
                    StockOptTraderGroupInf grp = new StockOptTraderGroupInf();
                    grp.GrpID = "0";
                    grp.GrpName = "自选股";
                    grp.GrpVer = "0";
                    grp.Order = "0";
                    grp.Stocks = new List<string>();

                    string sDefaultStocks = clientAppContext.ConfigService.GetString(WelbeVel.Common.ConfigKeys.USER_STOCK_OPTIONAL_DEFAULT_STOCKS);
                    if (!string.IsNullOrEmpty(sDefaultStocks))
                    {
                        string[] defaultStocks = sDefaultStocks.Split(',');
                        if (null != defaultStocks && defaultStocks.Length > 0)
                        {
                            grp.Stocks.AddRange(defaultStocks.ToList());
                        }
                    }
                    Add("0", grp);
                }
            }
            // The system group is found by Order == "0", not by its ID, because server-created
            // groups carry their own IDs; if several groups have Order "0", the first one the
            // dictionary yields is used.
            var sysOptGrp = GroupInfs.Values.FirstOrDefault(n => n.Order == "0");
            if (sysOptGrp != null)
            {
                sysOptGrpId = sysOptGrp.GrpID;
            }
            else
            {
                sysOptGrpId = "0";
            }
        }

        /// <summary>
        /// Produces the JSON that InitUserStockOptionalGroups accepts as LocalGroupInfJson, listing
        /// the groups in display order and skipping keys the dictionary lacks.
        /// </summary>
        public string GetLocalGroupInfJson()
        {
            if(GroupInfs!=null)
            {
                List<StockOptTraderGroupInf> localGroupInfs = new List<StockOptTraderGroupInf>();
                foreach (var item in DicKeysSortedList)
                {
                    if(GroupInfs.ContainsKey(item))
                        localGroupInfs.Add(GroupInfs[item]);
                }
                return NewtonJsonHelper.ToJson(localGroupInfs);
            }
            return "";

        }
        /// <summary>
        /// Empties the cache and resets the uploaded CRC, but only when the cache holds at least
        /// one group; on an empty cache nothing is touched, the CRC included.
        /// </summary>
        public void ClearUserStockOptionalGroups()
        {
            if (GroupInfs != null && GroupInfs.Count > 0)
            {
                GroupInfs.Clear();
                DicKeysSortedList.Clear();
                stkOptLstUploadedCrc = 0;
            }
        }

        /// <summary>
        /// After this reset, the next sort-value request sends the full code list unless its
        /// computed CRC is also 0.
        /// </summary>
        public void ClearStkOptLstUploadedCrc()
        {
            stkOptLstUploadedCrc = 0;
        }

        /// <summary>
        /// Every insert goes through here so both collections hold the same keys; new groups go to
        /// the end of the display order.
        /// </summary>
        private static void Add(string key, StockOptTraderGroupInf grpInfo)
        {
            DicKeysSortedList.Add(key);
            GroupInfs.Add(key, grpInfo);
        }
        /// <summary>
        /// Removing an unknown key does nothing to either collection.
        /// </summary>
        private static void Remove(string key)
        {
            DicKeysSortedList.Remove(key);
            GroupInfs.Remove(key);
        }

        /// <summary>
        /// Parses a successful group-query reply. "Groups" is an array of four-string arrays read
        /// as [Order, GrpID, GrpName, GrpVer]; for example ["0","12","Mine","3"] gives a system
        /// group with ID 12 at version 3. Entries with another length are skipped, and Stocks stays
        /// unset for UpdateGrpInfoFromSvr to fill. The two limits overwrite the caller's ref values
        /// only when their keys are present, becoming -1 if they cannot be converted.
        /// </summary>
        private static List<StockOptTraderGroupInf> ConvertGroups(string jsonStr, ref int maxGrpNum, ref int mGrpMaxStkNum)
        {
            List<StockOptTraderGroupInf> grpInfs = new List<StockOptTraderGroupInf>();
            var jObject = NewtonJsonHelper.ToObject<Dictionary<string, object>>(jsonStr);
            
            if (jObject.ContainsKey("Groups"))
            {
                var objectList = NewtonJsonHelper.ToObject<List<List<string>>>(jObject["Groups"].ToString());
                if (objectList != null && objectList.Count > 0)
                {
                    for (int i = 0; i < objectList.Count; i++)
                    {
                        if (objectList[i].Count == 4)
                        {
                            StockOptTraderGroupInf grpInf = new StockOptTraderGroupInf
                            {
                                Order = objectList[i][0],
                                GrpID = objectList[i][1],
                                GrpName = objectList[i][2],
                                GrpVer = objectList[i][3],
                            };
                            grpInfs.Add(grpInf);
                        }
                    }
                }
            }

            if (jObject.ContainsKey("MaxGrpNum"))
            {
                maxGrpNum = DataConvert.Object2Int(jObject["MaxGrpNum"], -1);
            }

            if (jObject.ContainsKey("MGrpMaxStkNum"))
            {
                mGrpMaxStkNum = DataConvert.Object2Int(jObject["MGrpMaxStkNum"], -1);
            }
            return grpInfs;
        }


        /// <summary>
        /// 查询自选股分组
        /// </summary>
        /// <returns></returns>
        private List<StockOptTraderGroupInf> QueryStockOptTraderGroups(string username, string qsId, ref int maxGrpNum, ref int mGrpMaxStkNum, string serviceKey = "")
        {
            // The service takes at most QS_MAX_LENGTH_UNAME characters, so a 40-character name is
            // sent as its first 32 characters. Every remote call repeats this truncation.
            string p_username = username.Length > QS_MAX_LENGTH_UNAME ? username.Substring(0, QS_MAX_LENGTH_UNAME) : username;
            List<StockOptTraderGroupInf> grpInfs = new List<StockOptTraderGroupInf>();
            Dictionary<string, object> dcRequest = new Dictionary<string, object>();
            dcRequest.Add("Uname", p_username);
            dcRequest.Add("QsId", qsId);

            StockOptionalSubMsg subRq = new StockOptionalSubMsg();
            subRq.SubTypeId = (short)SubTypeId._201_QUERY_USERSTOCKGROUPS;
            // SubAttrs marks the sub-message as coming from the Trader component; every request in
            // this class sets the same value.
            subRq.SubAttrs = (short)TcpThridCompID.Trader;
            subRq.DataJson = NewtonJsonHelper.ToJson(dcRequest);

            TcpSocketMsg req = new TcpSocketMsg();
            req.IsSubscribe = false;
            req.ServiceId = TcpServiceId.STOCK_OPTIONAL;
            req.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            req.RequestContent = StockOptTraderService.StockOptionalSubMsgToByte(subRq);
            req.RequestObject = subRq;

            if (Log.Logger.IsDebugEnabled)
                Log.Logger.Debug("request 3003:201 uname:{0}", p_username);
            // Blocking request-reply over the shared socket manager; the reply comes back as the
            // return value.
            TcpSocketMsg rsp = TcpSocketManager.Instance.TcpRequest(req, TcpServiceId.STOCK_OPTIONAL, ServiceTypeEnum.Stock, serviceKey);
            // A missing reply returns null, while a reply that is not a success returns an empty
            // list. UpdateGrpInfoFromSvr treats both the same and leaves the cache unchanged.
            if (rsp != null && rsp.ResponseContent != null)
            {
                string jsonStr = StockOptTraderService.ConvertTcpSocketMsgToSubMsgResponseJson(rsp);
                var resp = NewtonJsonHelper.ToObject<Tcp3003ResponseBase>(jsonStr);
                // Groups and limits are parsed only for a success code. Parsing re-reads the same
                // JSON text as a dictionary rather than using the typed response.
                if (resp != null && resp.Code == Tcp3003ResponseBase.CODE_SUCCESS)
                {
                    grpInfs = ConvertGroups(jsonStr, ref maxGrpNum, ref mGrpMaxStkNum);

                    if (Log.Logger.IsDebugEnabled)
                        Log.Logger.Debug("response 3003:201 {0}", jsonStr);
                }
            }
            else
            {
                if (Log.Logger.IsWarnEnabled)
                    Log.Logger.Warn("3003:201 QueryStockOptTraderGroups Error, Response Null");
                return null;
            }
            return grpInfs;
        }

        /// <summary>
        /// 获取自选股分组
        /// </summary>
        /// <returns></returns>
        public QueryUserStockOptionalGroupsResponse QueryUserStockOptionalGroups(string username, string qsId, string serviceKey = "")
        {
            // Answers from the cache only, in display order, without any network call. With an
            // empty cache, grpsInfo stays null and errCode is left unassigned.
            QueryUserStockOptionalGroupsResponse rsp = new QueryUserStockOptionalGroupsResponse();
            if (GroupInfs != null && GroupInfs.Count > 0)
            {
                rsp.grpsInfo = new List<StockOptionalGroupsItem>();
                foreach (var item in DicKeysSortedList)
                {
                    if(GroupInfs.ContainsKey(item))
                        rsp.grpsInfo.Add(ConvertGroupInfToStockOptionalGroupsItem(GroupInfs[item]));
                }
                rsp.errCode = (int)BrivifenTraderErrCode.OK;
            }
            return rsp;
        }

        /// <summary>
        /// Maps a cached group to the public shape: a non-numeric GrpID becomes id 0, sys is 1 only
        /// for Order "0", and number is the stock count, so Stocks must be non-null here. The
        /// Stocks list is shared with the cache, not copied.
        /// </summary>
        private StockOptionalGroupsItem ConvertGroupInfToStockOptionalGroupsItem(StockOptTraderGroupInf groupInf)
        {
            return new StockOptionalGroupsItem()
            {
                id = DataConvert.Object2Long(groupInf.GrpID, 0),
                ver = groupInf.GrpVer,
                sys = (groupInf.Order == "0") ? 1 : 0,
                name = groupInf.GrpName,
                number = groupInf.Stocks.Count,
                Stocks = groupInf.Stocks
            };
        }


        /// <summary>
        /// 创建自选股分组
        /// </summary>
        /// <returns></returns>
        public CreateUserStockOptionalGroupResponse CreateUserStockOptionalGroup(string username, string grpName, string qsId, string serviceKey = "")
        {
            CreateUserStockOptionalGroupResponse resp = new CreateUserStockOptionalGroupResponse();

            // Simulation and Trial users never reach the server, so the group exists only in this
            // cache and is lost when the cache is cleared.
            if (userType == UserTypeEnum.Simulation || userType == UserTypeEnum.Trial)
            {
                // The ID is the local time down to milliseconds, 17 digits. Order is set to the
                // same value below, so a created group never has Order "0" and never becomes the
                // system group.
                string grpID = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                Add(grpID, new StockOptTraderGroupInf()
                {
                    GrpID = grpID,
                    GrpName = grpName,
                    GrpVer = "0",
                    Order = grpID,
                    Stocks = new List<string>(),
                });
                resp.grpID = grpID;
                resp.errCode = (int)BrivifenTraderErrCode.OK;
                resp.errMsg = "";
            }
            else
            {
                // Real accounts send sub-type 202 with the group name; the server assigns the ID
                // and version.
                string p_username = username.Length > QS_MAX_LENGTH_UNAME ? username.Substring(0, QS_MAX_LENGTH_UNAME) : username;

                Dictionary<string, object> dcRequest = new Dictionary<string, object>();
                dcRequest.Add("Uname", p_username);
                dcRequest.Add("GrpName", grpName);
                dcRequest.Add("QsId", qsId);

                StockOptionalSubMsg subRq = new StockOptionalSubMsg();
                subRq.SubTypeId = (short)SubTypeId._202_CREAT_USERSTOCKGROUP;
                subRq.SubAttrs = (short)TcpThridCompID.Trader;
                subRq.DataJson = NewtonJsonHelper.ToJson(dcRequest);

                TcpSocketMsg req = new TcpSocketMsg();
                req.IsSubscribe = false;
                req.ServiceId = TcpServiceId.STOCK_OPTIONAL;
                req.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
                req.RequestContent = StockOptTraderService.StockOptionalSubMsgToByte(subRq);
                req.RequestObject = subRq;

                if (Log.Logger.IsDebugEnabled)
                    Log.Logger.Debug("request 3003:202 uname:{0},groupname:{1}", p_username, grpName);
                TcpSocketMsg rsp = TcpSocketManager.Instance.TcpRequest(req, TcpServiceId.STOCK_OPTIONAL, ServiceTypeEnum.Stock, serviceKey);
                if (rsp != null && rsp.ResponseContent != null)
                {
                    string jsonStr = StockOptTraderService.ConvertTcpSocketMsgToSubMsgResponseJson(rsp);
                    var subResp = NewtonJsonHelper.ToObject<Tcp3003Response202>(jsonStr);
                    // The group enters the cache only on a success code, with the server's GrpID
                    // and GrpVer. Order stays unset, so this group is not a system group.
                    if (subResp != null)
                    {
                        if (subResp.Code == Tcp3003ResponseBase.CODE_SUCCESS)
                        {
                            var grpInfo = new StockOptTraderGroupInf()
                            {
                                GrpID = subResp.GrpID,
                                GrpName = grpName,
                                GrpVer = subResp.GrpVer,
                                Stocks = new List<string>()
                            };
                            Add(grpInfo.GrpID, grpInfo);
                        }
                        // Code arrives as a string; a non-numeric code becomes errCode 0. The
                        // server's Msg, ID and version are passed to the caller for success and
                        // failure alike.
                        resp.errCode = DataConvert.Object2Int(subResp.Code, 0);
                        resp.errMsg = subResp.Msg;
                        resp.grpID = subResp.GrpID;
                        resp.grpVer = subResp.GrpVer;
                    }
                    else
                    {
                        resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_OTHER;
                    }

                    if (Log.Logger.IsDebugEnabled)
                        Log.Logger.Debug("response 3003:202 {0}", jsonStr);

                    // Runs after any reply, success or not, so names, versions and group
                    // membership follow the server even when this create failed. There is no
                    // reconcile when the request got no reply.
                    UpdateGroupInfoFromSvr(p_username, userType, qsId);
                }
                else
                {
                    resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_OTHER;
                }

            }
            return resp;
        }

        /// <summary>
        /// 删除自选股分组
        /// </summary>
        /// <returns></returns>
        public DeleteUserStockOptionalGroupResponse DeleteUserStockOptionalGroup(string username, long grpID, string qsId, string serviceKey = "")
        {
            DeleteUserStockOptionalGroupResponse resp = new DeleteUserStockOptionalGroupResponse();

            // Local-only delete; an unknown ID still reports OK because Remove ignores missing
            // keys.
            if (userType == UserTypeEnum.Simulation || userType == UserTypeEnum.Trial)
            {
                Remove(grpID.ToString());
                resp.errCode = (int)BrivifenTraderErrCode.OK;
                resp.errMsg = "";
            }
            else
            {
                string p_username = username.Length > QS_MAX_LENGTH_UNAME ? username.Substring(0, QS_MAX_LENGTH_UNAME) : username;

                Dictionary<string, object> dcRequest = new Dictionary<string, object>();
                dcRequest.Add("Uname", p_username);
                // GrpID is sent as the numeric long passed in, while the cache is keyed by its
                // decimal string, which is why grpID.ToString() is used for the lookups.
                dcRequest.Add("GrpID", grpID);
                dcRequest.Add("QsId", qsId);

                StockOptionalSubMsg subRq = new StockOptionalSubMsg();
                subRq.SubTypeId = (short)SubTypeId._203_DEL_USERSTOCKGROUP;
                subRq.SubAttrs = (short)TcpThridCompID.Trader;
                subRq.DataJson = NewtonJsonHelper.ToJson(dcRequest);

                TcpSocketMsg req = new TcpSocketMsg();
                req.IsSubscribe = false;
                req.ServiceId = TcpServiceId.STOCK_OPTIONAL;
                req.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
                req.RequestContent = StockOptTraderService.StockOptionalSubMsgToByte(subRq);
                req.RequestObject = subRq;

                if (Log.Logger.IsDebugEnabled)
                    Log.Logger.Debug("request 3003:203 uname:{0},groupid:{1}", p_username, grpID);
                TcpSocketMsg rsp = TcpSocketManager.Instance.TcpRequest(req, TcpServiceId.STOCK_OPTIONAL, ServiceTypeEnum.Stock, serviceKey);
                if (rsp != null && rsp.ResponseContent != null)
                {
                    string jsonStr = StockOptTraderService.ConvertTcpSocketMsgToSubMsgResponseJson(rsp);
                    var subResp = NewtonJsonHelper.ToObject<Tcp3003ResponseBase>(jsonStr);
                    if (subResp != null)
                    {
                        // The cached group is removed only when the server confirms the delete;
                        // otherwise the reconcile below decides what stays.
                        if (subResp.Code == Tcp3003ResponseBase.CODE_SUCCESS)
                        {
                            Remove(grpID.ToString());
                        }
                        resp.errCode = DataConvert.Object2Int(subResp.Code, 0);
                        resp.errMsg = subResp.Msg;
                    }
                    else
                    {
                        resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_OTHER;
                    }


                    if (Log.Logger.IsDebugEnabled)
                        Log.Logger.Debug("response 3003:203 {0}", jsonStr);

                    // Reconciles after every reply, so a group deleted on the server by another
                    // client also leaves the cache here.
                    UpdateGroupInfoFromSvr(p_username, userType, qsId);
                }
                else
                {
                    resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_OTHER;
                }
            }
            return resp;
        }

        /// <summary>
        /// 重命名自选股分组
        /// </summary>
        /// <returns></returns>
        public ReNameUserStockOptionalGroupResponse ReNameUserStockOptionalGroup(string username, long grpID, string grpNewName, string qsId, string serviceKey = "")
        {
            ReNameUserStockOptionalGroupResponse resp = new ReNameUserStockOptionalGroupResponse();

            // Local rename uses the indexer, so an ID missing from the cache throws
            // KeyNotFoundException instead of returning an error code.
            if (userType == UserTypeEnum.Simulation || userType == UserTypeEnum.Trial)
            {
                GroupInfs[grpID.ToString()].GrpName = grpNewName;
                resp.errCode = (int)BrivifenTraderErrCode.OK;
                resp.errMsg = "";
            }
            else
            {
                string p_username = username.Length > QS_MAX_LENGTH_UNAME ? username.Substring(0, QS_MAX_LENGTH_UNAME) : username;

                Dictionary<string, object> dcRequest = new Dictionary<string, object>();
                dcRequest.Add("Uname", p_username);
                dcRequest.Add("GrpID", grpID);
                dcRequest.Add("NewGrpName", grpNewName);
                dcRequest.Add("QsId", qsId);


                StockOptionalSubMsg subRq = new StockOptionalSubMsg();
                subRq.SubTypeId = (short)SubTypeId._204_RNAME_USERSTOCKGROUP;
                subRq.SubAttrs = (short)TcpThridCompID.Trader;
                subRq.DataJson = NewtonJsonHelper.ToJson(dcRequest);

                TcpSocketMsg req = new TcpSocketMsg();
                req.IsSubscribe = false;
                req.ServiceId = TcpServiceId.STOCK_OPTIONAL;
                req.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
                req.RequestContent = StockOptTraderService.StockOptionalSubMsgToByte(subRq);
                req.RequestObject = subRq;

                if (Log.Logger.IsDebugEnabled)
                    Log.Logger.Debug("request 3003:204 uname:{0},groupid:{1},newgroupname:{2}", p_username, grpID, grpNewName);
                TcpSocketMsg rsp = TcpSocketManager.Instance.TcpRequest(req, TcpServiceId.STOCK_OPTIONAL, ServiceTypeEnum.Stock, serviceKey);
                if (rsp != null && rsp.ResponseContent != null)
                {
                    string jsonStr = StockOptTraderService.ConvertTcpSocketMsgToSubMsgResponseJson(rsp);
                    var subResp = NewtonJsonHelper.ToObject<Tcp3003Response204>(jsonStr);
                    if (subResp != null)
                    {
                        // On success the cache is updated under the GrpID the server returns,
                        // along with the new version the server assigned.
                        if (subResp.Code == Tcp3003ResponseBase.CODE_SUCCESS)
                        {
                            GroupInfs[subResp.GrpID].GrpName = grpNewName;
                            GroupInfs[subResp.GrpID].GrpVer = subResp.GrpVer;
                        }
                        resp.errCode = DataConvert.Object2Int(subResp.Code, 0);
                        resp.errMsg = subResp.Msg;

                        if (Log.Logger.IsDebugEnabled)
                            Log.Logger.Debug("response 3003:204 {0}", jsonStr);

                        // Here the reconcile runs only when the reply parsed; a reply that fails
                        // to parse reports QS_ERR_OTHER with no reconcile.
                        UpdateGroupInfoFromSvr(p_username, userType, qsId);
                    }
                    else
                    {
                        resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_OTHER;
                    }
                }
                else
                {
                    resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_OTHER;
                }
            }
            return resp;
        }

        /// <summary>
        /// 调整自选股分组显示次序。券商自选股服务没有分组次序的子协议，所以只调整本地分组次序：
        /// 按iShowOrder排列列出的分组，未列出的分组按原次序排在其后。
        /// </summary>
        /// <returns></returns>
        public SortUserStockOptionalGroupResponse SortUserStockOptionalGroup(string username, List<StockOptGroupModel> grpsInfo, string qsId, string serviceKey = "")
        {
            // Changes only the local display order and always reports OK; nothing is sent to the
            // server.
            SortUserStockOptionalGroupResponse resp = new SortUserStockOptionalGroupResponse();
            // Example: cached order [A,B,C,D] and a request of {X:0, C:1, A:2} with X unknown.
            // Sorting by iShowOrder gives X,C,A; dropping unknown keys gives C,A; Distinct removes
            // a repeated ID.
            List<string> sortedKeys = grpsInfo.OrderBy(n => n.iShowOrder).Select(n => n.grpID.ToString()).Where(n => DicKeysSortedList.Contains(n)).Distinct().ToList();
            // Groups the request did not list keep their old relative order after the listed ones,
            // so the example ends as [C,A,B,D] and no group is lost.
            sortedKeys.AddRange(DicKeysSortedList.Where(n => !sortedKeys.Contains(n)).ToList());
            DicKeysSortedList.Clear();
            DicKeysSortedList.AddRange(sortedKeys);
            resp.errCode = (int)BrivifenTraderErrCode.OK;
            resp.errMsg = "";
            return resp;
        }

        /// <summary>
        /// 对分组自选股操作
        /// </summary>
        /// <returns></returns>
        private Tcp3003Response206 EditStockOptionalStocks(int actionType, string username, long grpsID, List<string> stksCode, string qsId, string serviceKey = "")
        {
            // Shared sender for stock edits: callers pass action 0 from AddStockOptionalStks, 1
            // from RemoveStockOptionalStks and 2 from UploadStockOptionalStks.
            string p_username = username.Length > QS_MAX_LENGTH_UNAME ? username.Substring(0, QS_MAX_LENGTH_UNAME) : username;
            Tcp3003Response206 response = new Tcp3003Response206();

            Dictionary<string, object> dcRequest = new Dictionary<string, object>();
            // The version sent is the cached one, so the group must be in the cache, or the
            // indexer throws; a non-numeric version is sent as 0.
            long grpVer = DataConvert.Object2Long(GroupInfs[grpsID.ToString()].GrpVer, 0);
            dcRequest.Add("Uname", p_username);
            dcRequest.Add("Action", actionType);
            dcRequest.Add("GrpID", grpsID);
            dcRequest.Add("GrpVer", grpVer);
            dcRequest.Add("Stocks", stksCode);
            dcRequest.Add("QsId", qsId);

            StockOptionalSubMsg subRq = new StockOptionalSubMsg();
            subRq.SubTypeId = (short)SubTypeId._206_EDIT_USERSTOCK;
            subRq.SubAttrs = (short)TcpThridCompID.Trader;
            subRq.DataJson = NewtonJsonHelper.ToJson(dcRequest);

            TcpSocketMsg req = new TcpSocketMsg();
            req.IsSubscribe = false;
            req.ServiceId = TcpServiceId.STOCK_OPTIONAL;
            req.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            req.RequestContent = StockOptTraderService.StockOptionalSubMsgToByte(subRq);
            req.RequestObject = subRq;

            if (Log.Logger.IsDebugEnabled)
                Log.Logger.Debug("request 3003:206 uname:{0},action:{1},groupid:{2},groupver:{3}, code:{4}", p_username, actionType, grpsID, grpVer, stksCode == null ? "" : string.Join(",", stksCode));
            TcpSocketMsg rsp = TcpSocketManager.Instance.TcpRequest(req, TcpServiceId.STOCK_OPTIONAL, ServiceTypeEnum.Stock, serviceKey);
            if (rsp != null && rsp.ResponseContent != null)
            {
                string jsonStr = StockOptTraderService.ConvertTcpSocketMsgToSubMsgResponseJson(rsp);
                // The server's reply replaces the prepared object; a reply that fails to parse can
                // leave response null, which callers check for.
                response = NewtonJsonHelper.ToObject<Tcp3003Response206>(jsonStr);
                if (Log.Logger.IsDebugEnabled)
                    Log.Logger.Debug("response 3003:206 {0}", jsonStr);
            }
            else
            {
                // With no reply, Code holds the QS_ERR_OTHER number as a string, so callers
                // convert it with Object2Int like a server code.
                response.Code = ((short)BrivifenTraderErrCode.QS_ERR_OTHER).ToString();
            }

            return response;
        }

        /// <summary>
        /// 添加自选股到组
        /// </summary>
        /// <returns></returns>
        public AddStockOptionalStksResponse AddStockOptionalStks(string username, List<long> grpsID, List<string> stksCode, string qsId, string serviceKey = "")
        {
            AddStockOptionalStksResponse resp = new AddStockOptionalStksResponse();
            if (userType == UserTypeEnum.Simulation || userType == UserTypeEnum.Trial)
            {
                stksCode.ForEach(x =>
                {
                    if (!GroupInfs[grpsID[0].ToString()].Stocks.Contains(x))
                    {
                        GroupInfs[grpsID[0].ToString()].Stocks.InsertRange(0, stksCode);
                        GroupInfs[grpsID[0].ToString()].GrpVer = DataConvert.GetTimeStampSecond(DateTime.Now).ToString();
                    }
                });
                resp.errCode = (int)BrivifenTraderErrCode.OK;
                resp.errMsg = "";
            }
            else
            {
                // Only the first group ID in the list is used; any further IDs are ignored on both
                // branches.
                Tcp3003Response206 rsp = EditStockOptionalStocks(0, username, grpsID[0], stksCode, qsId, serviceKey);
                if (rsp != null)
                {
                    // The cached group is updated under the GrpID echoed by the server, so a reply
                    // without GrpID changes nothing locally.
                    if (rsp.GrpID != null && GroupInfs[rsp.GrpID] != null)
                    {
                        switch (rsp.Code)
                        {
                            case Tcp3003Response206.CODE_SUCCESS:

                                GroupInfs[rsp.GrpID].GrpVer = rsp.GrpVer;
                                if (GroupInfs[rsp.GrpID].Stocks == null)
                                {
                                    GroupInfs[rsp.GrpID].Stocks = new List<string>();
                                }
                                stksCode.ForEach(x =>
                                {
                                    if (!GroupInfs[rsp.GrpID].Stocks.Contains(x))
                                    {
                                        GroupInfs[rsp.GrpID].Stocks.InsertRange(0, stksCode);
                                    }
                                });

                                break;
                            // CODE_SYNC_BEGIN carries the server's full stock list and version,
                            // and the cache takes them as they are, with no merging.
                            case Tcp3003Response206.CODE_SYNC_BEGIN:
                                GroupInfs[rsp.GrpID].GrpVer = rsp.GrpVer;
                                GroupInfs[rsp.GrpID].Stocks = rsp.Stocks;
                                break;
                            default:
                                break;
                        }
                    }
                    // The reply's Code becomes errCode whatever the switch did, so callers see
                    // CODE_SYNC_BEGIN's numeric value and not OK.
                    resp.errCode = DataConvert.Object2Int(rsp.Code, 0);
                    resp.errMsg = rsp.Msg;
                    // Reconciles after any parsed reply; the user name is passed untruncated
                    // because QueryStockOptTraderGroups truncates it itself.
                    UpdateGroupInfoFromSvr(username, userType, qsId);
                }
                else
                {
                    resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_OTHER;
                }
            }
            return resp;
        }

        /// <summary>
        /// 删除自选股
        /// </summary>
        /// <returns></returns>
        public RemoveStockOptionalStksResponse RemoveStockOptionalStks(string username, List<long> grpsID, List<string> stksCode, string qsId, string serviceKey = "")
        {
            RemoveStockOptionalStksResponse resp = new RemoveStockOptionalStksResponse();
            if (userType == UserTypeEnum.Simulation || userType == UserTypeEnum.Trial)
            {
                // List.Remove drops only the first match of each code, and codes missing from the
                // group are ignored.
                stksCode.ForEach(n =>
                {
                    GroupInfs[grpsID[0].ToString()].Stocks.Remove(n);
                });
                // Any local edit sets a new version derived from the current time, so the group's
                // version changes even if no code was actually present.
                GroupInfs[grpsID[0].ToString()].GrpVer = DataConvert.GetTimeStampSecond(DateTime.Now).ToString();
                resp.errCode = (int)BrivifenTraderErrCode.OK;
                resp.errMsg = "";
            }
            else
            {
                Tcp3003Response206 rsp = EditStockOptionalStocks(1, username, grpsID[0], stksCode, qsId, serviceKey);
                if (rsp != null)
                {
                    switch (rsp.Code)
                    {
                        // Success removes the codes from the group named by grpsID[0], while the
                        // version is written under the GrpID the server returns.
                        case Tcp3003Response206.CODE_SUCCESS:
                            GroupInfs[rsp.GrpID].GrpVer = rsp.GrpVer;
                            stksCode.ForEach(n =>
                            {
                                GroupInfs[grpsID[0].ToString()].Stocks.Remove(n);
                            });
                            break;
                        case Tcp3003Response206.CODE_SYNC_BEGIN:
                            GroupInfs[rsp.GrpID].GrpVer = rsp.GrpVer;
                            GroupInfs[rsp.GrpID].Stocks = rsp.Stocks;
                            break;
                        default:
                            break;
                    }

                    // The switch above ignores any other code, so the cache keeps its old stock
                    // list and the error is passed on through errCode.
                    resp.errCode = DataConvert.Object2Int(rsp.Code, 0);
                    resp.errMsg = rsp.Msg;

                    UpdateGroupInfoFromSvr(username, userType, qsId);
                }
                else
                {
                    resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_OTHER;
                }
            }
            return resp;
        }


        /// <summary>
        /// 设置覆盖自选股
        /// </summary>
        /// <returns></returns>
        public StockOptionalResponseBase UploadStockOptionalStks(string username, List<long> grpsID, List<string> stksCode, string qsId, string serviceKey = "")
        {
            StockOptionalResponseBase resp = new StockOptionalResponseBase();
            // An upload replaces the whole stock list of the first given group instead of merging
            // into it.
            if (userType == UserTypeEnum.Simulation || userType == UserTypeEnum.Trial)
            {
                // A new list is built so that later changes to the caller's list cannot reach the
                // cache.
                GroupInfs[grpsID[0].ToString()].Stocks = new List<string>(stksCode);
                GroupInfs[grpsID[0].ToString()].GrpVer = DataConvert.GetTimeStampSecond(DateTime.Now).ToString();
                resp.errCode = (int)BrivifenTraderErrCode.OK;
                resp.errMsg = "";
            }
            else
            {
                Tcp3003Response206 rsp = EditStockOptionalStocks(2, username, grpsID[0], stksCode, qsId, serviceKey);
                if (rsp != null)
                {
                    switch (rsp.Code)
                    {
                        case Tcp3003Response206.CODE_SUCCESS:
                            GroupInfs[rsp.GrpID].GrpVer = rsp.GrpVer;
                            // On the remote branch the cache keeps a reference to the caller's
                            // list itself after a success.
                            GroupInfs[rsp.GrpID].Stocks = stksCode;
                            break;
                        case Tcp3003Response206.CODE_SYNC_BEGIN:
                            GroupInfs[rsp.GrpID].GrpVer = rsp.GrpVer;
                            GroupInfs[rsp.GrpID].Stocks = rsp.Stocks;
                            break;
                        default:
                            break;
                    }

                    resp.errCode = DataConvert.Object2Int(rsp.Code, 0);
                    resp.errMsg = rsp.Msg;

                    UpdateGroupInfoFromSvr(username, userType, qsId);
                }
                else
                {
                    resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_OTHER;
                }
            }
            return resp;
        }

        /// <summary>
        /// 自选股置顶。券商自选股分组只保存有序的股票代码，没有置顶标志：置顶（setTop非0）把这些股票按给出的次序
        /// 移到分组最前，取消置顶不改变次序。新次序以覆盖方式保存（见UploadStockOptionalStks）。
        /// </summary>
        /// <returns></returns>
        public SetTopStockOptionalResponse SetTopStockOptional(string username, long grpID, List<string> stksCode, int setTop, string qsId, string serviceKey = "")
        {
            SetTopStockOptionalResponse resp = new SetTopStockOptionalResponse();
            // Any non-zero setTop pins the codes. Zero returns OK without a change, because
            // pinning exists only as list order.
            if (setTop != 0)
            {
                StockOptionalResponseBase rsp = MoveStocksToFront(username, grpID, stksCode, qsId, serviceKey);
                resp.errCode = rsp.errCode;
                resp.errMsg = rsp.errMsg;
            }
            else
            {
                resp.errCode = (int)BrivifenTraderErrCode.OK;
                resp.errMsg = "";
            }
            resp.grpID = grpID.ToString();
            // The version is read after the upload, so it reflects any new version set by the
            // upload or by the reconcile that follows it; it is null if the group is not cached.
            resp.grpVer = GroupInfs.ContainsKey(resp.grpID) ? GroupInfs[resp.grpID].GrpVer : null;
            return resp;
        }

        /// <summary>
        /// 自选股排序：分组中的股票按grpStksInfo的次序排列，未列出的股票按原次序排在其后。新次序以覆盖方式保存。
        /// </summary>
        /// <returns></returns>
        public SortStockOptionalResponse SortStockOptional(string username, long grpID, List<StockOptionalGroupStksItem> grpStksInfo, string qsId, string serviceKey = "")
        {
            SortStockOptionalResponse resp = new SortStockOptionalResponse();
            // Only the codes are taken from grpStksInfo, in the order given; its other fields play
            // no part.
            StockOptionalResponseBase rsp = MoveStocksToFront(username, grpID, grpStksInfo.Select(n => n.code).ToList(), qsId, serviceKey);
            resp.errCode = rsp.errCode;
            resp.errMsg = rsp.errMsg;
            resp.grpID = grpID.ToString();
            resp.grpVer = GroupInfs.ContainsKey(resp.grpID) ? GroupInfs[resp.grpID].GrpVer : null;
            return resp;
        }

        /// <summary>
        /// 把分组中已有的stksCode按给出的次序移到最前，其余股票次序不变，再覆盖上传整个分组。
        /// </summary>
        private StockOptionalResponseBase MoveStocksToFront(string username, long grpID, List<string> stksCode, string qsId, string serviceKey)
        {
            // The group must be cached, or the indexer throws; a null Stocks list is treated as
            // empty.
            List<string> stocks = GroupInfs[grpID.ToString()].Stocks ?? new List<string>();
            // Example: group [A,B,C,D] and stksCode [C,X,A,C]. Codes not in the group (X) and
            // repeats drop out, leaving C,A.
            List<string> sortedStocks = stksCode.Where(n => stocks.Contains(n)).Distinct().ToList();
            // The rest follow in their old order, giving [C,A,B,D]; the full list is then saved
            // through UploadStockOptionalStks, so remote users send action 2.
            sortedStocks.AddRange(stocks.Where(n => !sortedStocks.Contains(n)).ToList());
            return UploadStockOptionalStks(username, new List<long>() { grpID }, sortedStocks, qsId, serviceKey);
        }

        /// <summary>
        /// 查询组自选股
        /// </summary>
        /// <returns></returns>
        private List<string> QueryStockOptionalGrpStks(string username, string grpID, string grpVer, string qsId, string serviceKey = "")
        {
            // Fetches one group's stock codes with sub-type 207, sending the cached version. It
            // returns null when there is no reply or the reply is not a success.
            string p_username = username.Length > QS_MAX_LENGTH_UNAME ? username.Substring(0, QS_MAX_LENGTH_UNAME) : username;
            List<string> stockCodes = null;
            Dictionary<string, object> dcRequest = new Dictionary<string, object>();
            dcRequest.Add("Uname", p_username);
            // Both IDs travel as longs; a non-numeric string becomes 0. Unlike the other requests,
            // this one carries no QsId.
            dcRequest.Add("GrpID", DataConvert.Object2Long(grpID, 0));
            dcRequest.Add("GrpVer", DataConvert.Object2Long(grpVer, 0));

            StockOptionalSubMsg subRq = new StockOptionalSubMsg();
            subRq.SubTypeId = (short)SubTypeId._207_QUERY_USERSTOCK;
            subRq.SubAttrs = (short)TcpThridCompID.Trader;
            subRq.DataJson = NewtonJsonHelper.ToJson(dcRequest);

            TcpSocketMsg req = new TcpSocketMsg();
            req.IsSubscribe = false;
            req.ServiceId = TcpServiceId.STOCK_OPTIONAL;
            req.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            req.RequestContent = StockOptTraderService.StockOptionalSubMsgToByte(subRq);
            req.RequestObject = subRq;

            if (Log.Logger.IsDebugEnabled)
                Log.Logger.Debug("request 3003:207 uname:{0},groupid:{1},groupver:{2}", p_username, grpID, grpVer);
            TcpSocketMsg rsp = TcpSocketManager.Instance.TcpRequest(req, TcpServiceId.STOCK_OPTIONAL, ServiceTypeEnum.Stock, serviceKey);
            if (rsp != null && rsp.ResponseContent != null)
            {
                string jsonStr = StockOptTraderService.ConvertTcpSocketMsgToSubMsgResponseJson(rsp);
                var resp = NewtonJsonHelper.ToObject<Tcp3003Response207>(jsonStr);
                // Only a success code yields the list; the caller keeps its old data when null
                // comes back.
                if (resp.Code == Tcp3003Response207.CODE_SUCCESS)
                {
                    stockCodes = resp.Stocks;
                }

                if (Log.Logger.IsDebugEnabled)
                    Log.Logger.Debug("response 3003:207 {0}", jsonStr);
            }

            return stockCodes;
        }


        /// <summary>
        /// 查询自选股详细信息
        /// </summary>
        /// <returns></returns>
        public QueryStockOptionalStksResponse QueryStockOptionalStks(string username, long grpID, string qsId, string serviceKey = "")
        {
            // Cache-only lookup: an unknown group gives a response with grpID null and grpStksInfo
            // null, and a known group lists its codes in stored order.
            QueryStockOptionalStksResponse resp = new QueryStockOptionalStksResponse();
            if (GroupInfs != null && GroupInfs.ContainsKey(grpID.ToString()))
            {
                resp.grpID = GroupInfs[grpID.ToString()].GrpID;
                resp.grpStksInfo = new List<StockOptionalGroupStksItem>();
                foreach (var item in GroupInfs[grpID.ToString()].Stocks)
                {
                    resp.grpStksInfo.Add(new StockOptionalGroupStksItem()
                    {
                        code = item
                    });
                }
            }
            return resp;
        }

        /// <summary>
        /// 通过组ID查询组信息
        /// </summary>
        /// <returns></returns>
        public StockOptionalGroupsItem QueryStockOptionalGroupByGrpID(string username, long grpID, string qsId, string serviceKey = "")
        {
            // Returns null for an unknown group, so callers must tell "not found" from a group
            // with no stocks by checking for null.
            StockOptionalGroupsItem item = null;
            if (GroupInfs != null && GroupInfs.ContainsKey(grpID.ToString()))
            {
                item = ConvertGroupInfToStockOptionalGroupsItem(GroupInfs[grpID.ToString()]);
            }
            return item;
        }

        /// <summary>
        /// 创建自选股分组 带自选股
        /// </summary>
        /// <param name="stocks"></param>
        /// <returns></returns>
        public CreateUserStockOptionalGroupResponse CreateUserStockOptionalGroupWithStocks(string username, string grpName, List<string> stocks, string qsId, string serviceKey = "")
        {
            string p_username = username.Length > QS_MAX_LENGTH_UNAME ? username.Substring(0, QS_MAX_LENGTH_UNAME) : username;
            CreateUserStockOptionalGroupResponse resp = new CreateUserStockOptionalGroupResponse();

            // Only the local branch checks the group and stock limits; for real accounts the
            // server decides and reports the error code.
            if (userType == UserTypeEnum.Simulation || userType == UserTypeEnum.Trial)
            {
                if (GroupInfs.Count >= QS_MAX_STK_OPTIONAL_GROUP_NUM)
                {
                    resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_USG_USER_GROUP_OUT_RANGE;
                    resp.errMsg = "More than the largest number of groups";
                }
                else if (stocks.Count > QS_MAX_STK_OPTIONAL_GROUP_STOCK_NUM)
                {
                    resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_USG_GROUP_SIZE_OUT_RANGE;
                    resp.errMsg = "More than the largest number of stocks";
                }
                else if (GroupInfs.ContainsKey(grpName))
                {
                    resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_USG_GROUP_SIZE_OUT_RANGE;
                    resp.errMsg = "More than the largest number of stocks";
                }
                else
                {
                    // Same millisecond-timestamp ID scheme as CreateUserStockOptionalGroup, with
                    // Order equal to the ID so the group is never the system group; the caller's
                    // list is stored by reference.
                    string grpID = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    Add(grpID, new StockOptTraderGroupInf()
                    {
                        GrpID = grpID,
                        GrpName = grpName,
                        GrpVer = "0",
                        Order = grpID,
                        Stocks = stocks,
                    });
                    resp.grpID = grpID;
                    resp.errCode = (int)BrivifenTraderErrCode.OK;
                    resp.errMsg = "";
                }
            }
            else
            {
                Dictionary<string, object> dcRequest = new Dictionary<string, object>();
                dcRequest.Add("Uname", username);
                dcRequest.Add("GrpName", grpName);
                dcRequest.Add("Stocks", stocks);
                dcRequest.Add("QsId", qsId);

                StockOptionalSubMsg subRq = new StockOptionalSubMsg();
                // Sub-type 208 creates the group and its initial codes in one request, so no 206
                // edit is needed afterwards.
                subRq.SubTypeId = (short)SubTypeId._208_CREATE_GROUP_WITHCODE;
                subRq.SubAttrs = (short)TcpThridCompID.Trader;
                subRq.DataJson = NewtonJsonHelper.ToJson(dcRequest);

                TcpSocketMsg req = new TcpSocketMsg();
                req.IsSubscribe = false;
                req.ServiceId = TcpServiceId.STOCK_OPTIONAL;
                req.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
                req.RequestContent = StockOptTraderService.StockOptionalSubMsgToByte(subRq);
                req.RequestObject = subRq;

                if (Log.Logger.IsDebugEnabled)
                    Log.Logger.Debug("request 3003:208 uname:{0},groupname:{1},codes:{2}", p_username, grpName, stocks == null ? "" : string.Join(",", stocks));
                TcpSocketMsg rsp = TcpSocketManager.Instance.TcpRequest(req, TcpServiceId.STOCK_OPTIONAL, ServiceTypeEnum.Stock, serviceKey);
                if (rsp != null && rsp.ResponseContent != null)
                {
                    string jsonStr = StockOptTraderService.ConvertTcpSocketMsgToSubMsgResponseJson(rsp);
                    var subResp = NewtonJsonHelper.ToObject<Tcp3003Response208>(jsonStr);

                    // On success the group is cached with the caller's list as its Stocks, and the
                    // reconcile below may then replace it with the server's list if the versions
                    // differ.
                    if (subResp.Code == Tcp3003ResponseBase.CODE_SUCCESS)
                    {
                        var grpInfo = new StockOptTraderGroupInf()
                        {
                            GrpID = subResp.GrpID,
                            GrpName = grpName,
                            GrpVer = subResp.GrpVer,
                            Stocks = stocks
                        };
                        Add(grpInfo.GrpID, grpInfo);
                    }

                    resp.errCode = DataConvert.Object2Int(subResp.Code, 0);
                    resp.errMsg = subResp.Msg;
                    resp.grpID = subResp.GrpID;
                    resp.grpVer = subResp.GrpVer;

                    if (Log.Logger.IsDebugEnabled)
                        Log.Logger.Debug("response 3003:208 {0}", jsonStr);

                    UpdateGroupInfoFromSvr(p_username, userType, qsId);
                }
                else
                {
                    resp.errCode = (int)BrivifenTraderErrCode.QS_ERR_OTHER;
                }
            }
            return resp;
        }

        /// <summary>
        /// /按股票代码查自选股组信息
        /// </summary>
        /// <returns></returns>
        public List<StockOptionalGroupsItem> QueryStockOptionalGroupsByStockLabel(string stockLabel)
        {
            // Walks the dictionary, not the display order, so the returned groups come in
            // dictionary order. The match is exact and case-sensitive, and each group's Stocks
            // must be non-null.
            List<StockOptionalGroupsItem> grps = new List<StockOptionalGroupsItem>();
            if (GroupInfs != null && GroupInfs.Count > 0)
            {
                foreach (var entry in GroupInfs)
                {
                    if (entry.Value.Stocks.Contains(stockLabel))
                    {
                        grps.Add(ConvertGroupInfToStockOptionalGroupsItem(entry.Value));
                    }
                }
            }
            return grps;
        }

        /// <summary>
        /// 判断股票是否被加入系统默认自选股
        /// </summary>
        /// <returns>true:已加入系统默认自选股 false:未加入系统默认自选股</returns>
        public bool IsSysOptGrpExistSelectedStk(string stockLabel)
        {
            // Null or empty labels are rejected before the lookup, so they never match an empty
            // entry that default stocks may contain.
            if (string.IsNullOrEmpty(stockLabel))
                return false;
            bool ret = false;
            if (GroupInfs.Count > 0 && GroupInfs.ContainsKey(sysOptGrpId))
            {
                // Exact string match against the system group only; other groups holding the code
                // do not count.
                ret = GroupInfs[sysOptGrpId].Stocks.Exists(n => n == stockLabel);
            }
            return ret;
        }

        public string GetSysOptGrpId()
        {
            return sysOptGrpId;
        }


        /// <summary>
        /// 查询系统默认自选股
        /// </summary>
        /// <returns></returns>
        public List<string> QuerySysOptGrpStocks()
        {
            // Returns a copy, so the caller can change the list without touching the cache; null
            // means no system group is cached.
            if (GroupInfs != null && GroupInfs.Count > 0 && !string.IsNullOrEmpty(sysOptGrpId) && GroupInfs.ContainsKey(sysOptGrpId))
                return new List<string>(GroupInfs[sysOptGrpId].Stocks);
            return null;
        }

        /// <summary>
        /// 添加系统默认自选股
        /// </summary>
        public StockOptionalResponseBase AddSysStockOptionalStks(string username, List<string> stksCode, string qsId, string serviceKey = "")
        {
            // The system ID string is converted to a long for AddStockOptionalStks, which converts
            // it back with ToString; a non-numeric ID becomes 0 and so is looked up as "0".
            return AddStockOptionalStks(username, new List<long>() { DataConvert.Object2Long(sysOptGrpId, 0) }, stksCode, qsId, serviceKey);
        }

        /// <summary>
        /// 设置覆盖系统默认自选股
        /// </summary>
        /// <returns></returns>
        public StockOptionalResponseBase UploadSysStockOptionalStks(string username, List<string> stksCode, string qsId, string serviceKey = "")
        {
            return UploadStockOptionalStks(username, new List<long>() { DataConvert.Object2Long(sysOptGrpId, 0) }, stksCode, qsId, serviceKey);
        }

        /// <summary>
        /// 删除系统默认自选股
        /// </summary>
        /// <returns></returns>
        public RemoveStockOptionalStksResponse RemoveSysStockOptionalStks(string username, List<string> stksCode, string qsId, string serviceKey = "")
        {
            return RemoveStockOptionalStks(username, new List<long>() { DataConvert.Object2Long(sysOptGrpId, 0) }, stksCode, qsId, serviceKey);
        }

        /// <summary>
        /// 下载自选股列表(一键下载)
        /// </summary>
        /// <returns>true：有更改 false：无更改</returns>
        public bool DownloadOptGrpStocks(string username, UserTypeEnum _userType, ref int maxGrpNum, ref int mGrpMaxStkNum, string qsId, string serviceKey = "")
        {
            // Reconciles with the server first, so the system-group check below sees the server's
            // groups and versions.
            bool bUpdatedFromSvr = UpdateGrpInfoFromSvr(username, _userType, ref maxGrpNum, ref mGrpMaxStkNum, qsId, serviceKey);

            // The system group is chosen again because the reconcile may have removed or added
            // groups, which can change its ID.
            var sysOptGrp = GroupInfs.Values.FirstOrDefault(n => n.Order == "0");
            if (sysOptGrp != null)
            {
                sysOptGrpId = sysOptGrp.GrpID;

                //分组版本为“0”时，使用本地配置的默认自选股
                if (sysOptGrp.GrpVer == "0")
                {
                    string sDefaultStocks = clientAppContext.ConfigService.GetString(WelbeVel.Common.ConfigKeys.USER_STOCK_OPTIONAL_DEFAULT_STOCKS);
                    if (!string.IsNullOrEmpty(sDefaultStocks))
                    {

                        string[] defaultStocks = sDefaultStocks.Split(',');
                        if (null != defaultStocks && defaultStocks.Length > 0)
                        {
                            // The defaults go through the normal add path, so real accounts send
                            // action 0 to the server. No serviceKey is passed here, so the default
                            // "" is used.
                            var resp = AddStockOptionalStks(username, new List<long>() { DataConvert.Object2Long(sysOptGrpId, 0) }, defaultStocks.ToList(), qsId);
                            if (resp != null)
                            {
                                // Only error codes 0 and 2 let the local list be overwritten with
                                // exactly the defaults; any other code leaves the cached list as
                                // the add path left it.
                                if (resp.errCode == 0
                                    || resp.errCode == 2)
                                {
                                    sysOptGrp.Stocks.Clear();
                                    sysOptGrp.Stocks.AddRange(defaultStocks.ToList());
                                }
                            }
                        }
                    }
                    // Reports a change whenever the version-"0" branch runs, even if no defaults
                    // were configured or the add failed.
                    bUpdatedFromSvr = true;
                }
            }
            return bUpdatedFromSvr;
        }


        /// <summary>
        /// 根据服务端更新本地组缓存，获取组信息(分组+分组股票)
        /// </summary>
        /// <returns></returns>
        private bool UpdateGrpInfoFromSvr(string username, UserTypeEnum _userType, ref int maxGrpNum, ref int mGrpMaxStkNum, string qsId, string serviceKey = "")
        {
            bool isChanged = false;
            try
            {
                // Local-only users have nothing to reconcile, and a set isSysGroupIDUpdating also
                // skips the sync; both return false with the cache untouched.
                if (userType == UserTypeEnum.Simulation || userType == UserTypeEnum.Trial || isSysGroupIDUpdating)
                    return false;//isSysGroupIDUpdating防止登录时，重进时恰好未删除
                List<StockOptTraderGroupInf> serverGrpInfo = QueryStockOptTraderGroups(username, qsId, ref maxGrpNum, ref mGrpMaxStkNum, "");
                // A failed query (null) or an empty server list leaves the cache as it is, so a
                // lost connection does not wipe the user's groups.
                if (serverGrpInfo != null && serverGrpInfo.Count > 0)
                {
                    //删除本地多余的组
                    List<string> removeGrpIdList = GroupInfs.Keys.ToList().FindAll(x => !serverGrpInfo.Exists(n => n.GrpID == x));
                    if (removeGrpIdList != null && removeGrpIdList.Count > 0)
                    {
                        removeGrpIdList.ForEach(x => { Remove(x); });
                        isChanged = true;
                    }

                    //更新组股票
                    foreach (StockOptTraderGroupInf grpInfo in serverGrpInfo)
                    {
                        // For an existing group only the name and stocks follow the server; the
                        // cached Order is kept.
                        if (GroupInfs.ContainsKey(grpInfo.GrpID))//本地有需比较GrpVer
                        {
                            if (GroupInfs[grpInfo.GrpID].GrpName != grpInfo.GrpName)
                            {
                                GroupInfs[grpInfo.GrpID].GrpName = grpInfo.GrpName;
                                isChanged = true;
                            }

                            // A different version means the server's list changed, so the codes
                            // are fetched with the cached version.
                            if (GroupInfs[grpInfo.GrpID].GrpVer != grpInfo.GrpVer)
                            {
                                List<string> stks = QueryStockOptionalGrpStks(username, grpInfo.GrpID, GroupInfs[grpInfo.GrpID].GrpVer, qsId, "");
                                // The new version is stored only together with fetched stocks; if
                                // the fetch fails the old version stays, and the next sync
                                // retries.
                                if (stks != null)
                                {
                                    GroupInfs[grpInfo.GrpID].Stocks = stks;
                                    GroupInfs[grpInfo.GrpID].GrpVer = grpInfo.GrpVer;
                                    isChanged = true;
                                }
                            }
                        }
                        else //本地没有直接赋值
                        {
                            // New groups are fetched from version "0", since nothing is cached for
                            // them yet.
                            List<string> stks = QueryStockOptionalGrpStks(username, grpInfo.GrpID, "0", qsId, "");
                            if (stks != null)
                            {
                                grpInfo.Stocks = stks;
                            }
                            else
                            {
                                // A failed fetch still caches the group, with no stocks and
                                // version "0", so the next sync sees a version mismatch and
                                // fetches again.
                                grpInfo.Stocks = new List<string>();
                                grpInfo.GrpVer = "0";
                            }
                            // New groups keep the Order from the server and go to the end of the
                            // display order.
                            Add(grpInfo.GrpID, grpInfo);
                            isChanged = true;
                        }

                        // The server may omit stocks for an empty group, leaving Stocks null;
                        // replacing it with an empty list keeps callers that read Count or
                        // Contains from failing.
                        if (GroupInfs[grpInfo.GrpID].Stocks == null)//该分组有，但是都没有股票时，种Stks可能为空
                        {
                            GroupInfs[grpInfo.GrpID].Stocks = new List<string>();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the sync part way through: changes already made stay in the
                // cache, and the return value says whether any happened.
                Log.Logger.Error("自选股同步异常", ex);
            }
            return isChanged;
        }

        public bool UpdateGroupInfoFromSvr(string username, UserTypeEnum userType, string qsId)
        {
            // The group limits that UpdateGrpInfoFromSvr may report through ref are not needed
            // here; -1 only fills the ref slots, and the results are discarded.
            int maxGrpNum = -1, mGrpMaxStkNum = -1; 
            return UpdateGrpInfoFromSvr(username, userType, ref maxGrpNum, ref mGrpMaxStkNum, qsId, "");
        }

        #region 自选股排序

        /// <summary>
        /// 自选股排序
        /// </summary>
        /// <param name="request">请求自选股排序数据</param>
        /// <param name="waitOut">等待超时，p_WaitOut=0时表示不等待超时 </param>
        /// <returns></returns>
        public QueryStockOptionalSortValueResponse QueryStockOptionalSortValue(QueryStockOptionalSortValueRequest request, string serviceKey = "", int waitOut = 0)
        {
            // Asks the service for sort values of the user's codes. waitOut is passed to
            // TcpRequest, and 0 means no wait timeout.
            QueryStockOptionalSortValueResponse rsp = new QueryStockOptionalSortValueResponse();
            TcpSocketMsg req = new TcpSocketMsg();
            req.IsSubscribe = false;
            req.ServiceId = (short)5090;
            req.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            // Building the payload also sets request.Crc, so the log line below prints the CRC
            // that was sent.
            req.RequestContent = ConvertRequest5090ToBytes(request);
            req.RequestObject = request;

            if (Log.Logger.IsDebugEnabled)
                Log.Logger.Debug(string.Format("request 5090（自选股排序） SortFieldId:{0}, Crc:{1}", request.SortFieldId, request.Crc));
            TcpSocketMsg resp = TcpSocketManager.Instance.TcpRequest(req, (short)5090, ServiceTypeEnum.Stock, serviceKey, waitOut);
            // A reply with content updates the uploaded CRC, so the next request with the same
            // list can send just the CRC.
            if (resp != null && resp.ResponseContent != null && resp.ResponseContent.Length > 0)
            {
                rsp = ConvertTcpSocketMsgToQueryStockOptionalSortValueResponse(resp);
                stkOptLstUploadedCrc = rsp.Crc;

            }
            else
            {
                // A missing or empty reply returns null and leaves the uploaded CRC unchanged.
                rsp = null;
            }

            return rsp;
        }

        /// <summary>
        /// Payload layout: SortFieldId, then the CRC of the serialized code list, then either that
        /// list or a short 0 when the server already holds it.
        /// </summary>
        private byte[] ConvertRequest5090ToBytes(WelbeVel.DAL.Entity.StockOptional.QueryStockOptionalSortValueRequest request)
        {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.SortFieldId));

            byte[] stockCodeLst = TcpSocketHelper.ValueToBytes(request.StockCodeLst);
            // The CRC covers the list exactly as it would be sent, so any change in the codes or
            // their order gives a new CRC.
            byte[] crcBytes = Base.Encrypt.CrcHelper.Crc32(stockCodeLst, 0, stockCodeLst.Length);
            // BitConverter reads the first four CRC bytes in the machine's byte order; the result
            // is written back into the caller's request object.
            request.Crc = BitConverter.ToInt32(crcBytes, 0);

            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.Crc));

            // Example: the last reply returned CRC 7 and the list is unchanged, so the new CRC is
            // also 7 and only the short 0 follows. Any edit to the list, or
            // IsForceUploadStockCodeLst, sends the full list.
            if (request.Crc != stkOptLstUploadedCrc || request.IsForceUploadStockCodeLst)
            {
                if (Log.Logger.IsDebugEnabled)
                    Log.Logger.Debug(String.Format("request 5090（自选股上传列表）Crc:{0}, StockCodeLst:{1},", request.Crc, string.Join(",", request.StockCodeLst)));
                bytes.AddRange(TcpSocketHelper.ValueToBytes(request.StockCodeLst));
            }
            else
            {
                bytes.AddRange(TcpSocketHelper.ValueToBytes((short)0));// 如果不上传自选股列表时，这个值必需填0
            }

            return bytes.ToArray();
        }


        /// <summary>
        /// Reads the reply in order: SortFieldId, the CRC the server now holds, then the list of
        /// SortValue entries decoded with the field descriptors in rspValueNames. Nothing here
        /// catches read errors.
        /// </summary>
        public QueryStockOptionalSortValueResponse ConvertTcpSocketMsgToQueryStockOptionalSortValueResponse(TcpSocketMsg msg)
        {
            byte[] content = msg.ResponseContent;
            QueryStockOptionalSortValueResponse rsp = new QueryStockOptionalSortValueResponse();
            int pos = 0;
            List<string> rspValueNames = new List<string>() { "StockLabel", "Value|int64?" };
            rsp.SortFieldId = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
            rsp.Crc = TcpSocketHelper.BToInt(msg.ResponseContent, ref pos);
            rsp.Values = TcpSocketHelper.BToListObject<SortValue>(rspValueNames.ToArray(), msg.ResponseContent, ref pos);

            return rsp;
        }

        #endregion

    }
}
