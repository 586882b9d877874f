/*
 * Defines a paragraph check derived from CheckBase, marked with a CheckMethod attribute taking two
 * "Paragraph" strings and true. Check, Optimize and GetCheckDetail each return null for any input.
 * None of them reads rtnErrorMsgLst or calls the private paragraph, error or italic helpers.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleItalicLevel3CheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst;

        /// <summary>
        /// Returns null for every document, detail object and mode, so callers get no CheckMsg from
        /// this check.
        /// </summary>
        public override CheckMsg Check(string DocumentId, Document doc, object detailObj, FormatInfo formatInfo, LayoutCollector layoutCollector, int mode)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object detailObj, FormatInfo formatInfo, LayoutCollector layoutCollector, int mode)
        {
            return null;
        }

        private void ProcessParagraphs(string DocumentId, Document doc, FormatInfo formatInfo, Paragraph paragraph, int index, bool IsOptimized)
        {
        }

        private void AddSingleError(string DocumentId, Paragraph paragraph, Font font, string ErrorInfo, FormatInfo formatInfo, Document doc, int index, Run run = null)
        {
        }

        private void OptimizeTitleItalicLevel3Error(Font font, Paragraph paragraph, FormatInfo formatInfo)
        {
        }

        /// <summary>
        /// Gives null for any FormatInfo, so no detail object is produced.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
