/*
 * Runs one bid-list check for a WPF screen and reports the outcome through the shared rInfo
 * object. StartQingBiao works in fixed stages: an optional AnBiao error count with a background
 * thread animating the progress bar, an optional giving-status call, a balance charge, a usage
 * record, and an import into a fresh temporary folder. A flag shared between the calling thread
 * and the progress thread controls the animation. All progress text and percentages pass through
 * formControlShow.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.IO;
using System.Xml.Serialization;

using System.Security.Cryptography;
using Microsoft.Win32;

namespace CalroVo.Bizlogic.QingBiaoBizlogic
{
    public class JSBQBListCheck
    {
        /// <summary>
        /// 界面上控件控制器
        /// </summary>
        private CalroVo.ZTBIntelligentEvaluation.Common.FormControlShow formControlShow = new CalroVo.ZTBIntelligentEvaluation.Common.FormControlShow();

        /// <summary>
        /// 进度条
        /// </summary>
        private ProgressBar _processBar = null;
        /// <summary>
        /// 进度描述
        /// </summary>
        private Label _processMsgLabel = null;
        /// <summary>
        /// 进度百分比描述
        /// </summary>
        private Label _processPerLabel = null;
        /// <summary>
        /// 清标地区
        /// </summary>
        private string _areaCode = null;
        /// <summary>
        /// 项目类型
        /// </summary>
        private string _projectType = null;

        /// <summary>
        /// Bid file path, used here only to decide whether the AnBiao free-check call is made.
        /// </summary>
        private string _tbFilePath = null;

        /// <summary>
        /// Written by StartQingBiao and read in ProcessBarShow's loop on another thread; volatile
        /// makes the loop see the change to false so it can end.
        /// </summary>
        private volatile bool _anBiaoRunning = false;

        /// <summary>
        /// 文件验证结果（全局共享）
        /// </summary>
        public QingBiaoModel.ReturnInfo rInfo = new QingBiaoModel.ReturnInfo();

        /// <summary>
        /// 投标清单清标
        /// </summary>
        public JSBQBListCheck(System.Windows.Controls.ProgressBar bar, System.Windows.Controls.Label msgLb, System.Windows.Controls.Label percentLb, string areaCode, string projectType, string tbFilePath)
        {
            this._processBar = bar;
            this._processMsgLabel = msgLb;
            this._processPerLabel = percentLb;
            this._areaCode = areaCode;
            // rInfo starts as success with an empty message, and later stages only set it to
            // failure.
            this.rInfo.isSuccess = true;
            this.rInfo.msg = "";
            this._projectType = projectType;
            this._tbFilePath = tbFilePath;
        }

        /// <summary>
        /// 开始投标清单清标
        /// </summary>
        /// <returns></returns>
        public QingBiaoModel.ReturnInfo StartQingBiao()
        {
            try
            {
                // The AnBiao stage runs only when both project flags are true and an AnBiao file
                // path is found.
                if (QingBiaoModel.GlobalQingBiao.gPro.IsAllowAnBiao && QingBiaoModel.GlobalQingBiao.gPro.IsAdvanced)
                {
                    if (QingBiaoHelper.AnBiaoHelper.GetAnBiaoFilePath().isSuccess)
                    {
                        // The error count is reset so the count from GetAnBiaoErrCnt starts from
                        // zero.
                        QingBiaoModel.GlobalQingBiao.gDate.AnBiaoInfo.ErrCnt = 0;
                        // The progress thread loops until the error count is done and is then
                        // stopped; IsBackground lets the process exit while it still runs.
                        _anBiaoRunning = true;
                        System.Threading.Thread thread = new System.Threading.Thread(ProcessBarShow);
                        thread.IsBackground = true;
                        thread.Start();

                        // The finally block clears the flag and joins the thread even when
                        // GetAnBiaoErrCnt throws, so the animation stops before the exception
                        // reaches the outer catch.
                        try
                        {
                            //获取错误个数
                            QingBiaoHelper.AnBiaoHelper.GetAnBiaoErrCnt();
                        }
                        finally
                        {
                            _anBiaoRunning = false;
                            thread.Join();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CalroVo.ZTBIntelligentEvaluation.Common.Log.Write2LogFiles("暗标检查错误：" + ex.Message + Environment.NewLine + ex.StackTrace);
                rInfo.isSuccess = false;
                // A message containing the page-limit text is shown as it is; any other AnBiao
                // exception gets the generic message, and the method returns before any charge.
                if (ex.Message.Contains("暗标文件超出10页"))
                {
                    rInfo.msg = ex.Message;
                }
                else
                {
                    rInfo.msg = "暗标检查出错，暗标文件超出页数或格式不符合要求";
                }
                return rInfo;
            }

            try
            {
                // The status call is made only for unencrypted files that IsCheckABFree accepts;
                // its errors are logged and the method still goes on to charging.
                if (QingBiaoModel.GlobalQingBiao.gPro.IsUnencryptedTBOnlyCheckJSBDoc && QingBiaoHelper.QingBiaoCommonHelper.IsCheckABFree(_tbFilePath, _areaCode))
                {
                    QingBiaoService.BridgeInvokeHel hel = new QingBiaoService.BridgeInvokeHel();
                    hel.GetQBGivingStatus(QingBiaoModel.GlobalQingBiao.gUser.UserGuid, QingBiaoModel.GlobalQingBiao.gPro.CityCode, QingBiaoModel.GlobalQingBiao.gPro.FreeABHash, "QBGivingPlanCheck");
                }
            }
            catch (Exception ex)
            {
                CalroVo.ZTBIntelligentEvaluation.Common.Log.Write2LogFiles("扣费提示运行错误：" + ex.Message + Environment.NewLine + ex.StackTrace);
            }

            // Charging is skipped when IsABFree is set; a failed charge returns before usage is
            // recorded or anything is imported.
            if (!QingBiaoModel.GlobalQingBiao.gPro.IsABFree)
            {
                if (!QingBiaoHelper.QingBiaoCommonHelper.CostQBMoeney(_areaCode, QingBiaoHelper.QingBiaoCommonHelper.GetCostType()))
                {
                    //余额不足
                    rInfo.isSuccess = false;
                    rInfo.msg = "系统检测到您的余额不足";
                    return rInfo;
                }
            }


            //开始清标
            QingBiaoHelper.QingBiaoCommonHelper.RecordQBUseInfo(_areaCode, _projectType);

            try
            {
                // A new GUID folder under the application base directory keeps each run's import
                // files apart, for example Temp\<guid>\导入数据.rar.
                string tempImportFile = AppDomain.CurrentDomain.BaseDirectory + "Temp\\" + Guid.NewGuid().ToString() + "\\";
                if (!Directory.Exists(tempImportFile)) Directory.CreateDirectory(tempImportFile);
                ImportExcel import = new ImportExcel();
                import.ImportAll(tempImportFile + "导入数据.rar", 2);
            }
            catch (Exception ex)
            {
                // Import errors are logged and reported through rInfo.
                CalroVo.ZTBIntelligentEvaluation.Common.Log.Write2LogFiles("导入信息出错：" + ex.Message + Environment.NewLine + ex.StackTrace);
                // An import failure does not return early, so the bar is still set to 100 and the
                // failed rInfo is returned.
                rInfo.isSuccess = false;
                rInfo.msg = "导入信息出错";
            }
            // Reached on both the success path and the import-failure path.
            ImportProgressBar("处理完成", 100, "");
            return rInfo;
        }

        private void ProcessBarShow()
        {
            // The percent runs 10, 20 … 90; at 100 it wraps back to 10, so the bar cycles without
            // reaching 100, one step every 500 ms, until _anBiaoRunning is false.
            int process = 0;
            while (_anBiaoRunning)
            {
                process += 10;
                process = process >= 100 ? 10 : process;
                ImportProgressBar("暗标审查中", process, "");
                System.Threading.Thread.Sleep(500);
            }
        }

        /// <summary>
        /// 导入进度条
        /// </summary>
        /// <param name="stepUserTime">提示</param>
        protected void ImportProgressBar(string stepName, int percent, string stepUserTime)
        {
            // Only the percent and step name reach the labels and the bar.
            formControlShow.SetWPFProgressBar(_processBar, _processMsgLabel, _processPerLabel, percent, stepName);
        }

        /// <summary>
        /// 清标进度条
        /// </summary>
        protected void QingBiaoProgressBar(string stepName, string dWName, string dWGCName, int process)
        {
            string message = "";
            // With no dWGCName the step name is shown alone; otherwise, for example, stepName "X"
            // and dWGCName "Y" give "Y:X".
            if (string.IsNullOrEmpty(dWGCName))
            {
                message = stepName;
            }
            else
            {
                message = dWGCName + ":" + stepName;
            }
            // Messages containing "开始检查数据" are dropped, so the labels and bar keep their previous
            // values.
            if (!message.Contains("开始检查数据"))
            {
                formControlShow.SetWPFProgressBar(_processBar, _processMsgLabel, _processPerLabel, process, message);
            }
        }
    }
}
