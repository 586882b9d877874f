using System;
using Serilog;

namespace CalroVo.AnBiao.Core.Helper
{
    /// <summary>
    /// 错误日志（写到 Serilog）
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// 写一条错误日志
        /// </summary>
        public static void Error(string message, Exception ex)
        {
            Log.Logger.Error(ex, message);
        }
    }

    /// <summary>
    /// 文档格式
    /// </summary>
    public enum FileType
    {
        DOCX
    }
}
