/*
 * Declares the trade module's contract as seen by the host: startup, window and page control,
 * quick orders returning Task<bool>, status and mode reporting in both directions, server
 * connection handling, theme and font propagation, and logout.
 */
using System;
using System.Threading.Tasks;
using WelbeVel.Model;
using WelbeVel.Model.Enums;

namespace WelbeVel.Core.Interface
{
    /// <summary>
    /// Signature of the OnTradeWindowClosed event; it carries no arguments.
    /// </summary>
    public delegate void TradeWindowClosedHandler();

    /// <summary>
    /// 交易服务（MEF契约名"TradeService"）：启动交易引擎、开关交易窗口、快速买卖、交易页面、
    /// 运行状态与模式、交易服务器连接状态。由启动过程调用InitTradeService。
    /// </summary>
    public interface ITradeService
    {
        bool IsIntegrateTradeMode { get; set; }

        bool IsBRIVIFENTradeMode { get; set; }

        event TradeWindowClosedHandler OnTradeWindowClosed;

        bool InitTradeService();

        Task<bool> OpenTradeWindow(object windowManager);

        void CloseTradeWindow(int closeType = 0);

        void TradeViewPageClosed();

        object GetTradeAccountView();

        Task<bool> EntrustFastBuy(string stockLabel, string stockName, string price, string volume, bool isSendPrice = false);

        Task<bool> EntrustFastSell(string stockLabel, string stockName, string price, string volume, bool isSendPrice = false);

        Task<bool> SubmitTradePage(int pageType, string data = "");

        bool IsTrade(string stockCode);

        /// <summary>
        /// Status and mode travel both ways: the Get methods read them, and the Changed methods
        /// push new values into the service.
        /// </summary>
        int GetTradeRunStatus();

        int GetTradeMode();

        void CurrentTradeRunStatusChanged(int status);

        void CurrentTradeModeChanged(int mode);

        ClientSessionStatus GetTradeServerInfo();

        void SetTradeServerConnectStatus();

        void ReConnectTradeServer();

        void CurrentThemeChanged(string themeName);

        void CurrentUserFontChanged(string fontName, int fontSize);

        bool UserLogOut();

        void TradeStartModule();

        bool FreeBRIVIFENTrade();

        /// <summary>
        /// Receives the raw uint and two pointer values of a BRIVIFEN trade message.
        /// </summary>
        void DoReceivedBRIVIFENTradeMsg(uint dwData, IntPtr lParam, IntPtr wParam);

        void SetTradeWindowStatus(BrivifenTradeWindowStatusEnum winStatus);

        /// <summary>
        /// Both verification calls return an int and report an error code and a tip string through
        /// out parameters.
        /// </summary>
        int MobileRegister(string szMobile, int nSendType, out int nError, out string szTipStr);

        int PasswordVerify(string szMobile, string szCommPassWord, out int nError, out string szTipStr);
    }
}
