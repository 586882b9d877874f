using System;
using System.IO;
using System.Text;

namespace CalroVo.Update.Bizlogic
{
    /// <summary>
    /// 更新服务日志：每天一个文件，写在程序目录的 Log 文件夹下
    /// </summary>
    public static class Log2
    {
        private static readonly object lockObj = new object();

        /// <summary>
        /// 写日志（带时间），写失败时不影响调用方
        /// </summary>
        /// <param name="message">日志内容</param>
        public static void InsertLog(string message)
        {
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                lock (lockObj)
                {
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(Path.Combine(dir, "Update" + DateTime.Now.ToString("yyyyMMdd") + ".log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
