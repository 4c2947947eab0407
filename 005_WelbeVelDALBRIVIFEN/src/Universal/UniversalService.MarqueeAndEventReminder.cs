/*
 * Two unrelated remote calls on UniversalService. GetMarqueeDetail posts a signed JSON request
 * over HTTPS and returns the parsed reply. QueryStockEventReminder wraps a JSON query in a binary
 * sub-message, sends it as service 3017 over the market TCP session for serviceKey, and maps the
 * JSON in the reply. The byte builder and the reply parser read and write the same field order: a
 * leading byte, a sub-type short, an attributes short, then a JSON string.
 */
using WelbeVel.Base;
using WelbeVel.Base.Encrypt;
using WelbeVel.Base.Helpers;
using WelbeVel.Base.Log;
using WelbeVel.Base.Utils;
using WelbeVel.Common;
using WelbeVel.Core;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.BRIVIFEN.Entity;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Universal;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WelbeVel.DAL.BRIVIFEN.Universal
{
	public partial class UniversalService : DALServiceBase, IUniversal
	{
		/// <summary>
		/// Maps quote field names to bit flags. Several fields share one flag, for example
		/// HighPrice and LowPrice both use 2048, and each order-book level (price and volume on
		/// both sides) uses a single flag per level.
		/// </summary>
		private static readonly Dictionary<string, int> SubscribeFieldAttnDic = new Dictionary<string, int>
		{
			{ "StockName", 1 },
			{ "StockType", 2 },
			{ "PriceDigit", 2 },
			{ "VolUnit", 4 },
			{ "FloatIssued", 8 },
			{ "TotalIssued", 16 },
			{ "LastClosePrice", 32 },
			{ "AdvStopPrice", 64 },
			{ "DecStopPrice", 64 },
			{ "LastSettlementPrice", 128 },
			{ "AfterHoursVolOrLastPosition", 256 },
			{ "DynamicDataTime", 512 },
			{ "OpenPrice", 1024 },
			{ "HighPrice", 2048 },
			{ "LowPrice", 2048 },
			{ "NewPrice", 4096 },
			{ "AveragePrice", 8192 },
			{ "Volume", 16384 },
			{ "NewTickVol", 32768 },
			{ "Amount", 65536 },
			{ "InnerVol", 131072 },
			{ "AfterHoursPriceOrPosition", 262144 },
			{ "SettlePrice", 524288 },
			{ "SellPrice1", 1048576 },
			{ "BuyPrice1", 1048576 },
			{ "SellVol1", 1048576 },
			{ "BuyVol1", 1048576 },
			{ "SellPrice2", 2097152 },
			{ "BuyPrice2", 2097152 },
			{ "SellVol2", 2097152 },
			{ "BuyVol2", 2097152 },
			{ "SellPrice3", 4194304 },
			{ "BuyPrice3", 4194304 },
			{ "SellVol3", 4194304 },
			{ "BuyVol3", 4194304 },
			{ "SellPrice4", 8388608 },
			{ "BuyPrice4", 8388608 },
			{ "SellVol4", 8388608 },
			{ "BuyVol4", 8388608 },
			{ "SellPrice5", 16777216 },
			{ "BuyPrice5", 16777216 },
			{ "SellVol5", 16777216 },
			{ "BuyVol5", 16777216 },
			{ "VolPercentage", 33554432 },
			{ "RaisingSpeed", 67108864 },
			{ "TurnoverRate", 134217728 },
			{ "Amplitude", 268435456 },
			{ "ThisYearRoseRate", 536870912 },
			{ "Rose7Day", 536870912 },
			{ "Rose30Day", 536870912 },
			{ "FlagMarginTrading", 1073741824 },
			{ "InformationLandminesTime", -1073741824 }
		};

		public HttpResponse<string> GetMarqueeDetail(string detailId)
		{
			HttpResponse<string> httpResponse = new HttpResponse<string>();
			string text = "";
			string text2 = "";
			string text3 = "";
			try
			{
				long timeStampTen = DataConvert.GetTimeStampTen(clientAppContext.BusinessTime);
				// The sign header is an MD5 over the nonce and timestamp, so the same timestamp
				// and nonce must also go into the JSON body below.
				text3 = EncryptHelper.Md5("nonce:123456,timestamp:" + timeStampTen + ",key:YOUR_SIGN_KEY");
				text = clientAppContext.ConfigService.GetString(ConfigKeys.SHELL_MARQUEE_DETAIL_URL);
				Dictionary<string, string> headers = new Dictionary<string, string>
				{
					{
						"sign",
						text3
					}
				};
				text2 = NewtonJsonHelper.ToJson(new Dictionary<string, string>
				{
					{
						"timestamp",
						timeStampTen.ToString()
					},
					{
						"nonce",
						"123456"
					},
					{
						"id",
						detailId
					}
				});
				// On any exception the method returns the default HttpResponse created above,
				// after logging the URL, sign and body.
				httpResponse = NewtonJsonHelper.ToObject<HttpResponse<string>>(HttpUtil.HttpsPostAsJson(text, text2, 20000, headers));
			}
			catch (Exception ex)
			{
				Logger.Error("请求跑马灯详情验证异常Url: " + text + " Sign：" + text3 + " Data：" + text2, ex);
			}
			return httpResponse;
		}

		private static byte[] StockEventSubMsgToByte(Tcp3017SubMsg subMsg)
		{
			List<byte> list = new List<byte>();
			try
			{
				// The leading byte sits where the reply carries RspFlag. It is followed by
				// SubTypeId, SubAttrs and DataJson in the order the server reads them.
				list.Add(2);
				list.AddRange(TcpSocketHelper.ValueToBytes(subMsg.SubTypeId));
				list.AddRange(TcpSocketHelper.ValueToBytes(subMsg.SubAttrs));
				list.AddRange(TcpSocketHelper.ValueToBytes(subMsg.DataJson));
				return list.ToArray();
			}
			catch (Exception)
			{
				// Any serialization failure is replaced by a generic exception, so the original
				// error is not passed on to callers.
				throw new Exception("大事提醒子报文组装失败");
			}
		}

		private static string ConvertTcpSocketMsgToSubMsgResponseJson(TcpSocketMsg msg)
		{
			_ = msg.ResponseContent;
			StockOptionalSubMsg stockOptionalSubMsg = new StockOptionalSubMsg();
			int pos = 0;
			try
			{
				stockOptionalSubMsg.RspFlag = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
				stockOptionalSubMsg.SubTypeId = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
				stockOptionalSubMsg.SubAttrs = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
				stockOptionalSubMsg.DataJson = TcpSocketHelper.BToString(msg.ResponseContent, ref pos);
				return stockOptionalSubMsg.DataJson;
			}
			catch (Exception)
			{
				stockOptionalSubMsg.DataJson = "";
				return stockOptionalSubMsg.DataJson;
			}
		}

		public QueryStockEventReminderResponse QueryStockEventReminder(string stockLabel, string serviceKey = "")
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			dictionary.Add("StkCode", stockLabel);
			dictionary.Add("Ver", "9.76");
			Dictionary<string, object> obj = dictionary;
			QueryStockEventReminderResponse queryStockEventReminderResponse = new QueryStockEventReminderResponse();
			Tcp3017SubMsg tcp3017SubMsg = new Tcp3017SubMsg();
			// Sub type 106 selects the event-reminder query carried inside service 3017.
			tcp3017SubMsg.SubTypeId = 106;
			tcp3017SubMsg.SubAttrs = 0;
			tcp3017SubMsg.DataJson = NewtonJsonHelper.ToJson(obj);
			Tcp3017SubMsg subMsg = tcp3017SubMsg;
			TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
			tcpSocketMsg.IsSubscribe = false;
			tcpSocketMsg.ServiceId = 3017;
			tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
			tcpSocketMsg.RequestContent = StockEventSubMsgToByte(subMsg);
			tcpSocketMsg.RequestObject = subMsg;
			// Goes over the MarketService session for serviceKey, so a market session must already
			// be connected under that key.
			TcpSocketMsg tcpSocketMsg2 = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, 3017, ServiceTypeEnum.MarketService, serviceKey);
			if (tcpSocketMsg2 != null && tcpSocketMsg2.ResponseContent != null)
			{
				// If there is no reply, or the JSON does not parse, the method returns the empty
				// response object with StockLabel and Datas both null.
				Tcp3017Response tcp3017Response = NewtonJsonHelper.ToObject<Tcp3017Response>(ConvertTcpSocketMsgToSubMsgResponseJson(tcpSocketMsg2));
				if (tcp3017Response != null)
				{
					queryStockEventReminderResponse.StockLabel = tcp3017Response.StkCode;
					if (tcp3017Response.Datas != null && tcp3017Response.Datas.Count > 0)
					{
						queryStockEventReminderResponse.StockLabel = tcp3017Response.StkCode;
						// Datas is only created when the reply has entries. An empty reply leaves
						// it null, and a reply with no Cats == 1 entries leaves it as an empty
						// list.
						queryStockEventReminderResponse.Datas = new List<WelbeVel.DAL.Entity.EventReminderData>();
						List<subType106Data> list = tcp3017Response.Datas.FindAll((subType106Data n) => n.Cats == 1);
						if (list != null && list.Count > 0)
						{
							foreach (subType106Data item in list)
							{
								queryStockEventReminderResponse.Datas.Add(Mapper.Map<subType106Data, WelbeVel.DAL.Entity.EventReminderData>(item));
								// Type and TypeName are copied by hand after the mapping into the
								// event-type fields of the newly added item.
								queryStockEventReminderResponse.Datas.Last().StockEventType = item.Type;
								queryStockEventReminderResponse.Datas.Last().StockEventTypeName = item.TypeName;
							}
						}
					}
				}
			}
			return queryStockEventReminderResponse;
		}
	}
}
