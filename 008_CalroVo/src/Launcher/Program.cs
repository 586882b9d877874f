/*
 * Entry point that registers an assembly resolver and then, with no arguments, only prepares
 * WinForms rendering and calls SM4Helper.Instance.Init before exiting. With arguments, it joins
 * them into a folder path, reads Inter.json from that folder into an InteraInfo and parses its
 * ParamData as a string dictionary. For one specific task name it shows a QingBiaoProcess dialog.
 * If anything throws after the arguments are read, it logs the error and, when the InteraInfo was
 * already parsed, writes it back as Result.json under its LogFilePath.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using CalroVo.ZTBIntelligentEvaluation.Common;
using CalroVo.QB;
using CalroVo.QB.Bizlogic;

namespace Launcher
{
    internal class StartupProgram
    {

        [STAThread]
        static void Main(string[] o)
        {
            // Registered first so that assemblies the runtime cannot locate are then looked up in
            // the Lib folder.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
            bool isnull = o.Length == 0;
            if (isnull)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                SM4Helper.Instance.Init();
                return;
            }
            string argsText = "";
            InteraInfo inter = null;
            int i = 0;
            // Arguments are joined with single spaces, so a folder path containing spaces that
            // arrives split into several arguments is rebuilt as one path.
            foreach (string arg in o)
            {
                if (i < o.Length)
                {
                    argsText += arg + " ";
                    i++;
                }
            }
            argsText = argsText.TrimEnd(' ');
            Log.Write2LogFiles("流程参数：" + argsText);
            try
            {
                //流程参数
                inter = null;
                string strJson = ReadFileText(argsText);
                // An empty path or a missing Inter.json yields an empty string, so the run ends
                // after logging, and no Result.json is written because inter is still null.
                if (string.IsNullOrEmpty(strJson))
                {
                    Log.Write2LogFiles("参数：" + argsText);
                    return;
                }
                inter = JSONHelper.DeserializeObject<InteraInfo>(strJson);
                string taskName = inter.TaskName;
                Dictionary<string, string> datas = JSONHelper.DeserializeObject<Dictionary<string, string>>(inter.ParamData);
                if (taskName.Equals("查询模板信息"))
                {
                    QingBiaoProcess main = new QingBiaoProcess(datas, inter);
                    main.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Log.Write2LogFiles("参数错误：提示" + ex.Message + Environment.NewLine + ex.StackTrace);
                // A result can only be reported once deserialization succeeded, since LogFilePath
                // comes from the parsed InteraInfo.
                if (inter != null)
                {
                    inter.Message = 0;
                    inter.Content = ex.ToString();
                    WriteResultFile(inter);
                }
            }
            return;

        }

        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            //程序集名称
            string pszAsmName = args.Name;
            //这里做特殊处理，大家应该都知道dll动态加载是要assemblyname,version....,
            //这里指定的时候没有指定version，这样指定程序集必须是严格符合指定名称的程序集,不符合就会抛出异常，
            //这里我们将version去除，只获取程序集的ｎａｍｅ，
            //这样我们可以实现加载任意版本的程序集　
            pszAsmName = pszAsmName.Split(',')[0];
            pszAsmName = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lib"), pszAsmName);
            pszAsmName = string.Format("{0}.dll", pszAsmName);

            if (File.Exists(pszAsmName))
            {
                return System.Reflection.Assembly.LoadFrom(pszAsmName);
            }
            else
            {
                // Returning null lets the runtime report its usual load failure.
                return null;
            }
        }

        public static string ReadFileText(object o)
        {
            string path = (string)o;
            if (string.IsNullOrEmpty(path) || !File.Exists(path + "\\Inter.json"))
            {
                return "";
            }
            return File.ReadAllText(path + "\\Inter.json", Encoding.UTF8);
        }

        public static void WriteResultFile(object o)
        {
            InteraInfo inter = (InteraInfo)o;
            // Without a LogFilePath the result is dropped; otherwise any existing Result.json
            // there is overwritten.
            if (!string.IsNullOrEmpty(inter.LogFilePath))
            {
                File.WriteAllText(inter.LogFilePath + "\\Result.json", JSONHelper.JsonSerializer(inter), Encoding.UTF8);
            }
        }
    }
}
