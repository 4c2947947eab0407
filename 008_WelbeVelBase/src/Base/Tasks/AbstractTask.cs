/*
 * Execute clears the step delegate, lets InitTask chain steps onto it, then runs them in the order
 * they were added.
 */
namespace WelbeVel.Base.Tasks
{
    /// <summary>
    /// 分步任务：InitTask登记各步，Execute依次执行。
    /// </summary>
    public abstract class AbstractTask
    {
        protected delegate void Steps();

        protected Steps steps;

        protected abstract AbstractTask InitTask();

        public void Execute()
        {
            steps = null;
            InitTask();
            steps?.Invoke();
        }
    }
}
