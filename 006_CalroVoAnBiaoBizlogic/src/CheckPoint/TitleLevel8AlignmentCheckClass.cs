/*
 * Defines a paragraph check point whose Check, Optimize and GetCheckDetail overrides each return
 * null, whatever they are passed.
 */
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// This registration passes an empty string, CheckType.NONE and false alongside the two
    /// Paragraph arguments.
    /// </summary>
    [CheckMethodAttribute("Paragraph", "Paragraph", "", GlobalContext.CheckType.NONE, false)]
    public class TitleLevel8AlignmentCheckClass : CheckBase
    {
        /// <summary>
        /// A null CheckMsg comes back whatever the range or layout index, so callers get no
        /// message.
        /// </summary>
        public override CheckMsg Check(string rangType, Document doc, object range, FormatInfo formatInfo, LayoutCollector LC, int LCindex = 0)
        {
            return null;
        }

        /// <summary>
        /// Optimize returns null and leaves doc unchanged.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object range, FormatInfo formatInfo, LayoutCollector LC, int LCindex = 0)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
