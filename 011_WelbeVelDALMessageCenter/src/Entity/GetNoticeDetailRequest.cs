/*
 * The service client uses url when it is non-empty, and ID otherwise.
 */
namespace WelbeVel.DALMessageCenter.Entity
{
    /// <summary>
    /// 按详情地址或编号取公告详情。
    /// </summary>
    public class GetNoticeDetailRequest
    {
        public string url { get; set; }

        public string ID { get; set; }
    }
}
