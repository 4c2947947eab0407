/*
 * Extends the plugin view model contract with one notification for the detail area's selected
 * stock.
 */
using WelbeVel.Model;

namespace WelbeVel.Core.Interface
{
    /// <summary>
    /// 详情区的模块视图模型：宿主创建并Init后，当前证券变化时调用CurStockChanged。
    /// </summary>
    public interface IDetailInformationModuleViewModel : IPluginViewModel
    {
        void CurStockChanged(StockInfo newStock);
    }
}
