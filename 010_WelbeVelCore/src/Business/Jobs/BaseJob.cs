/*
 * Base for background jobs, with each job kind reachable through one lazily created Instance. The
 * fluent Set methods configure name, due time, interval and context, and AddPreCondition adds
 * checks; each returns the job as IJobContext. Execute runs Proceed only when every check passes,
 * logs any exception, and clears the running flag afterwards. JobManager reads Name, DueTime and
 * Interval when scheduling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelbeVel.Base.Jobs;
using WelbeVel.Base.Log;

namespace WelbeVel.Core.Business.Jobs
{
    /// <summary>
    /// 后台作业基类，每种作业一个实例（Instance）。Execute在前置条件都满足时执行Proceed，异常记入日志。
    /// </summary>
    public abstract class BaseJob<T> : IJobContext where T : BaseJob<T>, new()
    {
        /// <summary>
        /// Lazy&lt;T&gt; creates the instance thread-safely by default, so concurrent first reads
        /// of Instance all get the same object.
        /// </summary>
        private static readonly Lazy<T> instance = new Lazy<T>(() => new T());

        private readonly List<Func<bool>> preConditions = new List<Func<bool>>();
        private volatile bool isRunning;

        public static T Instance => instance.Value;

        protected ClientAppContext clientAppContext { get; private set; }

        public string Name { get; private set; }

        public int DueTime { get; private set; }

        public int Interval { get; private set; }

        public IJobContext SetAppContext(object appContext)
        {
            // The cast throws InvalidCastException for any object that is not a ClientAppContext;
            // null passes through and leaves clientAppContext null.
            clientAppContext = (ClientAppContext)appContext;
            return this;
        }

        public IJobContext SetDueTime(int dueTime)
        {
            DueTime = dueTime;
            return this;
        }

        public IJobContext SetName(string name)
        {
            Name = name;
            return this;
        }

        public IJobContext SetInterval(int interval)
        {
            Interval = interval;
            return this;
        }

        public IJobContext AddPreCondition(Func<bool> preCondition)
        {
            lock (preConditions)
            {
                preConditions.Add(preCondition);
            }
            return this;
        }

        public bool IsRunning()
        {
            return isRunning;
        }

        public void Execute()
        {
            lock (preConditions)
            {
                // The conditions run under the lock, so AddPreCondition waits while they are
                // evaluated; with no conditions, All returns true and Proceed runs.
                if (!preConditions.All(condition => condition()))
                    return;
                isRunning = true;
            }
            try
            {
                // Proceed runs outside the lock, so adding conditions is not blocked while the job
                // works; IsRunning reports the flag set just above.
                Proceed();
            }
            catch (Exception ex)
            {
                Logger.Error($"作业{Name}执行失败", ex);
            }
            finally
            {
                isRunning = false;
            }
        }

        protected abstract void Proceed();
    }
}
