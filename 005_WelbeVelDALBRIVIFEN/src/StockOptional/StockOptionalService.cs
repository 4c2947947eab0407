/*
 * Sends a user's stock-group operations to a remote service as TCP requests and turns each reply
 * into a typed response object. Every request-sending method follows the same path. It puts its
 * arguments into a string-keyed dictionary and serializes that to JSON inside a
 * StockOptionalSubMsg carrying its own SubTypeId, from 101 to 110. StockOptionalSubMsgToByte
 * encodes that sub-message to bytes, which are wrapped in a TcpSocketMsg with ServiceId 3021 and
 * sent through the TcpSocketManager singleton on the quote service. A reply with a body goes
 * through ConvertTcpSocketMsgToSubMsgResponseJson, which keeps only the JSON payload, and that
 * text is deserialized into the method's response type.
 */
using Caliburn.Micro;
using WelbeVel.Common;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.StockOptional;
using WelbeVel.Model;
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.StockOptional
{
    using Base = WelbeVel.Base;
    public partial class StockOptionalService : DALServiceBase, IStockOptional
    {
        /// <summary>
        /// Static, so any value stored here is shared by every StockOptionalService instance
        /// instead of being kept per instance.
        /// </summary>
        private static UserTypeEnum userType;

        /// <summary>
        /// 自选股子协议报文组装
        /// </summary>
        /// <param name="subMsg">子协议模型</param>
        /// <returns>待发送的消息</returns>
        private static byte[] StockOptionalSubMsgToByte(StockOptionalSubMsg subMsg)
        {
            // A list is used so the byte pieces, whose lengths come from the helper, can be
            // appended in turn before ToArray produces the final buffer.
            List<byte> result = new List<byte>();
            try
            {
                // Bytes go out in a fixed order that the reply decoder below mirrors: one leading
                // byte, SubTypeId, SubAttrs, then DataJson. For a group query that is 2, then the
                // encoding of 101, then of 0, then the JSON text. The leading value is fixed here
                // and is not taken from subMsg.
                result.Add(2);
                // The numeric fields are encoded by TcpSocketHelper.ValueToBytes, and the decoder
                // reads the matching reply fields back with BToShort.
                result.AddRange(TcpSocketHelper.ValueToBytes(subMsg.SubTypeId));
                result.AddRange(TcpSocketHelper.ValueToBytes(subMsg.SubAttrs));
                // The JSON payload is written last, so its length never moves the position of the
                // fields before it.
                result.AddRange(TcpSocketHelper.ValueToBytes(subMsg.DataJson));
            }
            catch (Exception)
            {
                // Any encoding failure is rethrown as a plain Exception with a fixed message and
                // no inner exception. Because every caller runs this inside its TcpSocketMsg
                // initializer, the public method throws before anything is sent.
                throw new Exception("自选股子报文组装失败");
            }
            return result.ToArray();
        }

        /// <summary>
        /// Decodes a reply body laid out like the request and returns only its JSON text. The flag,
        /// sub-type and attribute values are read into a local object that is discarded, so those
        /// reads serve only to move the cursor to the payload.
        /// </summary>
        private static string ConvertTcpSocketMsgToSubMsgResponseJson(TcpSocketMsg msg)
        {
            StockOptionalSubMsg result = new StockOptionalSubMsg();
            // Shared read cursor. Each BTo call takes it by ref and advances it past what it read,
            // so the four reads must keep this order.
            int index = 0;
            try
            {
                // Every caller shown checks ResponseContent for null before calling. A null msg or
                // body would still end in the catch below rather than escape.
                result.RspFlag = TcpSocketHelper.BToByte(msg.ResponseContent, ref index);
                result.SubTypeId = TcpSocketHelper.BToShort(msg.ResponseContent, ref index);
                result.SubAttrs = TcpSocketHelper.BToShort(msg.ResponseContent, ref index);
                // Read last, mirroring the request, where DataJson follows SubAttrs.
                result.DataJson = TcpSocketHelper.BToString(msg.ResponseContent, ref index, false);
            }
            catch (Exception)
            {
                // A decoding failure gives an empty string instead of an exception, so the
                // caller's deserialize step then runs on empty text.
                result.DataJson = "";
            }
            return result.DataJson;
        }

        public void InitUserStockOptionalGroups(string username, UserTypeEnum _userType, string LocalGroupInfJson, ref int maxGrpNum, ref int mGrpMaxStkNum, string qsId, string serviceKey = "")
        {

        }

        /// <summary>
        /// 获取用户自选股列表
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="qsId">券商id</param>
        /// <param name="serviceKey">通讯地址</param>
        /// <returns>自选股信息</returns>
        public QueryUserStockOptionalGroupsResponse QueryUserStockOptionalGroups(string username, string qsId, string serviceKey = "")
        {
            // The dictionary keys are sent verbatim as JSON property names, so their spelling is
            // part of the request format. This request carries only the user name.
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("userName", username);

            // This pre-built empty response is what the caller gets when no reply, or a reply
            // without a body, comes back.
            QueryUserStockOptionalGroupsResponse result = new QueryUserStockOptionalGroupsResponse();
            // SubTypeId 101 is, apart from the JSON, the only part of this sub-message that
            // differs from the other methods, which use 102 to 110. SubAttrs is 0 in all of them.
            StockOptionalSubMsg subMsg = new StockOptionalSubMsg()
            {
                SubTypeId = 101,
                SubAttrs = 0,
                DataJson = Base.Helpers.NewtonJsonHelper.ToJson(args)
            };

            // RequestContent is the encoded form of subMsg and RequestObject is the object itself,
            // so both describe the same request. MsgAttrs comes from a default MsgAttrModel.
            TcpSocketMsg msg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 3021,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = StockOptionalSubMsgToByte(subMsg),
                RequestObject = subMsg
            };
            // The shared TcpSocketManager returns the reply message directly. 3021 is passed both
            // as ServiceId and as an argument, and serviceKey is forwarded unchanged.
            TcpSocketMsg resultMsg = TcpSocketManager.Instance.TcpRequest(msg, 3021, ServiceTypeEnum.QuoteService, serviceKey);
            // A null reply or null body leaves the empty response in place instead of throwing.
            if (resultMsg != null && resultMsg.ResponseContent != null)
            {
                // This takes two steps: the converter strips the binary header fields, and the
                // JSON helper maps the remaining payload onto the response type.
                result = Base.Helpers.NewtonJsonHelper.ToObject<QueryUserStockOptionalGroupsResponse>(ConvertTcpSocketMsgToSubMsgResponseJson(resultMsg));
            }
            return result;
        }

        /// <summary>
        /// 增加自选股组
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpName">新创建的分组名</param>
        /// <param name="qsId">券商id</param>
        /// <param name="serviceKey">通讯地址</param>
        /// <returns>请求结果</returns>
        public CreateUserStockOptionalGroupResponse CreateUserStockOptionalGroup(string username, string grpName, string qsId, string serviceKey = "")
        {
            // The new group name is passed as given. This method does no check for empty or
            // duplicate names.
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("userName", username);
            args.Add("grpName", grpName);
            CreateUserStockOptionalGroupResponse result = new CreateUserStockOptionalGroupResponse();
            // Uses SubTypeId 102. Everything after this matches the query path above.
            StockOptionalSubMsg subMsg = new StockOptionalSubMsg()
            {
                SubTypeId = 102,
                SubAttrs = 0,
                DataJson = Base.Helpers.NewtonJsonHelper.ToJson(args)
            };

            TcpSocketMsg msg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 3021,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = StockOptionalSubMsgToByte(subMsg),
                RequestObject = subMsg
            };
            TcpSocketMsg resultMsg = TcpSocketManager.Instance.TcpRequest(msg, 3021, ServiceTypeEnum.QuoteService, serviceKey);
            if (resultMsg != null && resultMsg.ResponseContent != null)
            {
                result = Base.Helpers.NewtonJsonHelper.ToObject<CreateUserStockOptionalGroupResponse>(ConvertTcpSocketMsgToSubMsgResponseJson(resultMsg));
            }
            return result;
        }

        /// <summary>
        /// 删除自选股组
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpID">待删除分组编码</param>
        /// <param name="qsId">券商id</param>
        /// <param name="serviceKey">通讯地址</param>
        /// <returns>请求结果</returns>
        public DeleteUserStockOptionalGroupResponse DeleteUserStockOptionalGroup(string username, long grpID, string qsId, string serviceKey = "")
        {
            // grpID is a long boxed into the dictionary, so the JSON helper receives a number
            // rather than text.
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("userName", username);
            args.Add("grpID", grpID);
            DeleteUserStockOptionalGroupResponse result = new DeleteUserStockOptionalGroupResponse();
            // Uses SubTypeId 103.
            StockOptionalSubMsg subMsg = new StockOptionalSubMsg()
            {
                SubTypeId = 103,
                SubAttrs = 0,
                DataJson = Base.Helpers.NewtonJsonHelper.ToJson(args)
            };

            TcpSocketMsg msg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 3021,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = StockOptionalSubMsgToByte(subMsg),
                RequestObject = subMsg
            };
            TcpSocketMsg resultMsg = TcpSocketManager.Instance.TcpRequest(msg, 3021, ServiceTypeEnum.QuoteService, serviceKey);
            if (resultMsg != null && resultMsg.ResponseContent != null)
            {
                result = Base.Helpers.NewtonJsonHelper.ToObject<DeleteUserStockOptionalGroupResponse>(ConvertTcpSocketMsgToSubMsgResponseJson(resultMsg));
            }
            return result;
        }

        /// <summary>
        /// 重命名自选股组名称
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpID">自选股组ID</param>
        /// <param name="grpNewName">重命名的自组名</param>
        /// <param name="qsId">券商id</param>
        /// <param name="serviceKey">通讯地址</param>
        /// <returns>请求结果</returns>
        public ReNameUserStockOptionalGroupResponse ReNameUserStockOptionalGroup(string username, long grpID, string grpNewName, string qsId, string serviceKey = "")
        {
            // The group is identified by grpID, so only the new name travels with it, not the old
            // one.
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("userName", username);
            args.Add("grpID", grpID);
            args.Add("grpNewName", grpNewName);
            ReNameUserStockOptionalGroupResponse result = new ReNameUserStockOptionalGroupResponse();
            // Uses SubTypeId 104.
            StockOptionalSubMsg subMsg = new StockOptionalSubMsg()
            {
                SubTypeId = 104,
                SubAttrs = 0,
                DataJson = Base.Helpers.NewtonJsonHelper.ToJson(args)
            };

            TcpSocketMsg msg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 3021,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = StockOptionalSubMsgToByte(subMsg),
                RequestObject = subMsg
            };
            TcpSocketMsg resultMsg = TcpSocketManager.Instance.TcpRequest(msg, 3021, ServiceTypeEnum.QuoteService, serviceKey);
            if (resultMsg != null && resultMsg.ResponseContent != null)
            {
                result = Base.Helpers.NewtonJsonHelper.ToObject<ReNameUserStockOptionalGroupResponse>(ConvertTcpSocketMsgToSubMsgResponseJson(resultMsg));
            }
            return result;
        }

        /// <summary>
        /// 自选股组排序
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpsInfo">待排序的上传列表</param>
        /// <param name="qsId">券商id</param>
        /// <param name="serviceKey">通讯地址</param>
        /// <returns>请求结果</returns>
        public SortUserStockOptionalGroupResponse SortUserStockOptionalGroup(string username, List<StockOptGroupModel> grpsInfo, string qsId, string serviceKey = "")
        {
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("userName", username);
            // The list object itself is stored, so each StockOptGroupModel is serialized in list
            // order. That order is the arrangement the request carries.
            args.Add("grpsInfo", grpsInfo);
            SortUserStockOptionalGroupResponse result = new SortUserStockOptionalGroupResponse();
            // Uses SubTypeId 105.
            StockOptionalSubMsg subMsg = new StockOptionalSubMsg()
            {
                SubTypeId = 105,
                SubAttrs = 0,
                DataJson = Base.Helpers.NewtonJsonHelper.ToJson(args)
            };

            TcpSocketMsg msg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 3021,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = StockOptionalSubMsgToByte(subMsg),
                RequestObject = subMsg
            };
            TcpSocketMsg resultMsg = TcpSocketManager.Instance.TcpRequest(msg, 3021, ServiceTypeEnum.QuoteService, serviceKey);
            if (resultMsg != null && resultMsg.ResponseContent != null)
            {
                result = Base.Helpers.NewtonJsonHelper.ToObject<SortUserStockOptionalGroupResponse>(ConvertTcpSocketMsgToSubMsgResponseJson(resultMsg));
            }
            return result;
        }

        /// <summary>
        /// 自选股组增加个股
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpsID">增加的自选股组ID</param>
        /// <param name="stksCode">增加的个股</param>
        /// <param name="qsId">券商id</param>
        /// <param name="serviceKey">通讯地址</param>
        /// <returns>请求结果</returns>
        public AddStockOptionalStksResponse AddStockOptionalStks(string username, List<long> grpsID, List<string> stksCode, string qsId, string serviceKey = "")
        {
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("userName", username);
            // Both lists go out whole in one message. For example, two group ids and three codes
            // produce a single request holding two numbers and three strings.
            args.Add("grpsID", grpsID);
            args.Add("stksCode", stksCode);

            AddStockOptionalStksResponse result = new AddStockOptionalStksResponse();
            // Uses SubTypeId 106.
            StockOptionalSubMsg subMsg = new StockOptionalSubMsg()
            {
                SubTypeId = 106,
                SubAttrs = 0,
                DataJson = Base.Helpers.NewtonJsonHelper.ToJson(args)
            };

            TcpSocketMsg msg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 3021,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = StockOptionalSubMsgToByte(subMsg),
                RequestObject = subMsg
            };
            TcpSocketMsg resultMsg = TcpSocketManager.Instance.TcpRequest(msg, 3021, ServiceTypeEnum.QuoteService, serviceKey);
            if (resultMsg != null && resultMsg.ResponseContent != null)
            {
                result = Base.Helpers.NewtonJsonHelper.ToObject<AddStockOptionalStksResponse>(ConvertTcpSocketMsgToSubMsgResponseJson(resultMsg));
            }
            return result;
        }

        /// <summary>
        /// 自选股组删除个股
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpsID">被修改的自选股组ID</param>
        /// <param name="stksCode">被删除的个股</param>
        /// <param name="qsId">券商id</param>
        /// <param name="serviceKey">通讯地址</param>
        /// <returns>请求结果</returns>
        public RemoveStockOptionalStksResponse RemoveStockOptionalStks(string username, List<long> grpsID, List<string> stksCode, string qsId, string serviceKey = "")
        {
            // Same argument keys as AddStockOptionalStks. Only the SubTypeId, 107, and the
            // response type differ, so a change to these key names affects both methods alike.
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("userName", username);
            args.Add("grpsID", grpsID);
            args.Add("stksCode", stksCode);
            RemoveStockOptionalStksResponse result = new RemoveStockOptionalStksResponse();
            // Uses SubTypeId 107.
            StockOptionalSubMsg subMsg = new StockOptionalSubMsg()
            {
                SubTypeId = 107,
                SubAttrs = 0,
                DataJson = Base.Helpers.NewtonJsonHelper.ToJson(args)
            };

            TcpSocketMsg msg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 3021,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = StockOptionalSubMsgToByte(subMsg),
                RequestObject = subMsg
            };
            TcpSocketMsg resultMsg = TcpSocketManager.Instance.TcpRequest(msg, 3021, ServiceTypeEnum.QuoteService, serviceKey);
            if (resultMsg != null && resultMsg.ResponseContent != null)
            {
                result = Base.Helpers.NewtonJsonHelper.ToObject<RemoveStockOptionalStksResponse>(ConvertTcpSocketMsgToSubMsgResponseJson(resultMsg));
            }
            return result;
        }

        /// <summary>
        /// 自选股组个股置顶
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpID">被置顶的自选股组ID</param>
        /// <param name="stksCode">置顶的个股列表，伪数组</param>
        /// <param name="setTop">0 取消置顶 1 置顶 2 置顶</param>
        /// <param name="qsId">券商id</param>
        /// <param name="serviceKey">通讯地址</param>
        /// <returns>请求结果</returns>
        public SetTopStockOptionalResponse SetTopStockOptional(string username, long grpID, List<string> stksCode, int setTop, string qsId, string serviceKey = "")
        {
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("userName", username);
            args.Add("grpID", grpID);
            args.Add("stksCode", stksCode);
            // The setTop parameter is sent under the key top, not setTop, and the int passes
            // through unchanged. For example, 1 becomes "top":1 in the payload.
            args.Add("top", setTop);

            SetTopStockOptionalResponse result = new SetTopStockOptionalResponse();
            // Uses SubTypeId 108.
            StockOptionalSubMsg subMsg = new StockOptionalSubMsg()
            {
                SubTypeId = 108,
                SubAttrs = 0,
                DataJson = Base.Helpers.NewtonJsonHelper.ToJson(args)
            };

            TcpSocketMsg msg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 3021,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = StockOptionalSubMsgToByte(subMsg),
                RequestObject = subMsg
            };
            TcpSocketMsg resultMsg = TcpSocketManager.Instance.TcpRequest(msg, 3021, ServiceTypeEnum.QuoteService, serviceKey);
            if (resultMsg != null && resultMsg.ResponseContent != null)
            {
                result = Base.Helpers.NewtonJsonHelper.ToObject<SetTopStockOptionalResponse>(ConvertTcpSocketMsgToSubMsgResponseJson(resultMsg));
            }
            return result;
        }

        /// <summary>
        /// 自选股组个股排序
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpID">普通自选股组ID</param>
        /// <param name="grpStksInfo">排序后的个股列表</param>
        /// <param name="qsId">券商id</param>
        /// <param name="serviceKey">通讯地址</param>
        /// <returns>请求结果</returns>
        public SortStockOptionalResponse SortStockOptional(string username, long grpID, List<StockOptionalGroupStksItem> grpStksInfo, string qsId, string serviceKey = "")
        {
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("userName", username);
            args.Add("grpID", grpID);
            // grpStksInfo is serialized in list order as StockOptionalGroupStksItem objects, so
            // the list order is what the request carries for group grpID.
            args.Add("grpStksInfo", grpStksInfo);
            SortStockOptionalResponse result = new SortStockOptionalResponse();
            // Uses SubTypeId 109.
            StockOptionalSubMsg subMsg = new StockOptionalSubMsg()
            {
                SubTypeId = 109,
                SubAttrs = 0,
                DataJson = Base.Helpers.NewtonJsonHelper.ToJson(args)
            };

            TcpSocketMsg msg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 3021,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = StockOptionalSubMsgToByte(subMsg),
                RequestObject = subMsg
            };
            TcpSocketMsg resultMsg = TcpSocketManager.Instance.TcpRequest(msg, 3021, ServiceTypeEnum.QuoteService, serviceKey);
            if (resultMsg != null && resultMsg.ResponseContent != null)
            {
                result = Base.Helpers.NewtonJsonHelper.ToObject<SortStockOptionalResponse>(ConvertTcpSocketMsgToSubMsgResponseJson(resultMsg));
            }
            return result;
        }

        /// <summary>
        /// 查询自选股组中的个股
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="grpID">自选股组ID</param>
        /// <param name="qsId">券商id</param>
        /// <param name="serviceKey">通讯地址</param>
        /// <returns>请求结果</returns>
        public QueryStockOptionalStksResponse QueryStockOptionalStks(string username, long grpID, string qsId, string serviceKey = "")
        {
            Dictionary<string, object> args = new Dictionary<string, object>();
            args.Add("userName", username);
            // The group is selected by userName plus grpID. The stocks come back only inside the
            // JSON payload and are read through QueryStockOptionalStksResponse.
            args.Add("grpID", grpID);

            QueryStockOptionalStksResponse result = new QueryStockOptionalStksResponse();
            // Uses SubTypeId 110, the highest of the sub-types used in this class.
            StockOptionalSubMsg subMsg = new StockOptionalSubMsg()
            {
                SubTypeId = 110,
                SubAttrs = 0,
                DataJson = Base.Helpers.NewtonJsonHelper.ToJson(args)
            };

            TcpSocketMsg msg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 3021,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = StockOptionalSubMsgToByte(subMsg),
                RequestObject = subMsg
            };

            TcpSocketMsg resultMsg = TcpSocketManager.Instance.TcpRequest(msg, 3021, ServiceTypeEnum.QuoteService, serviceKey);
            // As in every other request method here, a missing reply or body returns the empty
            // response built above.
            if (resultMsg != null && resultMsg.ResponseContent != null)
            {
                result = Base.Helpers.NewtonJsonHelper.ToObject<QueryStockOptionalStksResponse>(ConvertTcpSocketMsgToSubMsgResponseJson(resultMsg));
            }
            return result;
        }
    }
}
