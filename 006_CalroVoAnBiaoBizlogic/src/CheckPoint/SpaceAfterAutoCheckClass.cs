/*
 * Defines a paragraph check, registered with "Paragraph;PreParagraph" as its second attribute
 * argument, whose Check, Optimize and GetCheckDetail overrides all return null without using the
 * document, format or layout collector.
 */
using System;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;

using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Bizlogic.Util;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph;PreParagraph", "", GlobalContext.CheckType.NONE, false)]
    public class SpaceAfterAutoCheckClass : CheckBase
    {
        private SpaceUtil spaceUtil = new SpaceUtil();
        /// <summary>
        /// Returns null whatever control name, paragraph or tab index is passed in, so it yields no
        /// CheckMsg.
        /// </summary>
        public override CheckMsg Check(string conrolTypeAndName, Document doc, Object para, FormatInfo format, LayoutCollector docInfoCollector, int tabIndex)
        {
            return null;
        }
/// <summary>
        /// 优化操作
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="para"></param>
        /// <param name="format"></param>
        /// <param name="docInfoCollector"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, Object para, FormatInfo format, LayoutCollector docInfoCollector, int tabIndex)
        {
            return null;
        }


        /// <summary>
        /// Returns null for any FormatInfo, including a null one.
        /// </summary>
        public override object GetCheckDetail(FormatInfo format)
        {
            return null;
        }
    }
}
