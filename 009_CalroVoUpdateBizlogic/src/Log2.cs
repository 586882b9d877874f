using CalroVo.ZTBIntelligentEvaluation.Common;

namespace CalroVo.Update.Bizlogic
{
    /// <summary>
    /// 更新服务日志，写入程序的日志文件
    /// </summary>
    public static class Log2
    {
        /// <summary>
        /// 写日志（带时间），写失败时不影响调用方
        /// </summary>
        /// <param name="message">日志内容</param>
        public static void InsertLog(string message)
        {
            Log.Write2LogFiles(message);
        }
    }
}
