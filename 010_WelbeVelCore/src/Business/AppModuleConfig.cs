/*
 * Describes one entry of the module list file and loads the whole list from a config directory, so
 * callers get code, description and argument for each module.
 */
using System.Collections.Generic;
using System.IO;
using WelbeVel.Base.Helpers;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 功能模块配置（Config/appmodule.json中的列表）：模块代码、说明、参数。
    /// 如TradeDZHwt的Args为交易显示方式TradeShowModelEnum的名称。
    /// </summary>
    public class AppModuleConfig
    {
        public const string FileName = "appmodule.json";

        public string ModuleCode { get; set; }

        public string Description { get; set; }

        public string Args { get; set; }

        /// <summary>
        /// 读取配置目录下的模块列表，没有该文件时为空列表。
        /// </summary>
        public static List<AppModuleConfig> Load(string configDirectory)
        {
            string path = Path.Combine(configDirectory, FileName);
            // The ?? covers both a missing file and a file whose JSON yields null, so callers
            // always receive a list they can enumerate.
            return (File.Exists(path) ? NewtonJsonHelper.ToObject<List<AppModuleConfig>>(File.ReadAllText(path)) : null) ?? new List<AppModuleConfig>();
        }
    }
}
