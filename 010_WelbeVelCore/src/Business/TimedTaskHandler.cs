/*
 * Runs each registered callback once whenever the business time enters its daily minute window,
 * remembering per task whether the previous check was inside. Registering replaces a same-named
 * task, starts one shared timer on first use and checks the new task at once, so a window that is
 * already open fires immediately. Timer ticks and explicit calls share Check, which works on a
 * snapshot of the task list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using WelbeVel.Base.Log;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 每日定时任务：业务时间进入任务的时间窗（"H:mm"到"H:mm"，含两端的分钟；结束早于开始时跨过午夜）时执行一次回调，
    /// 离开后再次进入时再执行。登记时按给出的业务时间检查一次，此后每30秒按当前业务时间检查。
    /// </summary>
    public class TimedTaskHandler
    {
        public const int CheckInterval = 30000;

        private class TimedTask
        {
            public string Name;
            public int Start;
            public int End;
            public Action Action;
            public bool IsInside;
        }

        private readonly Func<DateTime> currentBusinessTime;
        private readonly List<TimedTask> tasks = new List<TimedTask>();
        private Timer timer;

        public TimedTaskHandler(Func<DateTime> currentBusinessTime)
        {
            this.currentBusinessTime = currentBusinessTime;
        }

        /// <summary>
        /// 登记任务，同名任务替换原任务。description为说明，可为空。
        /// </summary>
        public void RegisterTimedTask(string name, string description, string startTime, string endTime, Action action, DateTime businessTime)
        {
            var task = new TimedTask { Name = name, Start = ToMinute(startTime), End = ToMinute(endTime), Action = action };
            lock (tasks)
            {
                tasks.RemoveAll(t => t.Name == name);
                tasks.Add(task);
                if (timer == null)
                    timer = new Timer(state => Check(currentBusinessTime()), null, CheckInterval, CheckInterval);
            }
            Check(task, businessTime);
        }

        /// <summary>
        /// 按业务时间检查全部任务，执行刚进入时间窗的任务。回调的异常记入日志。
        /// </summary>
        public void Check(DateTime businessTime)
        {
            List<TimedTask> current;
            lock (tasks)
            {
                current = tasks.ToList();
            }
            foreach (var task in current)
                Check(task, businessTime);
        }

        private static void Check(TimedTask task, DateTime businessTime)
        {
            int minute = businessTime.Hour * 60 + businessTime.Minute;
            // Example: a window from 23:30 to 0:30 gives Start 1410 and End 30; since Start
            // exceeds End, 0:10 (minute 10) is inside.
            bool inside = task.Start <= task.End ? minute >= task.Start && minute <= task.End : minute >= task.Start || minute <= task.End;
            // The flag is read and written under the task lock so that a timer tick and an
            // explicit check cannot both see the same entry; the callback itself runs outside the
            // lock.
            lock (task)
            {
                bool entered = inside && !task.IsInside;
                task.IsInside = inside;
                if (!entered)
                    return;
            }
            try
            {
                task.Action();
            }
            catch (Exception ex)
            {
                Logger.Error($"定时任务{task.Name}执行失败", ex);
            }
        }

        private static int ToMinute(string time)
        {
            DateTime value = DateTime.ParseExact(time, "H:mm", CultureInfo.InvariantCulture);
            // For example "9:05" gives 545; text not matching "H:mm" makes ParseExact throw.
            return value.Hour * 60 + value.Minute;
        }
    }
}
