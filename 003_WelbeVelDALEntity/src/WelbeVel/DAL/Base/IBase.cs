/*
 * Base service contract. It reads the service's business date-time, uploads a first-login log to a
 * given URL with a timeout, and downloads a market data file.
 */
using WelbeVel.DAL.Entity;
using System;

namespace WelbeVel.DAL.Base
{
    public interface IBase
    {
        /// <summary>
        /// The result is nullable, so callers must handle the case where no date is returned.
        /// </summary>
        DateTime? GetServiceBusinessDateTime(string serviceKey = "");

        string UploadUserEveryDayFirstLoginLogBRIVIFEN(string url, UploadUserEveryDayFirstLoginLogBRIVIFENRequest request, int requestTimeOut);

        DownloadMarketDataFileResponse DownloadMarketDataFile(DownloadMarketDataFileRequest request, string serviceKey = "", int waitOut = 0);
    }
}
