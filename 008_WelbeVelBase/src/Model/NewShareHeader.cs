/*
 * Header of the new-share reply; its version vs is kept as text.
 */
namespace WelbeVel.Model
{
    public class NewShareHeader
    {
        /// <summary>
        /// 这批新股信息的版本（日期yyyyMMdd）。
        /// </summary>
        public string vs { get; set; }
    }
}
