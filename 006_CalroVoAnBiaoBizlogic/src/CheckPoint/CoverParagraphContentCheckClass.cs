/*
 * Declares a cover paragraph content check point with its check type set to NONE, unlike the
 * run-based cover font checks. Check, Optimize, GetCheckDetail and the page-text helper each
 * return null for any arguments. No fields are kept, so no state is shared between calls.
 */
using System;
using System.Collections;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Markup;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.Utils;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// Sets only CheckType and gives no checkMethod or optimizeMethod strings, so no run kinds are
    /// named for this check point.
    /// </summary>
    [CheckMethod(
        CheckType = GlobalContext.CheckType.NONE
        )]
    public class CoverParagraphContentCheckClass : CheckBase
    {
        public override CheckMsg Check(string orgDocPath, Document srcDoc, Object inputObj, FormatInfo formatObj, LayoutCollector layout, int pageStart)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, Object inputObj, FormatInfo formatObj, LayoutCollector layout, int pageStart)
        {
            return null;
        }

        /// <summary>
        /// Returns null, not an empty ArrayList, for every page number and document, so any caller
        /// that iterates the result needs a null test first.
        /// </summary>
        private ArrayList GetParaFirstPageRunTexts(int paraPage, Document doc)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo formatObj)
        {
            return null;
        }
    }

}
