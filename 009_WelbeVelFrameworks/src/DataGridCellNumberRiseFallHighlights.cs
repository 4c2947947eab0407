/*
 * Members get implicit values 0 to 4, so Foreground_Background, the first, is the default.
 */
namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 数值单元格按涨跌着色的部位。
    /// </summary>
    public enum DataGridCellNumberRiseFallHighlights
    {
        Foreground_Background,
        Foreground,
        ForegroundOnly,
        Text,
        All
    }
}
