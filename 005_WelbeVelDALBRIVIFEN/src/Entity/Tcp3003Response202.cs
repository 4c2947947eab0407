namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    /// <summary>
    /// Shared result code and message for the 3003 responses; each numbered subclass adds its own
    /// group fields.
    /// </summary>
    public class Tcp3003ResponseBase
    {
        /// <summary>
        /// Code of a successful request.
        /// </summary>
        public const string CODE_SUCCESS = "0";
        /// <summary>
        /// Code of an edit (206) sent with a stale group version: the server kept its own list and
        /// returns it in Stocks with the current GrpVer.
        /// </summary>
        public const string CODE_SYNC_BEGIN = "2";
        public string Code { get; set; }
        public string Msg { get; set; }
    }
    /// <summary>
    /// Subclasses repeat GrpID and GrpVer rather than inheriting them, so the base class carries
    /// only Code and Msg.
    /// </summary>
    public class Tcp3003Response202 : Tcp3003ResponseBase
    {
        public string GrpID
        {
            get;
            set;
        }
        public string GrpVer
        {
            get;
            set;
        }
    }
}
