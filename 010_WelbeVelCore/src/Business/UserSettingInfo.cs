/*
 * Holds the chosen general and trade theme names and the integrated trade display mode.
 */
using WelbeVel.Model;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 用户界面设置。
    /// </summary>
    public class UserSettingInfo
    {
        public string CurrentThemeName { get; set; }

        public string CurrentTradeThemeName { get; set; }

        public TradeShowStatusEnum IntegrateTradeUserMode { get; set; }
    }
}
