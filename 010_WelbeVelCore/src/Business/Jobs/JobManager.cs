/*
 * Keeps one threading timer per job name and calls the job's Execute from it on the thread pool.
 */
using System.Collections.Generic;
using System.Threading;
using WelbeVel.Base.Jobs;

namespace WelbeVel.Core.Business.Jobs
{
    /// <summary>
    /// 按作业的首次延迟与间隔（秒）在线程池上定时执行作业；同名作业再次登记时替换原作业。
    /// </summary>
    public class JobManager
    {
        private readonly Dictionary<string, Timer> timers = new Dictionary<string, Timer>();

        public void Schedule(IJobContext job)
        {
            lock (timers)
            {
                if (timers.TryGetValue(job.Name ?? string.Empty, out Timer previous))
                    previous.Dispose();
                // Seconds become milliseconds, and an Interval of zero or less makes the job run
                // only once. Example: DueTime 5 and Interval 60 run at 5000 ms, then every 60000
                // ms. A null name is keyed as the empty string.
                timers[job.Name ?? string.Empty] = new Timer(state => job.Execute(), null, job.DueTime * 1000L, job.Interval > 0 ? job.Interval * 1000L : Timeout.Infinite);
            }
        }
    }
}
