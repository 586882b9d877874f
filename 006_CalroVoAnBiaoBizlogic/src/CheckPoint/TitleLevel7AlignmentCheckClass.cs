/*
 * Defines a paragraph check point whose Check, Optimize and GetCheckDetail overrides each return
 * null for every input.
 */
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// This registration passes an empty string, CheckType.NONE and false, unlike the
    /// three-argument form that TitleLevelCheckClass uses.
    /// </summary>
    [CheckMethodAttribute("Paragraph", "Paragraph", "", GlobalContext.CheckType.NONE, false)]
    public class TitleLevel7AlignmentCheckClass : CheckBase
    {
        /// <summary>
        /// Yields a null CheckMsg for any rangType, range or LCindex, so callers get no message.
        /// </summary>
        public override CheckMsg Check(string rangType, Document doc, object range, FormatInfo formatInfo, LayoutCollector LC, int LCindex = 0)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object range, FormatInfo formatInfo, LayoutCollector LC, int LCindex = 0)
        {
            return null;
        }

        /// <summary>
        /// GetCheckDetail likewise returns null, whatever formatInfo holds.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
