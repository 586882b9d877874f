/*
 * A paragraph-level check built on CheckBase and registered through CheckMethod. Check, Optimize
 * and GetCheckDetail each return null without reading their arguments. Neither private helper does
 * any work, so nothing in the class adds to rtnErrorMsgLst.
 */
using System;
using System.Collections.Generic;
using CalroVo.AnBiao.Core.Model;
using System.Drawing;
using Aspose.Words;
using CalroVo.AnBiao.Bizlogic.Util;
using Aspose.Words.Tables;
using Aspose.Words.Lists;
using Aspose.Words.Layout;
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]

    public class TitleFontBothEAndWCheckClass : CheckBase
    {
        /// <summary>
        /// Per-instance list of DocErrorPoint entries. It is created empty and is public, so
        /// callers can read it directly.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        
        FontUtil fontUtilObj = FontUtil.NewInstance();

        /// <summary>
        /// The suppression covers exact floating-point equality tests, which its justification
        /// treats as comparisons against zero.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("G.CTL.01", "Comparison of floating point numbers with equality operator.", Justification = "<等于0判断安全>")]
        public override CheckMsg Check(string pdfName, Document doc, object checkMsg, FormatInfo rule, LayoutCollector layoutCollector, int pageCount)
        {

            return null;
        }


        public override CheckMsg Optimize(Document doc, object checkMsg, FormatInfo format, LayoutCollector layoutCollector, int pageCount)
        {
            
            return null;
        }

        private void TitleFontBothEAndWCheck(string pdfName, Document doc, FormatInfo format,
            Paragraph para, int paraIndex, bool isOpt)
        {
            
            return;
        }

        

        /// <summary>
        /// run defaults to null, so callers may omit it.
        /// </summary>
        private void RunFontCheck(string pdfName, Paragraph para, Aspose.Words.Font eachfont, string fontTxt,
            FormatInfo format, Document doc, int paraIndex, Run run = null)
        {
            
        }

        public override object GetCheckDetail(FormatInfo format)
        {
            
            return null;
        }
    }
}
