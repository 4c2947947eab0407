/*
 * Body of the read-record report sent as JSON by AddNoticeLog: the notice, the user and device
 * that read it, and the project, terminal and app version.
 */
namespace WelbeVel.DALMessageCenter.Entity
{
    /// <summary>
    /// 阅读留痕。
    /// </summary>
    public class AddNoticeLogRequest
    {
        public string NoticeId { get; set; }

        public string UserId { get; set; }

        public string DeviceId { get; set; }

        public string MsgType { get; set; }

        public string ProjectCode { get; set; }

        public string ProjectName { get; set; }

        public string TerminalType { get; set; }

        public string Title { get; set; }

        public string AppVersion { get; set; }
    }
}
