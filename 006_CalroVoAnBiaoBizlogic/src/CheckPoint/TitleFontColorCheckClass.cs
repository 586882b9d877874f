/*
 * A CheckBase subclass marked with CheckMethod, whose summary names it as the heading font-colour
 * check point. Check, Optimize and GetCheckDetail each return null whatever they are given.
 * TitleFontColor, RunFontColorCheck and CheckNumberFontColor have empty bodies, so no code in the
 * class writes to rtnErrorMsgLst.
 */
using System;
using System.Collections.Generic;
using CalroVo.AnBiao.Core.Model;
using System.Drawing;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Layout;
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 各级标题字色检查点
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleFontColorCheckClass : CheckBase
    {
        /// <summary>
        /// Holds error points for each instance; it is created empty and exposed as a public field.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        public override CheckMsg Check(string pdfName, Document doc, object checkMsg, FormatInfo rule, LayoutCollector layoutCollector, int pageCount)
        {
            return null;
        }

        /// <summary>
        /// The suppression permits exact floating-point equality comparisons, which its
        /// justification limits to tests against zero.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("G.CTL.01", "Comparison of floating point numbers with equality operator.", Justification = "<等于0判断安全>")]
        public override CheckMsg Optimize(Document doc, object checkMsg, FormatInfo format, LayoutCollector layoutCollector, int pageCount)
        {
            return null;
        }

        private void TitleFontColor(string pdfName, Document doc, FormatInfo format,
            Paragraph para, int paraIndex, bool isOpt)
        {

        }
        /// <summary>
        /// run is optional and is null when omitted.
        /// </summary>
        private void RunFontColorCheck(string pdfName, Paragraph para, Aspose.Words.Font eachfont, string fontTxt,
                    FormatInfo format, Document doc, int paraIndex, Run run = null)
        {

        }

        private void CheckNumberFontColor(Aspose.Words.Font eachfont, Paragraph para, FormatInfo format)
        {
        }

        public override object GetCheckDetail(FormatInfo format)
        {
            return null;
        }

    }
}
