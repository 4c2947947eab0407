/*
 * Tracks a request from creation to outcome; values do not follow progress, as partial response
 * (3) comes after Complete (2).
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 请求状态。Complete与RequestResponsed同值：应答收齐即完成。
    /// </summary>
    public enum RequestStatusEnum
    {
        RequestCreated = 0,
        RequestSend = 1,
        RequestResponsed = 2,
        Complete = RequestResponsed,
        RequestPartResponsed = 3,
        RequestTimeOut = 4,
        RequestLostConnect = 5,
        NetworkError = 6,
        NotFound = 7
    }
}
