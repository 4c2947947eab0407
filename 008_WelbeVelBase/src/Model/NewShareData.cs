namespace WelbeVel.Model
{
    /// <summary>
    /// 一只可申购的新股。
    /// </summary>
    public class NewShareData
    {
        public string name { get; set; }

        public string code { get; set; }

        /// <summary>
        /// 申购时用的证券代码。
        /// </summary>
        public string DSymbol { get; set; }
    }
}
