/*
 * Declares a Section-level check registered through the CheckMethod attribute. Its Check, Optimize
 * and GetCheckDetail overrides all return null, so a caller gets no message or detail from it.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Section", "Section", "", GlobalContext.CheckType.NONE, false)]
    public class OrientationForDiffDocCheckClass : CheckBase
    {
        /// <summary>
        /// Returns null without reading any argument, including CheckItemStr and CheckLayer.
        /// </summary>
        public override CheckMsg Check(string CheckItemStr, Document doc, object ExtraData, FormatInfo format,
            LayoutCollector layoutCollector,
            int CheckLayer)
        {

            return null;
        }

        public override CheckMsg Optimize(Document doc, object ExtraData, FormatInfo format, LayoutCollector layoutCollector,
            int CheckLayer)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
