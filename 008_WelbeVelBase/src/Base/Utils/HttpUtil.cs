/*
 * Sends blocking GET requests and JSON POST requests and returns the response body. Both public
 * methods build the request through Create, which sets the method, timeouts and headers. Both read
 * the result through ReadResponse. The POST writes its UTF-8 body in between.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace WelbeVel.Base.Utils
{
    /// <summary>
    /// HTTP请求，返回应答正文（UTF-8）。网络错误与非2xx应答以WebException抛出。
    /// </summary>
    public static class HttpUtil
    {
        public static string HttpGet(string url, int timeOut, Dictionary<string, string> headers = null)
        {
            var request = Create(url, "GET", timeOut, headers);
            return ReadResponse(request);
        }

        public static string HttpsPostAsJson(string url, string json, int timeOut, Dictionary<string, string> headers = null)
        {
            var request = Create(url, "POST", timeOut, headers);
            request.ContentType = "application/json;charset=UTF-8";
            // A null json is sent as an empty body rather than failing.
            byte[] body = Encoding.UTF8.GetBytes(json ?? "");
            // ContentLength has to be set before GetRequestStream is called. It counts bytes, not
            // characters, so multibyte text such as Chinese is measured correctly.
            request.ContentLength = body.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            return ReadResponse(request);
        }

        private static HttpWebRequest Create(string url, string method, int timeOut, Dictionary<string, string> headers)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            // timeOut is in milliseconds and bounds both getting the response and each read or
            // write on the stream.
            request.Timeout = timeOut;
            request.ReadWriteTimeout = timeOut;
            if (headers != null)
            {
                foreach (var header in headers)
                    request.Headers[header.Key] = header.Value;
            }
            return request;
        }

        private static string ReadResponse(HttpWebRequest request)
        {
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
