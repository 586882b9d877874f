/*
 * Pushes progress values onto WPF controls from any thread.
 */
using System;
using System.Windows.Controls;

namespace CalroVo.ZTBIntelligentEvaluation.Common
{
    /// <summary>
    /// 界面控件显示
    /// </summary>
    public class FormControlShow
    {
        /// <summary>
        /// 在控件所属线程上更新WPF进度条、提示信息和百分比
        /// </summary>
        public void SetWPFProgressBar(ProgressBar bar, Label msgLabel, Label percentLabel, int percent, string message)
        {
            // Invoke runs the update on the bar's UI thread and blocks the caller until it
            // finishes. WPF controls throw if touched from another thread. A percent of 45 shows
            // as "45%".
            bar.Dispatcher.Invoke(new Action(() =>
            {
                bar.Value = percent;
                msgLabel.Content = message;
                percentLabel.Content = percent + "%";
            }));
        }
    }
}
