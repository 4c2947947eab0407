/*
 * Seven independent boolean switches that a caller sets to describe a message's attributes; each
 * is false until it is set.
 */
namespace WelbeVel.DAL.BRIVIFEN.Common
{
    public class MsgAttrModel
    {
        public bool IsUserId { get; set; }
        public bool IsBrivifenBitCompress { get; set; }
        public bool IsZipCompress { get; set; }
        public bool IsIntDataCount { get; set; }
        public bool IsUserIp { get; set; }
        public bool IsServicePush { get; set; }
        public bool IsLogClientRequest { get; set; }
    }
}
