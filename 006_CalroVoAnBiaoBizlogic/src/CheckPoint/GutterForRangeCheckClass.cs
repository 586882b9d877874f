/*
 * Section-level check point, tagged by CheckMethod with CheckType.NONE, for callers that drive
 * CheckBase subclasses. Check and GetCheckDetail ignore every argument and return null, so running
 * it gives no message or detail, and rtnErrorMsgLst starts as null.
 */
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Section", "Section", "", CalroVo.AnBiao.Core.Model.GlobalContext.CheckType.NONE, false)]
    public class GutterForRangeCheckClass : CheckBase
    {
        public override CheckMsg Check(string key, Document doc, object appArgs, CalroVo.AnBiao.Core.Model.FormatInfo formatInfo, LayoutCollector layoutCollector, int pageWordCount)
        {
            return null;
        }

        public override object GetCheckDetail(CalroVo.AnBiao.Core.Model.FormatInfo formatInfo)
        {
            return null;
        }

        public List<CalroVo.AnBiao.Core.Model.DocErrorPoint> rtnErrorMsgLst;
    }
}
