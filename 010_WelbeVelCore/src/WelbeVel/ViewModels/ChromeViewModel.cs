/*
 * View model behind the embedded browser, holding the address and background colour the view
 * reads. Init applies the opening arguments, then subscribes this instance, under its group and
 * id, to the URL-change signal, so later signals go through the same SetParam. ViewClose removes
 * that subscription with the same keys before the base close runs.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;

namespace WelbeVel.ViewModels
{
    /// <summary>
    /// 内嵌浏览器：显示SetParam给出的网址。也作弹出浏览窗口（"ChromePopupViewModel"），此时参数在打开时给出，
    /// 之后发往本分组的"ChromeView_UrlChanged"信号换网址。
    /// </summary>
    [Export("ChromeViewModel", typeof(IPluginViewModel))]
    [Export("ChromePopupViewModel", typeof(IPluginViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ChromeViewModel : ScreenModelBase
    {
        private string url;
        private string backgroundColor;

        public string Url
        {
            get => url;
            set => Set(ref url, value);
        }

        /// <summary>
        /// 背景色，如"#FFFFFFFF"。
        /// </summary>
        public string BackgroundColor
        {
            get => backgroundColor;
            set => Set(ref backgroundColor, value);
        }

        public override void Init(object param = null)
        {
            base.Init(param);
            SetParam(args);
            clientAppContext.SignalTools.Subscribe("ChromeView_UrlChanged", data => SetParam(data as object[]), VMGroup, VMGuid);
        }

        public override void ViewClose(object obj)
        {
            clientAppContext.SignalTools.UnSubscribe("ChromeView_UrlChanged", VMGroup, VMGuid);
            base.ViewClose(obj);
        }

        /// <summary>
        /// 参数为一个字典（或只含它的数组）：网址的键为"Url"或"ParamUrl"，"BackgroudColorType"为ARGB十六进制背景色。
        /// </summary>
        public override void SetParam(params object[] param)
        {
            // If the first element is not a dictionary, or the array is null or empty, nothing
            // changes. When both keys are present, "Url" wins over "ParamUrl".
            if (!(param?.FirstOrDefault() is IDictionary<string, object> values))
                return;
            if (values.TryGetValue("Url", out object value) || values.TryGetValue("ParamUrl", out value))
                Url = value as string;
            // The value is only prefixed with '#', so "FFFFFFFF" becomes "#FFFFFFFF", and its
            // format is not checked.
            if (values.TryGetValue("BackgroudColorType", out object color))
                BackgroundColor = "#" + color;
        }
    }
}
