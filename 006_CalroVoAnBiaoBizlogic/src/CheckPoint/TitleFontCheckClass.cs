/*
 * A CheckBase subclass registered with CheckMethod. Check, Optimize and GetCheckDetail each return
 * null regardless of input, and the three private helpers have empty bodies, so no code here adds
 * to rtnErrorMsgLst.
 */
using System.Collections.Generic;
using CalroVo.AnBiao.Core.Model;
using System.Drawing;
using Aspose.Words;
using CalroVo.AnBiao.Bizlogic.Util;
using Aspose.Words.Tables;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    // 各级标题字体
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleFontCheckClass : CheckBase
    {
        /// <summary>
        /// Public, per-instance list of error points, starting empty.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        public override CheckMsg Check(string pdfName, Document doc, object checkMsg, FormatInfo rule, LayoutCollector layoutCollector, int pageCount)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo format)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object checkMsg, FormatInfo format, LayoutCollector layoutCollector, int pageCount)
        {
            return null;
        }
        private void TitleFontCheck(string pdfName, Document doc, FormatInfo format,
           Paragraph para, int paraIndex, bool isOpt)
        {
        }
        /// <summary>
        /// Its optional run parameter defaults to null when callers leave it out.
        /// </summary>
        private void RunFontCheck(string pdfName, Paragraph para, Aspose.Words.Font eachfont, string fontTxt,
            FormatInfo format, Document doc, int paraIndex, Run run = null)
        {

        }

        /// <summary>
        /// Returns void and has an empty body, so calling it has no effect.
        /// </summary>
        private void CheckNumberFont(Aspose.Words.Font eachfont, Paragraph para, FormatInfo format)
        {
        }

    }
}
