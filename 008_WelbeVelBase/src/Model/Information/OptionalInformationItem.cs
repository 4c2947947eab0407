/*
 * Carries one stock-linked news entry as plain strings; Otime and Url stay raw text, with no
 * parsing or checking in this type.
 */
namespace WelbeVel.Model.Information
{
    /// <summary>
    /// 自选股新闻的一条。
    /// </summary>
    public class OptionalInformationItem
    {
        public string Id { get; set; }

        public string Title { get; set; }

        public string Source { get; set; }

        public string Summary { get; set; }

        public string Stockcode { get; set; }

        public string Stockname { get; set; }

        public string Otime { get; set; }

        public string Url { get; set; }
    }
}
