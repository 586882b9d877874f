/*
 * Defines a CheckBase subclass, tagged with a CheckMethod attribute naming Paragraph and
 * PreParagraph, whose three overrides each return null without reading their arguments. Callers
 * receive no message or detail from any of them, and they can be called in any order.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Bizlogic.Util;
using CalroVo.AnBiao.Core.Model;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph;PreParagraph", "", CheckType.NONE, false)]
    public class SpaceBeforeAutoCheckClass : CheckBase
    {
        private SpaceUtil spaceUtil = new SpaceUtil();

        /// <summary>
        /// Yields null for any input; nothing in the document or the standard item is examined.
        /// </summary>
        public override CheckMsg Check(string name, Document doc, object docInfo, FormatInfo checkStandardItem, LayoutCollector layoutCollector, int checkStep)
        {
            return null;
        }

        /// <summary>
        /// Returns null and makes no change to doc, whatever step is passed.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object docInfo, FormatInfo checkStandardItem, LayoutCollector layoutCollector, int checkStep)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo checkStandardItem)
        {
            return null;
        }

    }
}
