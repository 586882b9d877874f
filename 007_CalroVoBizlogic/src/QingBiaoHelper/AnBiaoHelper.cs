/*
 * Finds the 暗标 Word document from the bid file path in the shared GlobalQingBiao state and runs a
 * dynamically loaded rule library over it. GetAnBiaoErrCnt first calls GetAnBiaoFilePath. It then
 * passes the document path and format template to the library's entry class as JSON, keeps the
 * returned dictionary in CheckResult, and writes the error count into global data. The 10-page
 * limit is checked only after ErrCnt is stored, so an oversized document still updates the count
 * before the exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalroVo.Bizlogic.QingBiaoCommon;
using CalroVo.Bizlogic.QingBiaoModel;
using CalroVo.ZTBIntelligentEvaluation.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CalroVo.Bizlogic.QingBiaoHelper
{
    /// <summary>
    /// 暗标检查帮助类
    /// </summary>
    public class AnBiaoHelper
    {
        /// <summary>
        /// 暗标检查点库（DLL\RuleDll\ 下）及其入口类
        /// </summary>
        private const string RuleDllName = "CalroVo.AnBiao.Bizlogic.dll";
        private const string RuleEntryName = "CalroVo.AnBiao.Bizlogic.AnBiaoCheckEntry";

        /// <summary>
        /// 最近一次暗标检查的结果：ErrCnt、PageCount、Findings（错误明细 JSON：Rule、Message、Page）
        /// </summary>
        public static Dictionary<string, string> CheckResult { get; private set; }

        /// <summary>
        /// 获取暗标文件路径（msg）：投标文件本身是 Word 文档时即为它，是文件夹时取其中的 Word 文档（优先名称含“暗标”、“技术”的）
        /// </summary>
        public static ReturnInfo GetAnBiaoFilePath()
        {
            ReturnInfo rInfo = new ReturnInfo();
            string tbFilePath = GlobalQingBiao.gPro.TBFilePath;
            string anBiaoFilePath = null;
            if (!string.IsNullOrEmpty(tbFilePath) && File.Exists(tbFilePath) && tbFilePath.EndsWith(".docx", StringComparison.OrdinalIgnoreCase))
            {
                anBiaoFilePath = tbFilePath;
            }
            else if (!string.IsNullOrEmpty(tbFilePath) && Directory.Exists(tbFilePath))
            {
                // Sorting by full path makes the choice repeatable: among several matches the
                // alphabetically first path wins, e.g. a\x暗标.docx before b\暗标.docx.
                List<string> docs = Directory.GetFiles(tbFilePath, "*.docx", SearchOption.AllDirectories).OrderBy(f => f).ToList();
                anBiaoFilePath = docs.FirstOrDefault(f => Path.GetFileName(f).Contains("暗标"))
                    ?? docs.FirstOrDefault(f => Path.GetFileName(f).Contains("技术"))
                    ?? docs.FirstOrDefault();
            }
            // Fails only when the path is empty, does not exist, is a non-.docx file, or is a
            // folder with no .docx anywhere below it.
            rInfo.isSuccess = anBiaoFilePath != null;
            rInfo.msg = rInfo.isSuccess ? anBiaoFilePath : "没有暗标文件";
            return rInfo;
        }

        /// <summary>
        /// 获取暗标错误个数（写入 GlobalQingBiao.gDate.AnBiaoInfo.ErrCnt）：按暗标格式模板执行暗标检查点库，超过10页时报错
        /// </summary>
        public static void GetAnBiaoErrCnt()
        {
            ReturnInfo file = GetAnBiaoFilePath();
            if (!file.isSuccess)
            {
                throw new Exception(file.msg);
            }
            // An empty template becomes {} so JObject.Parse does not throw, but a malformed
            // template still throws here.
            JObject param = new JObject
            {
                { "FilePath", file.msg },
                { "FormatInfoNew", JObject.Parse(string.IsNullOrEmpty(GlobalQingBiao.gPro.AnBiaoFormat) ? "{}" : GlobalQingBiao.gPro.AnBiaoFormat) }
            };
            AssemblyDynamicLoader loader = new AssemblyDynamicLoader();
            try
            {
                CheckResult = loader.InvokeMethod_Dic(RuleDllName, RuleEntryName, param.ToString(Formatting.None), new List<string>(), "");
            }
            finally
            {
                // Because this is in finally, Unload is called whether InvokeMethod_Dic returns or
                // throws.
                loader.Unload();
            }
            if (CheckResult == null)
            {
                throw new Exception("暗标检查出错：" + file.msg);
            }
            // ErrCnt and PageCount must be integer strings. A missing key throws
            // KeyNotFoundException, and a non-number throws FormatException.
            GlobalQingBiao.gDate.AnBiaoInfo.ErrCnt = int.Parse(CheckResult["ErrCnt"]);
            Log.Write2LogFiles("暗标检查：" + file.msg + "，" + CheckResult["PageCount"] + "页，错误" + CheckResult["ErrCnt"] + "个：" + CheckResult["Findings"]);
            if (int.Parse(CheckResult["PageCount"]) > 10)
            {
                throw new Exception("暗标文件超出10页（共" + CheckResult["PageCount"] + "页）");
            }
        }
    }
}
