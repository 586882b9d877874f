/*
 * Declares a check point, registered through the CheckMethod attribute, that derives from
 * CheckBase and overrides its Check, Optimize and GetCheckDetail hooks. As shown, each override
 * returns null without reading the document, format or layout collector, and both helper methods
 * return true without inspecting the run. The public rtnErrorMsgLst field starts as an empty list,
 * and no method here adds to it.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 检测通用字体设置格式：不同等级文档使用的字体大小不同
    /// </summary>
    [CheckMethod("Run", "Run", "", CheckType.NONE, false)]
    public class FontSizeForDiffDocCheckClass : CheckBase
    {
        //获取错误消息集合
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// 检测通用字体设置格式成分匹配度
        /// </summary>
        /// <param name="docId"></param>
        /// <param name="doc"></param>
        /// <param name="paras"></param>
        /// <param name="format"></param>
        /// <param name="layoutCollector"></param>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public override CheckMsg Check(string docId, Document doc, object paras, FormatInfo format, LayoutCollector layoutCollector, int templateId)
        {
            // Returns null for every docId, document and template, so no CheckMsg comes from this
            // check.
            return null;
        }
        public override CheckMsg Optimize(Document doc, object paras, FormatInfo format, LayoutCollector layoutCollector, int templateId)
        {
            // Returns null and leaves the document unchanged.
            return null;
        }

        /// <summary>
        /// 字体大小适配
        /// </summary>
        /// <param name="run"></param>
        /// <param name="maxFontSize"></param>
        /// <returns></returns>
        public bool FitFontSize(Run run, double maxFontSize)
        {
            // Returns true for any run and any maxFontSize, including zero or negative, without
            // changing the run's font.
            return true;
        }

        private bool DetectErrPointStyleBias(Aspose.Words.Run run, string categoryId, FormatInfo format, LayoutCollector layoutCollector, string resultId, string checkType, Document doc, int templateId, bool isToCreateErrorKeywordLocInfo = true)
        {
            // Returns true whatever its arguments are.
            return true;
        }

        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // Returns null for any formatInfo.
            return null;
        }
    }
}
