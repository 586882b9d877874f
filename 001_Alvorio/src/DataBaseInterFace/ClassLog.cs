/*
 * Records log text by handing each message straight to an optional callback and, when isOpen is
 * set, queuing it on the thread pool so a worker appends a timestamped UTF-8 entry to a per-day
 * text file. The target folder is fixed at construction as folder/日志/guid. File writes from every
 * ClassLog instance go through one static lock. After the first failed write, that instance
 * silently drops all later file writes, while the callback keeps firing. MethodLog and the
 * exception overload only build text, then go through WriteLog(string).
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.Runtime.CompilerServices;

namespace DataBaseInterFace
{
    /// <summary>
    /// 类日志记录
    /// </summary>
    public class ClassLog
    {
        private FileStream fs;
        /// <summary>
        /// 绑定日志的回调函数
        /// </summary>
        public Action<string, string> CallBack;
        /// <summary>
        /// Passed as the first callback argument and used as the last folder segment; it becomes
        /// empty when no guid is given, so entries land directly in 日志.
        /// </summary>
        public string threadGuid;

        private StreamWriter sw;
        /// <summary>
        /// 是否打开日志
        /// </summary>
        public bool isOpen;
        /// <summary>
        /// 程序退出标记
        /// </summary>
        private bool _Exit = true;
        private string logPath;
        /// <summary>
        /// Static, so appends from all instances, even ones with different folders, run one at a
        /// time.
        /// </summary>
        private static volatile object lockWriteLog = new object();
        static ReaderWriterLockSlim readerWriterLockSlim = new ReaderWriterLockSlim();
        /// <summary>
        /// 异步记录日志
        /// </summary>
        /// <param name="log"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void WriteLog(string log)
        {
            // Runs synchronously on the caller's thread before queuing. An exception thrown by the
            // callback reaches the caller and skips the file write.
            if (CallBack != null)
            {
                CallBack(this.threadGuid, log);
            }
            if (isOpen)
            {
                // Queued items have no guaranteed order, so entries can land out of order. The
                // timestamp is taken when the worker runs, not when WriteLog was called.
                System.Threading.ThreadPool.QueueUserWorkItem(WriteLogCallback, log);
            }
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void WriteLogCallback(object f)
        {
            WriteLogToFile((string)f);
        }

        /// <summary>
        ///  记录异常日志
        /// </summary>
        /// <param name="ex">异常</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void WriteLog(System.Exception ex)
        {
            if (ex != null)
            {
                // Only the message and stack trace are kept; inner exceptions are not logged.
                string strLog = "Error:" + ex.Message + Environment.NewLine + ex.StackTrace;
                WriteLog(strLog);
            }
        }
        /// <summary>
        /// 函数进出日志
        /// </summary>
        /// <param name="para"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void MethodLog(params string[] para)
        {
            try
            {
                System.Text.StringBuilder strLog = new System.Text.StringBuilder();
                System.Diagnostics.StackTrace trace = new System.Diagnostics.StackTrace();
                // Frame 0 is MethodLog itself and frame 1 is its caller. A constructor reports
                // ".ctor", so the declaring type's assembly-qualified name is logged instead.
                System.Reflection.MethodBase frame = trace.GetFrames()[1].GetMethod();
                strLog.Append("程序进入:");
                if (frame.Name == ".ctor")
                {
                    strLog.Append(frame.DeclaringType.AssemblyQualifiedName);
                }
                else
                {
                    strLog.Append(frame.Name);
                }
                if (para == null || para.Length == 0)
                {
                    strLog.Append("\r\n函数没传参数");
                }
                else
                {
                    strLog.Append("\r\n函数参数为:");
                    // Each argument goes on its own line; a null entry appends nothing and leaves
                    // a blank line.
                    foreach (var p in para)
                    {
                        strLog.AppendLine();
                        strLog.Append(p);
                    }
                }
                WriteLog(strLog.ToString());
            }
            catch (Exception ex)
            {
                WriteLog("\r\n函数传参记录日志出错:" + ex.Message);
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ClassLog(string folder,string _guid=null)
        {
            threadGuid = _guid;
            if (threadGuid==null)
            {
                threadGuid = "";
            }
            // For example, folder "C:\data" with guid "abc" gives C:\data\日志\abc, and no guid
            // gives C:\data\日志.
            this.logPath = Path.Combine(folder, "日志", threadGuid);
            _Exit = true;
        }
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        ~ClassLog()
        {
            if (fs != null)
                fs.Close();
        }

        /// <summary>
        /// 写入日志路径
        /// </summary>
        /// <param name="logStr"></param>
        /// <returns></returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private bool WriteLogToFile(string logStr)
        {
            #region
            lock (lockWriteLog)
            {
                #region 

                // Reports success without writing once disabled, so the return value cannot tell a
                // dropped entry from a written one.
                if (!_Exit)
                {
                    return true;
                }
                try
                {
                    #region 1.本次执行，将当前日志写入文件

                    #region 1.2打开文件
                    if (!Directory.Exists(logPath))
                    {
                        Directory.CreateDirectory(logPath);
                    }
                    // The file is named yyyyMMdd.txt from the local date. Append creates it if
                    // missing, and ReadWrite sharing lets other readers and writers keep it open
                    // meanwhile.
                    using (FileStream log = new FileStream(Path.Combine(logPath, DateTime.Now.ToString("yyyyMMdd") + ".txt"),
                    FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    {

                        #region 1.4 写入：将本日志写入文件中
                        //1.4.1 写一行数据到log文件
                        byte[] byteArray = Encoding.UTF8.GetBytes(Environment.NewLine +
                            DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff") +
                            ":" + logStr);
                        // The newline comes before each entry, so the file starts with an empty
                        // line and has no trailing newline.
                        log.Write(
                            byteArray,
                            0,
                            byteArray.Length
                        );
                        #endregion

                        #region 1.5 关闭文件
                        log.Close();
                        #endregion
                        return true;  //操作成功
                    }


                    #endregion

                    #endregion
                }
                catch
                {
                    //如果日志写入失败
                    //锁定程序，使程序只能重启累加写入
                    _Exit = false;
                    // This covers failures in directory creation, opening and writing alike.
                    return false;
                }
                #endregion
            }
            #endregion
        }
    }
}
