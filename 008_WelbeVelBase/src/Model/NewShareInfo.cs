/*
 * Mirrors the new-share JSON reply with lowercase names matching its keys; data has no
 * initializer, so it is null until set.
 */
using System.Collections.Generic;

namespace WelbeVel.Model
{
    /// <summary>
    /// 新股信息服务的应答：{"header":{"vs":"yyyyMMdd"},"data":[{"name","code","DSymbol"}]}。
    /// </summary>
    public class NewShareInfo
    {
        public NewShareHeader header { get; set; }

        public List<NewShareData> data { get; set; }
    }
}
