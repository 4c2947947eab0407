/*
 * Writes leveled log lines to a daily file, appending each entry under one lock so concurrent
 * threads do not interleave text. The level is read once when the type is first used, so changing
 * the environment variable later has no effect until the process restarts. Levels are numbered
 * Debug 0, Info 1, Warn 2 and Error 3. A message is written when the configured number is at or
 * below the message's own.
 */
using System;
using System.IO;
using System.Text;

namespace WelbeVel.Base.Log
{
    /// <summary>
    /// 日志：按天写入程序目录下Log文件夹中的文本文件。级别由环境变量WELBEVEL_LOG_LEVEL
    /// （Debug、Info、Warn、Error）决定，缺省为Info。
    /// </summary>
    public static class Logger
    {
        private static readonly object writeLock = new object();
        private static readonly int level = ReadLevel();

        public static bool IsDebugEnabled => level <= 0;

        public static bool IsWarnEnabled => level <= 2;

        public static void Debug(string format, params object[] args)
        {
            // With no args, formatting is skipped, so a message containing braces is logged as-is
            // instead of making string.Format throw.
            if (IsDebugEnabled)
                Write("DEBUG", args == null || args.Length == 0 ? format : string.Format(format, args), null);
        }

        public static void Info(string message)
        {
            if (level <= 1)
                Write("INFO", message, null);
        }

        public static void Warn(string message)
        {
            if (IsWarnEnabled)
                Write("WARN", message, null);
        }

        public static void Error(string message)
        {
            // Error does not check the level, so error entries are written whatever the setting
            // is.
            Write("ERROR", message, null);
        }

        public static void Error(string message, Exception exception)
        {
            Write("ERROR", message, exception);
        }

        public static void Error(string format, object arg0, object arg1)
        {
            Write("ERROR", string.Format(format, arg0, arg1), null);
        }

        private static int ReadLevel()
        {
            // The comparison ignores case. Missing or unknown values, including "info", fall to
            // level 1.
            switch ((Environment.GetEnvironmentVariable("WELBEVEL_LOG_LEVEL") ?? "").ToLowerInvariant())
            {
                case "debug": return 0;
                case "warn": return 2;
                case "error": return 3;
                default: return 1;
            }
        }

        private static void Write(string levelName, string message, Exception exception)
        {
            var text = new StringBuilder();
            text.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")).Append(" [").Append(levelName).Append("] ").Append(message);
            if (exception != null)
                text.AppendLine().Append(exception);
            // IO and permission errors are swallowed so a logging failure never reaches the
            // caller. Other exception types still propagate.
            try
            {
                lock (writeLock)
                {
                    string directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                    Directory.CreateDirectory(directory);
                    // The file name is computed at write time, so entries after midnight go to the
                    // next day's file. The folder is created on demand.
                    File.AppendAllText(Path.Combine(directory, DateTime.Now.ToString("yyyyMMdd") + ".log"), text.AppendLine().ToString(), Encoding.UTF8);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
