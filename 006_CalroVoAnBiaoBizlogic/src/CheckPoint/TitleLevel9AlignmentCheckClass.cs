/*
 * Defines a paragraph check point whose Check, Optimize and GetCheckDetail overrides each return
 * null for any arguments.
 */
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// This registration uses the same arguments as the level 7 and 8 alignment classes: an empty
    /// string, CheckType.NONE and false.
    /// </summary>
    [CheckMethodAttribute("Paragraph", "Paragraph", "", GlobalContext.CheckType.NONE, false)]
    public class TitleLevel9AlignmentCheckClass : CheckBase
    {
        /// <summary>
        /// Returns null for every rangType and range, so this check produces no CheckMsg.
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
