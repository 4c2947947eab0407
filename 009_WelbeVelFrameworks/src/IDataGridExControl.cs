/*
 * DataGridExControl implements it, where ItemCount is a plain property that raises no change
 * notification.
 */
namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 视图模型所见的表格：只有总行数。视图模型以此类型持有DataGridExControl，
    /// 使不含WPF的环境（Mono）也能加载视图模型。
    /// </summary>
    public interface IDataGridExControl
    {
        int ItemCount { get; set; }
    }
}
