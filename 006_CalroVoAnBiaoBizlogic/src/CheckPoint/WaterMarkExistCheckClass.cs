/*
 * Implements a document-level check whose Check, Optimize and GetCheckDetail overrides all return
 * null, whatever their arguments, so the Document passed in is neither read nor modified.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Doc", "Doc", "水印附件说明", GlobalContext.CheckType.NONE, false)]
    public class WaterMarkExistCheckClass : CheckBase
    {
        public override CheckMsg Check(string fileId, Document doc, object docConfig, FormatInfo formatInfo, LayoutCollector layoutCollector, int currPage = 0)
        {
            return null;
        }
        public override CheckMsg Optimize(Document doc, object docConfig, FormatInfo formatInfo, LayoutCollector layoutCollector, int currPage = 0)
        {
            return null;
        }
        /// <summary>
        /// This returns null for any formatInfo, including null.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
