/*
 * InitMessageCenter builds the message-center members from configuration, in this order: the data
 * access context from the notice service address, the service mode, a timed-task handler tied to
 * the context's business time, the user data service and the user data loaded through it, the main
 * frame service, and the first registered message-center service. Until it runs, these properties
 * are null or default. JobManager is the exception, since it exists from construction.
 */
using System.Linq;
using Caliburn.Micro;
using WelbeVel.Base;
using WelbeVel.Common;
using WelbeVel.Core.Business.Jobs;
using WelbeVel.Core.Interface;
using WelbeVel.DALMessageCenter;
using WelbeVel.Model;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 消息中心用到的成员，由InitMessageCenter在启动时设置。
    /// </summary>
    public partial class ClientAppContext
    {
        public DALMessageCenterServiceContext DALMessageCenterServiceContext { get; set; }

        /// <summary>
        /// 消息中心服务（没有消息中心模块时为null）。
        /// </summary>
        public IMessageCenterService MessageCenterService { get; set; }

        public MessageCenterServiceModeEnum MessageCenterServiceMode { get; set; }

        public TimedTaskHandler TimedTaskHandler { get; private set; }

        public JobManager JobManager { get; } = new JobManager();

        public UserDataService UserDataService { get; private set; }

        public UserAppData UserAppData { get; set; }

        public MainFrameService MainFrameService { get; private set; }

        /// <summary>
        /// 按配置建立消息中心的数据访问与服务方式，读入当前用户的数据，取得消息中心服务。
        /// </summary>
        public void InitMessageCenter()
        {
            DALMessageCenterServiceContext = new DALMessageCenterServiceContext(ConfigService.GetString(ConfigKeys.NOTICE_SERVICE_HTTPS));
            // An empty or unrecognised mode setting is parsed with ExternalSystem_New passed as
            // the default.
            MessageCenterServiceMode = ConfigService.GetString(ConfigKeys.MESSAGE_CENTER_SERVICE_MODE).ParseEnum(MessageCenterServiceModeEnum.ExternalSystem_New);
            // Passes a lambda rather than a value, so the handler always reads the current
            // business time, including offsets set by later SetBusinessTime calls.
            TimedTaskHandler = new TimedTaskHandler(() => BusinessTime);
            UserDataService = new UserDataService(this);
            UserAppData = UserDataService.LoadLocalUserAppData();
            MainFrameService = new MainFrameService();
            // FirstOrDefault over all registered instances gives null when no message-center
            // service is registered.
            MessageCenterService = IoC.GetAllInstances(typeof(IMessageCenterService)).OfType<IMessageCenterService>().FirstOrDefault();
        }
    }
}
