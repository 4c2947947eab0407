using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 1000请求包返回数据实体
    /// </summary>
    public class TcpSocket1000Response
    {
        /// <summary>
        /// 推送
        /// </summary>
        public string[] MarketServiceHost { get; set; }

        /// <summary>
        /// 交易
        /// </summary>
        public string[] TradeServiceHost { get; set; }

        /// <summary>
        /// 公告信息
        /// </summary>
        public string Notice { get; set; }

        /// <summary>
        /// 新版本号
        /// </summary>
        public string NewVersion { get; set; }

        /// <summary>
        /// 新版本下载路径
        /// </summary>
        public string DownloadHost { get; set; }

        /// <summary>
        /// 升级监测标记
        /// </summary>
        public byte UpdateAlert { get; set; }

        /// <summary>
        /// 强制升级标记
        /// </summary>
        public byte UpdateForce { get; set; }

        /// <summary>
        /// 认证标记
        /// </summary>
        public byte AlertLogin { get; set; }

        /// <summary>
        /// 运营商IP
        /// </summary>
        public byte NetworkSupporterIp { get; set; }

        /// <summary>
        /// 统计周期
        /// </summary>
        public Int16 UpdateStatisticsInterval { get; set; }

        /// <summary>
        /// 升级公告
        /// </summary>
        public string UpdateNotice { get; set; }

        /// <summary>
        /// 通知信息CRC校验
        /// </summary>
        public Int16 NoticeCrc { get; set; }

        /// <summary>
        /// 显示方式
        /// </summary>
        public char NoticeShowType { get; set; }

        /// <summary>
        /// 业务类接口
        /// </summary>
        public string[] DispatchHost { get; set; }

        /// <summary>
        /// 微服务相关线路
        /// </summary>
        public List<ServiceServer> ServiceHosts { get; set; }

        /// <summary>
        /// 是否允许港股或美股行情,0x00表示不允许，0x01表示允许
        /// </summary>
        public byte OverSeasLimited { get; set; }

        /// <summary>
        ///  IPv6业务类接口
        /// </summary>
        public string[] DispatchHostIpV6 { get; set; }
    }
}
