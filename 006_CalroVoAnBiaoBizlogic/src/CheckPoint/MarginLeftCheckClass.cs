/*
 * Implements CheckBase with a CheckMethod attribute, but each of the three overrides returns null
 * straight away. No argument is read, and the passed Document is neither inspected nor modified.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Bizlogic.CheckPoint;
using System.Windows;
using Newtonsoft.Json;
using Aspose.Words.Fields;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Section", "Section", "", GlobalContext.CheckType.NONE, false)]
    public class MarginLeftCheckClass : CheckBase
    {
        public override CheckMsg Check(string strCheckName, Document doc, object objParam, FormatInfo formatInfo, LayoutCollector layoutColor, int docType)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any document or docType value, and performs no edits before doing so.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object objParam, FormatInfo formatInfo, LayoutCollector layoutColor, int docType)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
