/*
 * Aliased members share values, so a status compared with Success also matches Connected. A switch
 * cannot list both aliases as separate cases.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 连接状态。Success与Connected同值：建立会话返回Connected，调用方按Success判断；
    /// Disconnected与disconnected是同一状态的两种写法。
    /// </summary>
    public enum ConnectStatusEnum
    {
        NoConnect = 0,
        Connected = 1,
        Success = Connected,
        disconnected = 2,
        Disconnected = disconnected,
        ConnectException = 3,
        SocketException = 4
    }
}
