/*
 * Shows a notification popup with a list of PC messages and closes it after 10 seconds unless the
 * mouse is over it. Init wraps the messages from the arguments in a bindable collection, and
 * OnViewLoaded shows the entry assembly's product name and starts the countdown. GetToUrl acts on
 * the selected PcMessage by its MenuType: it either asks the shell for a menu page or opens a
 * browser popup. getnavigate parses a size and query marker out of the link, and
 * ShowChromePopupUrl reuses an open popup or opens a new one. Key presses in the view are
 * forwarded to subscribers of a public event.
 */
using Caliburn.Micro;
using WelbeVel.Base;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Reflection;
using System.Web;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace WelbeVel.MessageCenter.ViewModels
{
    [Export("NotifierProPlusViewModel", typeof(IPluginViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class NotifierProPlusViewModel : ScreenModelBase, IPluginViewModel
    {
        #region Field
        /// <summary>
        /// Auto-close timer; ViewClose stops it so it cannot fire after the window is gone.
        /// </summary>
        private DispatcherTimer timer;

        private static IPluginViewModel ChromePopupVM;

        private string productname = "";
        /// <summary>
        /// 产品名
        /// </summary>
        public string ProductName
        {
            get
            {
                return productname;
            }

            set
            {
                productname = value;
                NotifyOfPropertyChange(() => ProductName);
            }
        }
        /// <summary>
        /// 通知
        /// </summary>
        private ObservableCollection<PcMessageInfo> pcMessageInfos;
        /// <summary>
        /// 通知
        /// </summary>
        public ObservableCollection<PcMessageInfo> PcMessageInfos
        {
            get
            {
                return pcMessageInfos;
            }

            set
            {
                if (pcMessageInfos != value)
                {
                    pcMessageInfos = value;
                    NotifyOfPropertyChange(() => PcMessageInfos);
                }
            }
        }
        /// <summary>
        /// 消息
        /// </summary>
        private PcMessageInfo pcMessage;
        /// <summary>
        /// 消息
        /// </summary>
        public PcMessageInfo PcMessage
        {
            get
            {
                return pcMessage;
            }

            set
            {
                if (pcMessage != value)
                {
                    pcMessage = value;
                    NotifyOfPropertyChange(() => PcMessage);
                }
            }
        }
        #endregion


        #region Definition
        public NotifierProPlusViewModel()
        {
            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 10);
            timer.Tick += OnTimerTicked;
        }
        public override void Init(object param = null)
        {
            base.Init(param);
            var mainParam = this.args;

            if (mainParam != null)
            {
                // Only a non-empty List<PcMessageInfo> in args[0] sets PcMessageInfos; otherwise
                // it stays null.
                var tempList = mainParam[0] as List<PcMessageInfo>;
                if (tempList != null && tempList != null && tempList.Count > 0)
                {
                    PcMessageInfos = new BindableCollection<PcMessageInfo>(tempList);
                }
            }
        }

        /// <summary>
        /// 加载
        /// </summary>
        public void OnViewLoaded()
        {

            // Reads the Product value of the first AssemblyProductAttribute on the entry assembly.
            System.Reflection.AssemblyProductAttribute productAttribute = (System.Reflection.AssemblyProductAttribute)System.Reflection.Assembly
                .GetEntryAssembly()
                .GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false)[0];
            ProductName = productAttribute.Product;
            timer.Start();
        }
        /// <summary>
        /// 重写关闭方法
        /// </summary>
        /// <param name="obj"></param>
        public override void ViewClose(object obj)
        {
            timer.Stop();
            base.ViewClose(obj);
        }
        #endregion

        #region Event
        /// <summary>
        /// Unlike OnMouseEnter, the tick does not stop the timer; it only requests the close.
        /// </summary>
        private void OnTimerTicked(object sender, EventArgs e)
        {
            this.TryClose();
        }
        /// <summary>
        /// 鼠标移进
        /// </summary>
        public void OnMouseEnter()
        {
            timer.Stop();
        }
        /// <summary>
        /// 鼠标移出
        /// </summary>
        public void OnMouseLeave()
        {
            timer.Start();
        }
        /// <summary>
        ///  跳转
        /// </summary>
        public void GetToUrl()
        {
            // Nothing happens until an item has been bound to PcMessage.
            if (PcMessage == null)
            {
                return;
            }

            // "1" asks the shell, by signal, for the menu page named by MenuCode with the article
            // URL. "2" opens the article in a browser popup. Other values do nothing.
            switch (PcMessage.MenuType)
            {
                case "1":
                    {
                        clientAppContext.SignalTools.PushMsg("ShowShellView", null, "", "", "");
                        var param = new Dictionary<string, object>() { { "MenuCode", PcMessage.MenuCode }, { "Url", PcMessage.ArticleUrl } };
                        clientAppContext.SignalTools.PushMsg("SetMenuPage", param, "", "", "");
                        break;
                    }
                case "2":
                    {
                        clientAppContext.SignalTools.PushMsg("ShowShellView", null, "", "", "");
                        getnavigate(PcMessage.ArticleUrl);
                        break;
                    }
            }
        }
        /// <summary>
        /// Reads an optional "#DZHPOPUP(w,h)#query" marker from the link; it always returns 0. For
        /// "page#DZHPOPUP(600,400)#title=News", url is "page", the size is 600×400 and the popup
        /// title is "News".
        /// </summary>
        public int getnavigate(string popUrl)
        {
            var width = 880; //页面宽
            var height = 500; //页面高
            // Without the marker or a closing ")#" after it, the whole link opens at the default
            // 880×500.
            var posPopupBegin = popUrl.IndexOf("#DZHPOPUP");
            var posPopupEnd = popUrl.IndexOf(")#", posPopupBegin + 1);
            if (posPopupBegin == -1 || posPopupEnd == -1)
            {
                this.ShowChromePopupUrl(popUrl, width, height);
                return 0;
            }
            // The part before the marker is the address that is opened; the marker and query are
            // not part of it.
            var url = popUrl.Substring(0, posPopupBegin);

            // Moves past "#DZHPOPUP(", which is 10 characters; in the example the start goes from
            // 4 to 14, ")#" sits at 21, and popLen is 7.
            posPopupBegin += "#DZHPOPUP(".Length;
            var popLen = posPopupEnd - posPopupBegin;
            // ")#" is looked for after "#DZHPOPUP", so popLen is -1 only when it starts right
            // after "#DZHPOPUP".
            if (popLen == -1)
            {
                this.ShowChromePopupUrl(popUrl, width, height);
                return 0;
            }
            var popArr = popUrl.Substring(posPopupBegin, popLen).Split(',');
            // Exactly two comma-separated parts replace the size; any other count keeps 880×500.
            if (popArr != null && popArr.Length == 2)
            {
                // Each part goes through DataConvert.Object2Int with 0 as its fallback argument.
                width = DataConvert.Object2Int(popArr[0], 0);
                height = DataConvert.Object2Int(popArr[1], 0);
            }
            // Everything after ")#" is URL-decoded and parsed as a query string; only its "title"
            // and "theme" keys are read.
            var urlParam = System.Web.HttpUtility.ParseQueryString(HttpUtility.UrlDecode(popUrl.Substring(posPopupEnd + 2)));
            this.ShowChromePopupUrl(url, width, height, urlParam["title"], urlParam["theme"]);
            return 0;
        }
        public void ShowChromePopupUrl(string url, int width = 880, int height = 500, string title = "", string theme = "black")
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            // Runs on the UI thread because it may create a window.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // An empty title falls back to a fixed default caption.
                title = string.IsNullOrEmpty(title) ? "资讯" : title;
                var id = "ChromePopup";
                var param = new Dictionary<string, object>();
                param.Add("Title", title);
                param.Add("Url", url);
                // First tries to send the new URL and title to a popup with the id "ChromePopup";
                // a new window is opened only when the push returns false.
                if (!this.clientAppContext.SignalTools.PushMsg("ChromeView_UrlChanged", new object[1] { param }, id, "", ""))
                {
                    // The new popup is owned by the shell view, given the requested size, and
                    // receives the same parameter dictionary as its argument.
                    ViewModelManager.ShowWithOwnerSizeTheme(
                     "ChromePopupViewModel",
                     this.clientAppContext.ShellV,
                     "white",
                     width: width,
                     height: height,
                     args: new object[1] { param },
                     id: id);
                }
            });
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public void OnClose()
        {
            this.TryClose();
        }
        #endregion

        #region 快捷键处理

        public void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Key presses reach only the handlers attached to the event; without any they are
            // ignored.
            if (OnNotifierViewPreviewKeyDownHandler != null)
            {
                OnNotifierViewPreviewKeyDownHandler(e);
            }
        }
        public delegate void NotifierViewPreviewKeyDownHandler(KeyEventArgs e);
        public event NotifierViewPreviewKeyDownHandler OnNotifierViewPreviewKeyDownHandler;
        #endregion
    }

}
