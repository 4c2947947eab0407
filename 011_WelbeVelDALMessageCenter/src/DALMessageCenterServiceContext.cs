/*
 * Holds the message center client, an HTTP implementation built once from the service address it
 * is given.
 */
namespace WelbeVel.DALMessageCenter
{
    /// <summary>
    /// 消息中心的数据访问，服务地址取自配置。
    /// </summary>
    public class DALMessageCenterServiceContext
    {
        public DALMessageCenterServiceContext(string serviceUrl)
        {
            MessageCenter = new MessageCenterHttpService(serviceUrl);
        }

        public IMessageCenter MessageCenter { get; }
    }
}
