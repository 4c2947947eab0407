namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    /// <summary>
    /// Shared result code and message for the 3003 responses; each numbered subclass adds its own
    /// group fields.
    /// </summary>
    public class Tcp3003ResponseBase
    {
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
