/*
 * Theme and font settings handed to the engine when the trade window opens.
 */
using WelbeVel.Core.Business;

namespace WelbeVel.Trade
{
    public class TheamSetInfo
    {
        public int Theme;

        public string FontName;

        public int FontSize;
    }
}
