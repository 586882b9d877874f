/*
 * With arguments, the program joins them into a base path, reads "<path>Par.Json", deserializes an
 * InteraInfo from it, and for one task name opens the QingBiaoProcess dialog with the parameters
 * carried in that info. If any step throws after the info was parsed, the error is logged and the
 * info is written back with Message 0 and the exception text through send_Msg. An assembly resolve
 * handler loads missing dependencies from a Resource folder beside the executable. Without
 * arguments only visual styles are set, and Main then returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CalroVo.QB.Bizlogic;
using CalroVo.ZTBIntelligentEvaluation.Common;


namespace CalroVo.QB
{
    internal class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Registered before any code that needs assemblies from the Resource folder runs.
            AppDomain.CurrentDomain.AssemblyResolve +=
                         new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            if (args.Length == 0)
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            }
            else
            {
                string logFilePath = "";//传送消息路径
                foreach (string item in args)
                {
                    // Arguments are rejoined with single spaces, so a path the shell split at
                    // spaces becomes one path again.
                    logFilePath += item + ' ';
                }
                logFilePath = logFilePath.TrimEnd(' ');
                Log.Write2LogFiles("程序输入参数：" + logFilePath);

                InteraInfo intingo = null;
                try
                {
                    string paramJson = read_Msg(logFilePath);
                    // intingo is still null here, so no response file is written for an empty or
                    // missing parameter file.
                    if (string.IsNullOrEmpty(paramJson)) { Log.Write2LogFiles("参数数据为空，传送地址：" + logFilePath); return; }
                    intingo = JSONHelper.DeserializeObject<InteraInfo>(paramJson);  //全局交互参数 
                    string taskName = intingo.TaskName;
                    // ParamData is itself a JSON string and is deserialized a second time into a
                    // string map.
                    Dictionary<string, string> paramlist = JSONHelper.DeserializeObject<Dictionary<string, string>>(intingo.ParamData);
                    List<string> pmlist = new List<string>();
                    // Any other task name falls through, and the process exits with no response
                    // file.
                    if (taskName.Equals("QGGThirdPartyEvaluationQuoteCompanyEvaluation"))
                    {
                        new QingBiaoProcess(paramlist, intingo).ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    Log.Write2LogFiles("输出生成程序出现错误：" + ex.Message + System.Environment.NewLine + ex.StackTrace);
                    if (intingo != null)
                    {
                        intingo.Message = 0;
                        intingo.Content = ex.ToString();
                        send_Msg(intingo);
                    }
                }
            }
        }

        /// <summary>
        /// 加载程序集处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string tempPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource");
            tempPath = System.IO.Path.Combine(tempPath, args.Name.Split(',')[0]);
            tempPath = string.Format("{0}.dll", tempPath);
            if (!System.IO.File.Exists(tempPath))
            {
                // Returning null leaves the load failure to the runtime.
                return null;
            }
            return System.Reflection.Assembly.LoadFrom(tempPath);
        }
        /// <summary>
        /// 读取消息传送
        /// </summary>
        /// <param name="logFilePath"></param>
        /// <returns></returns>
        public static string read_Msg(string logFilePath)
        {
            // logFilePath is a prefix, not a full name: "C:\tmp\job1" reads "C:\tmp\job1Par.Json".
            if (string.IsNullOrEmpty(logFilePath) || !File.Exists(logFilePath + "Par.Json"))
                return "";
            return File.ReadAllText(logFilePath + "Par.Json", Encoding.UTF8);
        }

        /// <summary>
        /// 向文件流输出消息
        /// </summary>
        /// <param name="intinfo"></param>
        public static void send_Msg(InteraInfo intinfo)
        {
            // The response prefix comes from the deserialized info, not from the command line.
            if (string.IsNullOrEmpty(intinfo.LogFilePath))
                return;
            File.WriteAllText(intinfo.LogFilePath + "Res.Json", JSONHelper.JsonSerializer(intinfo), Encoding.UTF8);
        }
    }
}
