/*
 * Declares a paragraph-level check with the same overridden surface: Check, Optimize and
 * GetCheckDetail each return null and leave the document untouched. It differs only in that
 * CheckTitleFormat and AddErrorPoint take a leading errorIndex. Both of those helpers and
 * CheckTitleSpacing have empty bodies.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleSpaceLevel9CheckClass : CheckBase
    {
        /// <summary>
        /// Initialized to null, and left at null by every method in this class.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = null;
        public override CheckMsg Check(string fileId, Document doc, object docConfig, FormatInfo formatInfo, LayoutCollector layoutCollector, int currPage = 0)
        {
            return null;
        }
        public override CheckMsg Optimize(Document doc, object docConfig, FormatInfo formatInfo, LayoutCollector layoutCollector, int currPage = 0)
        {
            return null;
        }
        /// <summary>
        /// errorIndex comes first here, ahead of fileId, so any calls must pass it in that
        /// position.
        /// </summary>
        private void CheckTitleFormat(int errorIndex, string fileId, Document document, FormatInfo formatInfo, Paragraph par, int currPage, bool isSec)
        {
        }

        private void AddErrorPoint(int errorIndex, string rtnMsg, Paragraph par, Font fon, string msg, FormatInfo formatInfo, Document document, int currPage, Run run = null)
        {
        }

        private void CheckTitleSpacing(Font paraFont, Paragraph par, FormatInfo formatInfo)
        {
        }
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
