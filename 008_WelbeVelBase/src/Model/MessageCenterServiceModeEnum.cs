/*
 * Defines two service modes under three alias names each; aliases share a value, so comparisons
 * treat them alike but ToString may yield any alias.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 消息中心的服务方式。各部分对同一方式有三种写法，按含义互为别名。
    /// </summary>
    public enum MessageCenterServiceModeEnum
    {
        /// <summary>
        /// 按网址取公告、翻页与详情。
        /// </summary>
        ExternalSystem = 0,
        LocalFile = ExternalSystem,
        Json = ExternalSystem,

        /// <summary>
        /// 按页码翻页、按编号取详情。
        /// </summary>
        ExternalSystem_New = 1,
        NetService = ExternalSystem_New,
        Database = ExternalSystem_New
    }
}
