namespace WelbeVel.Themes
{
    /// <summary>
    /// 界面主题。
    /// </summary>
    public enum Theme
    {
        AppTheme_BlackDeluxe,
        Style_Oracle
    }
}
