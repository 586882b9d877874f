/*
 * Subclasses CheckBase with Check, Optimize and GetCheckDetail overrides that return null whatever
 * they are given. Its private CheckParagraph, SubCheckTemplate and CheckFont methods have empty
 * bodies, so rtnErrorMsgLst stays as created unless outside code changes it.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleFontItalicCheckClass : CheckBase
    {
        /// <summary>
        /// Public field created empty with each instance; nothing in this class writes to it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        public override CheckMsg Check(string strFileId, Document doc, object checkPointDetail, FormatInfo queryParam, LayoutCollector layoutCollector, int pageNumber)
        {
            return null;
        }

        private void CheckParagraph(string strFileId, Document doc, FormatInfo param, Paragraph para, int pageNumber, bool isTable)
        {
        }

        /// <summary>
        /// run is optional with a null default, so callers may omit it.
        /// </summary>
        private void SubCheckTemplate(string strFileId, Paragraph para, Font font, string targetStr, FormatInfo param, Document doc, int pageNumber, Aspose.Words.Run run = null)
        {
        }

        private void CheckFont(Font font, Paragraph para, FormatInfo param)
        {
        }

        public override CheckMsg Optimize(Document doc, object checkPointDetail, FormatInfo queryParam, LayoutCollector layoutCollector, int pageNumber)
        {
            return null;
        }

        /// <summary>
        /// Returns null for every param, including a null one.
        /// </summary>
        public override object GetCheckDetail(FormatInfo param)
        {
            return null;
        }
    }
}
