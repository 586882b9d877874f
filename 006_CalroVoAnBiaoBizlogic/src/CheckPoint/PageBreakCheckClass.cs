/*
 * Declares a Section-level check registered through the CheckMethod attribute, with a public list
 * of DocErrorPoint entries. Every method, public or private, returns null without reading its
 * arguments. None of them adds to rtnErrorMsgLst, so the list stays empty unless other code fills
 * it.
 */
using System.Collections.Generic;

using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Layout;

using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Section", "Section", "", GlobalContext.CheckType.NONE, false)]
    public class PageBreakCheckClass : CheckBase
    {
        #region 公开属性

        /// <summary>
        /// Created with each instance, so it is never null after construction; being public,
        /// callers can read or replace it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();



        #endregion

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

        private DocErrorPoint GetParaErrorPoint(string CheckItemStr, FormatInfo format, Document doc,
            LayoutCollector layoutCollector, Paragraph para, int pageIndex)
        {
            return null;
        }

        private DocErrorPoint GetSectionErrorPoint(string CheckItemStr, FormatInfo format, Section section, int pageIndex)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any input, including null or empty text.
        /// </summary>
        public static string RepalceInvisibleCharacters(string oldText)
        {
            return null;
        }
    }
}
