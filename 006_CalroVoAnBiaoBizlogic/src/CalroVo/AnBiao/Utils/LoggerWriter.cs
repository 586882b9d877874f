using System.Diagnostics;

namespace CalroVo.AnBiao.Utils
{
    /// <summary>
    /// 调试日志
    /// </summary>
    public static class LoggerWriter
    {
        /// <summary>
        /// 写一条调试日志（到 Trace 监听器）
        /// </summary>
        public static void Debug(string message)
        {
            Trace.WriteLine(message, "Debug");
        }
    }
}
