/*
 * Shows a small WinForms window that hosts a WPF progress bar and two labels, then runs the
 * bid-clearing check on a background thread. The constructor first copies launch parameters onto
 * the shared GlobalQingBiao.gPro, because the check object is built from values read out of gPro.
 * Starting from the Shown event, the background thread runs the check and stores a success flag
 * and message in the shared InteraInfo. It then saves or sends that result and queues Close back
 * onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using CalroVo.Bizlogic.QingBiaoBizlogic;
using CalroVo.Bizlogic.QingBiaoModel;
using CalroVo.QB.Bizlogic;
using CalroVo.ZTBIntelligentEvaluation.Common;

namespace CalroVo.QB
{
    /// <summary>
    /// 清标进度窗体：承载WPF进度条和两个提示标签，后台执行清标，完成后写回结果文件并关闭
    /// </summary>
    /// <remarks>
    /// 不保存WPF或WindowsFormsIntegration类型的字段：这些控件只在构造函数中创建，
    /// 程序入口在加载本类时不需要WPF程序集。
    /// </remarks>
    public class QingBiaoProcess : Form
    {
        /// <summary>
        /// Shared with the caller. RunQingBiao sets Message (1 for success, 0 for failure) and
        /// Content, and WriteResult then saves or sends it.
        /// </summary>
        private readonly InteraInfo _inter;

        /// <summary>
        /// 开始清标（窗体显示后在后台线程执行）
        /// </summary>
        private readonly Func<ReturnInfo> _startQingBiao;

        /// <param name="paramlist">ParamData中的参数</param>
        /// <param name="inter">全局交互参数，结果写回其中</param>
        public QingBiaoProcess(Dictionary<string, string> paramlist, InteraInfo inter)
        {
            _inter = inter;
            // Must come before the JSBQBListCheck construction below, which reads area code,
            // project type and file path from gPro at that moment.
            FillPro(paramlist);

            // A range of 0 to 100 lets a percent value be assigned to Value directly.
            System.Windows.Controls.ProgressBar bar = new System.Windows.Controls.ProgressBar { Height = 20, Minimum = 0, Maximum = 100 };
            System.Windows.Controls.Label msgLabel = new System.Windows.Controls.Label();
            System.Windows.Controls.Label percentLabel = new System.Windows.Controls.Label();
            System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
            panel.Children.Add(msgLabel);
            panel.Children.Add(bar);
            panel.Children.Add(percentLabel);
            // ElementHost places the WPF panel inside the WinForms window and fills the whole
            // client area.
            Controls.Add(new ElementHost { Dock = DockStyle.Fill, Child = panel });

            Text = "清标";
            Width = 420;
            Height = 150;
            StartPosition = FormStartPosition.CenterScreen;

            // The check receives the bar and labels so it can report progress. They belong to this
            // window's UI thread.
            JSBQBListCheck check = new JSBQBListCheck(bar, msgLabel, percentLabel, GlobalQingBiao.gPro.XsdAreaCode, GlobalQingBiao.gPro.ProjectType, GlobalQingBiao.gPro.TBFilePath);
            _startQingBiao = check.StartQingBiao;
            // Starting on Shown makes the window visible before work begins. As a background
            // thread, it does not keep the process alive on its own.
            Shown += (sender, e) => new Thread(RunQingBiao) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 用参数中与清标属性同名的值设置 GlobalQingBiao.gPro
        /// </summary>
        private static void FillPro(Dictionary<string, string> paramlist)
        {
            foreach (KeyValuePair<string, string> item in paramlist)
            {
                // 是否免费由计费决定，不能由启动参数指定
                if (item.Key == "IsABFree")
                    continue;
                // Public, case-sensitive lookup, so a key must match the property name exactly.
                // Unmatched or read-only keys are skipped.
                PropertyInfo property = typeof(QingBiao_Pro).GetProperty(item.Key);
                if (property == null || !property.CanWrite)
                    continue;
                object value = item.Value;
                // "1" or "true" in any case gives true. Anything else, such as "0" or "yes", gives
                // false. For other property types the string is passed as is, so a non-string type
                // makes SetValue throw.
                if (property.PropertyType == typeof(bool))
                    value = item.Value == "1" || string.Equals(item.Value, "true", StringComparison.OrdinalIgnoreCase);
                property.SetValue(GlobalQingBiao.gPro, value, null);
            }
        }

        /// <summary>
        /// 后台清标，结果写回交互参数后回到界面线程关闭窗体
        /// </summary>
        private void RunQingBiao()
        {
            try
            {
                // Runs on the background thread. Progress updates reach the controls through their
                // dispatcher.
                ReturnInfo rInfo = _startQingBiao();
                _inter.Message = rInfo.isSuccess ? 1 : 0;
                _inter.Content = rInfo.msg;
            }
            catch (Exception ex)
            {
                // Any exception is logged and turned into a failure result, so the result is still
                // written and the window still closes.
                Log.Write2LogFiles("清标出现错误：" + ex.Message + Environment.NewLine + ex.StackTrace);
                _inter.Message = 0;
                _inter.Content = ex.ToString();
            }
            WriteResult();
            // Close must run on the UI thread. BeginInvoke queues it without making this thread
            // wait.
            BeginInvoke(new Action(Close));
        }

        /// <summary>
        /// 按启动程序的约定写结果文件：Launcher（查询模板信息）写 文件夹\Result.json，CalroVo.QB 写 前缀+Res.Json
        /// </summary>
        private void WriteResult()
        {
            // The task name decides the result channel: a JSON file for this task,
            // Program.send_Msg for all others.
            if (_inter.TaskName == "查询模板信息")
            {
                // With no folder path, nothing is written. The whole InteraInfo is serialized as
                // UTF-8 JSON.
                if (!string.IsNullOrEmpty(_inter.LogFilePath))
                    File.WriteAllText(_inter.LogFilePath + "\\Result.json", JSONHelper.JsonSerializer(_inter), Encoding.UTF8);
            }
            else
            {
                Program.send_Msg(_inter);
            }
        }
    }
}
