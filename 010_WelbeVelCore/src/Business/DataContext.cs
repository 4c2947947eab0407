/*
 * Holds one StockDataContext created with the instance and never replaced.
 */
namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 程序内共用的数据。
    /// </summary>
    public class DataContext
    {
        public StockDataContext Stock { get; } = new StockDataContext();
    }
}
