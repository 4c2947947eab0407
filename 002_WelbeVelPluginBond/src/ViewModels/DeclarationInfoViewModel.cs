/*
 * Shows the details of one bond declaration through a MEF-exported plugin view model. OnViewLoaded
 * reads the declaration item and an optional StockPrice from its args. It replaces empty
 * trader-number and label fields with "--" and copies the price digits and previous close. It then
 * formats the buy and sell timestamps as times of day and maps numeric settlement codes to display
 * labels. Each property raises a change notification so the bound view updates.
 */
using Caliburn.Micro;
using WelbeVel.Base;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Model;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace WelbeVel.Plugin.Bond.ViewModels
{
    /// <summary>
    /// The NonShared creation policy makes MEF build a separate instance for every import, so each
    /// consumer keeps its own declaration state.
    /// </summary>
    [Export("DeclarationInfoViewModel", typeof(IPluginViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DeclarationInfoViewModel : ScreenModelBase, IPluginViewModel
    {
        private BondLatestDeclarationiItem declarationIofo;
        /// <summary>
        /// Defaults to four decimal places, and stays at that value when args holds no StockPrice
        /// in its second slot.
        /// </summary>
        private byte priceDigit = 4;
        private string bidSettlementWay;
        private string sellSettlementWay;
        private decimal lastClosePrice;
        private string buyTime;
        private string sellTime;

        public BondLatestDeclarationiItem DeclarationIofo
        {
            get { return declarationIofo; }
            set
            {
                declarationIofo = value;
                NotifyOfPropertyChange(() => DeclarationIofo);
            }
        }

        public string BidSettlementWay
        {
            get { return bidSettlementWay; }
            set
            {
                bidSettlementWay = value;
                NotifyOfPropertyChange(() => BidSettlementWay);
            }
        }

        public string SellSettlementWay
        {
            get { return sellSettlementWay; }
            set
            {
                sellSettlementWay = value;
                NotifyOfPropertyChange(() => SellSettlementWay);
            }
        }

        public byte PriceDigit
        {
            get { return priceDigit; }
            set
            {
                priceDigit = value;
                NotifyOfPropertyChange(() => PriceDigit);
            }
        }

        public decimal LastClosePrice
        {
            get { return lastClosePrice; }
            set
            {
                lastClosePrice = value;
                NotifyOfPropertyChange(() => LastClosePrice);
            }
        }

        public string BuyTime
        {
            get { return buyTime; }
            set
            {
                buyTime = value;
                NotifyOfPropertyChange(() => BuyTime);
            }
        }

        public string SellTime
        {
            get { return sellTime; }
            set
            {
                sellTime = value;
                NotifyOfPropertyChange(() => SellTime);
            }
        }

        public DeclarationInfoViewModel()
        { }

        public void OnViewLoaded()
        {
            // Returns without setting any property when there are no args or the first one is
            // null.
            if (this.args is null || this.args[0] is null)
            {
                return;
            }

            if (this.args.Count() > 0)
            {
                var temp = this.args[0] as BondLatestDeclarationiItem;

                // These empty-string replacements change the passed item object itself, so
                // anything else holding that reference also sees "--".
                if (temp.BugStockLable == "")
                {
                    temp.BugStockLable = "--";
                }
                if (temp.SellStockLable == "")
                {
                    temp.SellStockLable = "--";
                }
                if (temp.BuyTarderNumb == "")
                {
                    temp.BuyTarderNumb = "--";
                }
                if (temp.SellTarderNumb == "")
                {
                    temp.SellTarderNumb = "--";
                }
                this.DeclarationIofo = temp;
            }

            // A second argument is cast directly to StockPrice. It overrides the default
            // PriceDigit of 4 and sets LastClosePrice, which otherwise stays 0.
            if (this.args.Count() > 1)
            {
                var temp = (StockPrice)this.args[1];
                PriceDigit = temp.PriceDigit;
                LastClosePrice = temp.LastClosePrice;
            }
            // A timestamp of 0 shows as "--". Any other value goes through
            // DataConvert.TimeStamp10ToDateTime and is shown as hours, minutes and seconds.
            this.BuyTime = DeclarationIofo.BuyTime == 0 ? "--" : DataConvert.TimeStamp10ToDateTime(DeclarationIofo.BuyTime).ToString("HH:mm:ss");
            this.SellTime = DeclarationIofo.SellTime == 0 ? "--" : DataConvert.TimeStamp10ToDateTime(DeclarationIofo.SellTime).ToString("HH:mm:ss");

            // Code 103 shows as 多边净额 (multilateral net) and 104 as 逐笔全额 (gross, trade by trade).
            // Any other code shows "--", and the sell side below uses the same mapping.
            switch (DeclarationIofo.BuyWay)
            {
                case 103:
                    BidSettlementWay = "多边净额";
                    break;
                case 104:
                    BidSettlementWay = "逐笔全额";
                    break;
                default:
                    BidSettlementWay = "--";
                    break;
            }

            switch (DeclarationIofo.SellWay)
            {
                case 103:
                    SellSettlementWay = "多边净额";
                    break;
                case 104:
                    SellSettlementWay = "逐笔全额";
                    break;
                default:
                    SellSettlementWay = "--";
                    break;
            }
        }
    }
}
