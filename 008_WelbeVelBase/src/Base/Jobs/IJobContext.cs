/*
 * Contract for a background job configured by chained setters, each of which returns an
 * IJobContext. Name, DueTime and Interval expose what was set, while IsRunning and Execute cover
 * running the job.
 */
using System;

namespace WelbeVel.Base.Jobs
{
    /// <summary>
    /// 后台作业：名称、首次延迟与间隔（秒）、前置条件，以链式调用设置，由作业管理定时执行。
    /// </summary>
    public interface IJobContext
    {
        string Name { get; }

        int DueTime { get; }

        int Interval { get; }

        /// <summary>
        /// 作业运行所用的程序上下文。
        /// </summary>
        IJobContext SetAppContext(object appContext);

        IJobContext SetDueTime(int dueTime);

        IJobContext SetName(string name);

        IJobContext SetInterval(int interval);

        /// <summary>
        /// 每次执行前检查，有一个不满足就跳过这一次。
        /// </summary>
        IJobContext AddPreCondition(Func<bool> preCondition);

        bool IsRunning();

        void Execute();
    }
}
