/*
 * Section-level check point registered through CheckMethod, shaped like the single-document header
 * and footer check. Its footer helper also takes doc and the text of another header or footer.
 * Check, Optimize and GetCheckDetail return null for any input.
 */
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Section", "Section", "", CalroVo.AnBiao.Core.Model.GlobalContext.CheckType.NONE, false)]
    public class HeaderAndFooterAllowForDiffDocCheckClass : CheckBase
    {
        public override CheckMsg Check(string key, Document doc, object appArgs, CalroVo.AnBiao.Core.Model.FormatInfo formatInfo, LayoutCollector layoutCollector, int pageWordCount)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object appArgs, CalroVo.AnBiao.Core.Model.FormatInfo formatInfo, LayoutCollector layoutCollector, int pageWordCount)
        {
            return null;
        }

        public override object GetCheckDetail(CalroVo.AnBiao.Core.Model.FormatInfo formatInfo)
        {
            return null;
        }

        /// <summary>
        /// Returns true and a null tempError whatever hd, doc, needCenter or otherHeaderFooterText
        /// hold, so a caller branching on the result always takes the true path.
        /// </summary>
        public bool CheckFooterErrorExist(string key, Document doc, HeaderFooter hd, bool needCenter, out CalroVo.AnBiao.Core.Model.DocErrorPoint tempError, CalroVo.AnBiao.Core.Model.FormatInfo formatInfo, LayoutCollector layoutCollector, string otherHeaderFooterText)
        {
            tempError = null;
            return true;
        }

        public List<CalroVo.AnBiao.Core.Model.DocErrorPoint> rtnErrorMsgLst;
    }
}
