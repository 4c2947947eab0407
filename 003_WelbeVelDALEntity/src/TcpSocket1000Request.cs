using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 1000请求包Body
    /// </summary>
    public class TcpSocket1000Request
    {
        /// <summary>
        /// 合同版本号
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 终端验证码
        /// </summary>
        public string TerminalCode { get; set; }

        /// <summary>
        /// 终端类型
        /// </summary>
        public string TerminalType { get; set; }

        /// <summary>
        /// 用户当前状态，0表示正常，1表示试用, 2表示取消
        /// </summary>
        public byte UseFree { get; set; }

        /// <summary>
        /// 0代表不需要运营商ip，1代表需要ip
        /// </summary>
        public byte NetworkSupporter { get; set; }

        /// <summary>
        /// 微服务功能ID组
        /// </summary>
        public int[] ServiceIds { get; set; }

        /// <summary>
        /// 请求实体属性顺序 
        /// <para>请赋值：[nameof(Version), nameof(TerminalCode), nameof(TerminalType), nameof(UseFree), nameof(NetworkSupporter), nameof(ServiceIds)]</para>
        /// </summary>
        public string[] FieldOrder = new string[] { nameof(Version), nameof(TerminalCode), nameof(TerminalType), nameof(UseFree), nameof(NetworkSupporter), nameof(ServiceIds) };
    }
}
