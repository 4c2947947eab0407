/*
 * Format checks built on IPAddress and Uri parsing. Each one returns false for null or empty input
 * instead of throwing.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace WelbeVel.Base
{
    /// <summary>
    /// 数据格式校验。
    /// </summary>
    public static class DataChecker
    {
        public static bool IsIPv4(string value)
        {
            return !string.IsNullOrEmpty(value) && value.Split('.').Length == 4
                && IPAddress.TryParse(value, out IPAddress address) && address.AddressFamily == AddressFamily.InterNetwork;
        }

        public static bool IsIPv6(string value)
        {
            return !string.IsNullOrEmpty(value)
                && IPAddress.TryParse(value, out IPAddress address) && address.AddressFamily == AddressFamily.InterNetworkV6;
        }

        /// <summary>
        /// http、https和file地址都算有效地址。
        /// </summary>
        public static bool CheckUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return false;
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                return url.Length > "file://".Length;
            return Uri.TryCreate(url, UriKind.Absolute, out Uri uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }
}
