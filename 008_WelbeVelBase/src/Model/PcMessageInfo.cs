/*
 * Describes a pushed PC message; MenuType decides whether MenuCode is opened with ArticleUrl or
 * ArticleUrl alone is shown.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 推送给PC端的消息。
    /// </summary>
    public class PcMessageInfo
    {
        public string Title { get; set; }

        /// <summary>
        /// "1"：打开菜单页MenuCode并带上ArticleUrl；"2"：在弹出的浏览器中打开ArticleUrl。
        /// </summary>
        public string MenuType { get; set; }

        public string MenuCode { get; set; }

        public string ArticleUrl { get; set; }
    }
}
