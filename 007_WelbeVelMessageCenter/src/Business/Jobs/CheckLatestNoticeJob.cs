/*
 * Each time the scheduled job fires, it builds a new notice-check task from the job's client
 * context and executes it.
 */
using WelbeVel.Core.Business.Jobs;
using WelbeVel.MessageCenter.Business.Tasks;

namespace WelbeVel.MessageCenter.Business.Jobs
{
    public class CheckLatestNoticeJob : BaseJob<CheckLatestNoticeJob>
    {
        protected override void Proceed()
        {
            CheckLatestNoticeTask updateNoticeState = new CheckLatestNoticeTask(this.clientAppContext);
            updateNoticeState.Execute();
        }
    }
}
