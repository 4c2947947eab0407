/*
 * Read-only view of client settings, handed to the integrated trade engine at init. Each property
 * reads live from the ClientAppContext resolved in the constructor, so it reflects current
 * settings at the moment of reading rather than a snapshot.
 */
using Caliburn.Micro;
using WelbeVel.Common;
using WelbeVel.Core.Business;
using WelbeVel.Model;
using WelbeVel.Trade;
using System.Collections.Generic;
using System.Windows;

namespace WelbeVel.Trade
{
    public class TradeContext
    {
        protected ClientAppContext clientAppContext { get; private set; }       

        public TradeContext()
        {
            // Resolved once from the Caliburn IoC container; every property below dereferences it,
            // so construction must happen after ClientAppContext is registered.
            this.clientAppContext = IoC.Get<ClientAppContext>(null);
        }

        public bool IsClassicVersion
        {
            get
            {
                return this.clientAppContext.IsClassicVersion;
            }
        }

        public object ShellV
        {
            get
            {
                var curIsClassicVersion = this.IsClassicVersion;
                var shellV = this.clientAppContext.ShellV;

                return shellV;
            }
        }

        public string UserDataFilePath
        {
            get
            {
                var dir = SystemDirectory.GetAppDataDirectory(this.clientAppContext.Brand);
                return dir;
            }
        }

        public string CurrentThemeName
        {
            get
            {
                return this.clientAppContext.UserSettingInfo.CurrentTradeThemeName;
            }
        }

        public string FontName
        {
            get
            {
                return this.clientAppContext.CurrentFontName;
            }
        }

        public int FontSize
        {
            get
            {
                return this.clientAppContext.CurrentFontSize;
            }
        }

        public List<string> OptionalStocks
        {
            get
            {                
                // The optional-group stocks are queried again on every read instead of being
                // cached.
                return this.clientAppContext.StockOptionalService.QuerySysOptGrpStocks();
            }
        }

        public Window TradePopWindow
        {
            get
            {
                // Looks up the existing window by the name "TradeFullWindow" on each read.
                var win = this.clientAppContext.FindExistWindow("TradeFullWindow");
                return win;
            }
        }
    }
}
