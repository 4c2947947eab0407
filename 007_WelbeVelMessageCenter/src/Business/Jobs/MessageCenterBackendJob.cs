/*
 * Registers the periodic notice check with the job manager. The shared job instance gets the
 * client context and a zero due time. Its interval comes from configuration, defaulting to 3600.
 * It also carries a precondition that the job is not already running, which keeps runs from
 * overlapping.
 */
using WelbeVel.Base.Jobs;
using WelbeVel.Core.Business;
using WelbeVel.Core.Business.Jobs;
using WelbeVel.Common;

namespace WelbeVel.MessageCenter.Business.Jobs
{
    /// <summary>
    /// 消息中心后段操作
    /// </summary>
    public class MessageCenterBackendJob
    {
        public void InitJob(ClientAppContext clientAppContext)
        {
            // 公告检测任务
            IJobContext CheckLatestNoticeJobContext = CheckLatestNoticeJob.Instance;
            CheckLatestNoticeJobContext.SetAppContext(clientAppContext).SetDueTime(0).SetName("CheckLatestNoticeJob")
                .SetInterval(clientAppContext.ConfigService.GetInt32DefaultValue(ConfigKeys.JOB_CHECK_NOTICE_INTERVAL, 3600))
                .AddPreCondition(() => !CheckLatestNoticeJobContext.IsRunning());
            clientAppContext.JobManager.Schedule(CheckLatestNoticeJobContext);
    }
    }
}
