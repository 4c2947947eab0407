/*
 * Runs one notice check as a task step. It asks the message-center service for first-page notices
 * newer than the last check. When any exist, it pushes a have-new-message signal on the
 * message-center topic and opens one notification popup per notice on the UI thread. A null or
 * empty result, including the baseline-only first check, does nothing.
 */
using System.Collections.Generic;
using WelbeVel.Base.Tasks;
using WelbeVel.Core.Business;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Model;
using System.Windows;

namespace WelbeVel.MessageCenter.Business.Tasks
{
    public class CheckLatestNoticeTask : AbstractTask
    {
        ClientAppContext clientAppContext;

        public CheckLatestNoticeTask(ClientAppContext _clientAppContext)
        {
            clientAppContext = _clientAppContext;
        }

        protected override AbstractTask InitTask()
        {
            // InitTask adds CheckNewNotice as the task's only step, so executing the task runs
            // that check.
            this.steps += new Steps(CheckNewNotice);
            return this;
        }


        void CheckNewNotice()
        {
            List<NoticeInfo> showNoticeList = clientAppContext.MessageCenterService?.CheckHistoryNoticeFirstPage();

            if (showNoticeList != null && showNoticeList.Count > 0)
            {
                clientAppContext.SignalTools.PushMsg("SubscribeTopic_MessageCenter_HaveNewMessage", MessageSourceTypeEnum.Notice, "", "", "");
                Application.Current.Dispatcher.Invoke(() =>
                {
                    foreach (NoticeInfo noticeInfo in showNoticeList)
                    {
                        ViewModelManager.ShowMessagePromptPopup("MessageNotificationViewModel",
                            new object[] { noticeInfo }, "MessageNotificationNotice", MessageSourceTypeEnum.Notice, false);
                    }
                });
            }
        }
    }
}
