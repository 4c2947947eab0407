namespace WelbeVel.Core.Interface
{
    /// <summary>
    /// 插件视图标记。
    /// </summary>
    public interface IPluginView
    {
    }
}
