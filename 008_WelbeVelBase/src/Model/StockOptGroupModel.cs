/*
 * Pairs a watch-list group id with its display order, counted from 1.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 自选股分组次序：分组ID及其显示次序（从1开始）。
    /// </summary>
    public class StockOptGroupModel
    {
        public long grpID { get; set; }

        public int iShowOrder { get; set; }
    }
}
