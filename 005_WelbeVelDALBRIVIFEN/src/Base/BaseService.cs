/*
 * Fetches the server's business time and downloads market-data files over a shared TCP request
 * manager, and uploads a user's first-login-of-the-day log over HTTPS. Each TCP call builds an
 * uncompressed, unencrypted, non-subscription message with a service id and sends it through
 * TcpSocketManager.Instance on the Trade service type. A non-empty response goes to a private
 * converter that reads fields in sequence with a running index. The time query catches and logs
 * failures and returns null, while the file download has no catch, so its errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WelbeVel.DAL.Entity;
using WelbeVel.Base.Utils;
using WelbeVel.Base.Helpers;
using WelbeVel.Base;
using WelbeVel.Base.Encrypt;
using WelbeVel.Base.Archive;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.Model;
using WelbeVel.DAL.BRIVIFEN.Entity;
using WelbeVel.Base.Log;
using System.Text;

namespace WelbeVel.DAL.BRIVIFEN.Base
{
    public class BaseService : DALServiceBase, DAL.Base.IBase
    {
        #region 2963服务器时间

        /// <summary>
        /// 2963服务器时间
        /// </summary>
        public DateTime? GetServiceBusinessDateTime(string serviceKey = "")
        {
            // Stays null unless a non-empty response arrives and converts; any exception along the
            // way also leaves it null.
            DateTime? time = null;
            try
            {
                TcpSocketMsg msg = new TcpSocketMsg();
                msg.IsSubscribe = false;
                msg.ServiceId = 2963;
                msg.MsgAttrs = 0;  //CompressMode:压缩算法(0无压缩);CryptAlg：加密算法（0无加密）
                msg.RequestContent = null;

                TcpSocketMsg response = TcpSocketManager.Instance.TcpRequest(msg, 2963, ServiceTypeEnum.Trade, serviceKey, 3000);
                if (response != null && response.ResponseContent != null && response.ResponseContent.Length > 0)
                {
                    Tcp2963Response rsp = ConvertTcpSocketMsgToTcp2963Response(response);
                    if (rsp != null)
                    {
                        // Fields are joined without zero padding, so month 3 and minute 5 appear
                        // as "-3-" and ":5:"; the result is whatever DataConvert.ParseDateTime
                        // makes of that text.
                        time = DataConvert.ParseDateTime($"{rsp.RspYear}-{rsp.RspMonth}-{rsp.RspDay} {rsp.RspHour}:{rsp.RspMinute}:{rsp.RspSecond}");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("【2963】: Fail :", ex);
            }
            return time;
        }

        private Tcp2963Response ConvertTcpSocketMsgToTcp2963Response(TcpSocketMsg msg)
        {
            _ = msg.ResponseContent;
            Tcp2963Response response = new Tcp2963Response();

            // Each read advances index by what it consumed, so the reads must follow the response
            // layout: a short year, then month, day, hour, minute and second as single bytes.
            int index = 0;
            TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            response.RspYear = TcpSocketHelper.BToShort(msg.ResponseContent, ref index);
            response.RspMonth = TcpSocketHelper.BToByte(msg.ResponseContent, ref index);
            response.RspDay = TcpSocketHelper.BToByte(msg.ResponseContent, ref index);
            response.RspHour = TcpSocketHelper.BToByte(msg.ResponseContent, ref index);
            response.RspMinute = TcpSocketHelper.BToByte(msg.ResponseContent, ref index);
            response.RspSecond = TcpSocketHelper.BToByte(msg.ResponseContent, ref index);
            return response;
        }
        #endregion

        #region 用户行为日志上传

        /// <summary>
        /// 用户每日首次登录日志上传
        /// </summary>
        /// <param name="request"></param>
        /// <param name="requestTimeOut"></param>
        /// <returns></returns>
        public string UploadUserEveryDayFirstLoginLogBRIVIFEN(string url, UploadUserEveryDayFirstLoginLogBRIVIFENRequest request, int requestTimeOut)
        {
            var json = "";
            try
            {
                // The request is serialised to JSON and AES-encrypted with a fixed key, then
                // placed under "param" beside the platform value, and that wrapper is serialised
                // again as the post body.
                var param = AesEncrypt.Encrypt(NewtonJsonHelper.ToJson(request), WelbeVel.Common.Constant.UserLogUploadAesKey);
                var data = new Dictionary<string, string>
                {
                    { "param", param },
                    { "platform", WelbeVel.Common.Constant.UserLogUploadPlatform }
                };
                var dataJson = NewtonJsonHelper.ToJson(data);
                if (Logger.IsDebugEnabled)
                    Logger.Debug($"------>>UploadUserEveryDayFirstLoginLog: {dataJson}");
                json = HttpUtil.HttpsPostAsJson(url, dataJson, requestTimeOut);
                if (!string.IsNullOrEmpty(json))
                    Logger.Error($"------>>UploadUserEveryDayFirstLoginLog is Error : {dataJson}");
            }
            catch (Exception ex)
            {
                Logger.Error($"------>>UploadUserEveryDayFirstLoginLog失败:{ex.Message}");
            }
            // Returns the raw response body, or an empty string when serialising, encryption or
            // the post throws.
            return json;
        }
        #endregion

        #region 下载行情文件
        public DownloadMarketDataFileResponse DownloadMarketDataFile(DownloadMarketDataFileRequest request, string serviceKey = "", int waitOut = 0)
        {
            DownloadMarketDataFileResponse response = null;

            TcpSocketMsg msg = new TcpSocketMsg();
            msg.IsSubscribe = false;
            msg.ServiceId = 3200;
            msg.MsgAttrs = 0;  //CompressMode:压缩算法(0无压缩);CryptAlg：加密算法（0无加密）
            // The request body is the crc followed by the filename, each in the byte form
            // TcpSocketHelper.ValueToBytes produces, so that order must match what service 3200
            // expects.
            msg.RequestContent = ConvertRequest3200ToBytes(request);

            TcpSocketMsg result = TcpSocketManager.Instance.TcpRequest(msg, 3200, ServiceTypeEnum.Trade, serviceKey, 3000);
            // A missing or empty response yields null; errors while sending or parsing are not
            // caught here and propagate.
            if (result != null && result.ResponseContent != null && result.ResponseContent.Length > 0)
            {
                response = ConvertTcpSocketMsgTo3200Response(result);
            }
            return response;
        }

        /// <summary>
        /// 请求的参数转换为字节数组
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private byte[] ConvertRequest3200ToBytes(DownloadMarketDataFileRequest request)
        {
            List<byte> buffer = new List<byte>();
            buffer.AddRange(TcpSocketHelper.ValueToBytes(request.crc));
            buffer.AddRange(TcpSocketHelper.ValueToBytes(request.filename));
            return buffer.ToArray();
        }

        /// <summary>
        /// 响应的参数转换为实体类
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private DownloadMarketDataFileResponse ConvertTcpSocketMsgTo3200Response(TcpSocketMsg msg)
        {
            byte[] bytes = msg.ResponseContent;
            DownloadMarketDataFileResponse response = new DownloadMarketDataFileResponse();
            int index = 0;
            TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            // Reading starts at offset 2, so the first two bytes are skipped, and then the crc and
            // the file length are read as ints.
            index = 2;
            response.Crc = TcpSocketHelper.BToInt(msg.ResponseContent, ref index);
            response.FileLength = TcpSocketHelper.BToInt(msg.ResponseContent, ref index);

            //解压缩 
            {
                // The compressed payload is everything from offset 10 on; a response shorter than
                // 10 bytes gives a negative size, and this allocation throws.
                byte[] dataBytes = new byte[bytes.Length - 10];
                Array.Copy(bytes, 10, dataBytes, 0, (bytes.Length - 10));
                // Only the first FileLength bytes of the decompressed data are decoded as UTF-8;
                // if FileLength exceeds the decompressed length, GetString throws.
                response.FileContent = Encoding.UTF8.GetString(GZipCompressHelper.Decompress(dataBytes), 0, response.FileLength);
            }
            return response;
        }
        #endregion
    }
}
