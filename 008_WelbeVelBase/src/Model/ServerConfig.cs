/*
 * Names a service group; ServiceHosts starts as an empty list, not null, so hosts can be added
 * directly.
 */
using System.Collections.Generic;

namespace WelbeVel.Model
{
    /// <summary>
    /// 一组调度服务地址。缺省服务的ServiceKey以"Base"开头。
    /// </summary>
    public class ServerConfig
    {
        public string ServiceKey { get; set; }

        public string ServiceTitle { get; set; }

        public List<ServiceHost> ServiceHosts { get; set; } = new List<ServiceHost>();
    }
}
