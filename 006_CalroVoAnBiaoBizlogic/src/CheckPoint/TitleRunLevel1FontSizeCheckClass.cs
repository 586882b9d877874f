/*
 * Declares a paragraph-level check with Check and Optimize entry points for title paragraphs, both
 * returning null, as GetCheckDetail does. The private helpers OptimizeTitleParagraph, UpdateP_IDL
 * and ApplyTitleFont have empty bodies, and no shown member calls them. As a result, neither pass
 * changes the document.
 */
using System.Collections.Generic;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Fields;
using CalroVo.AnBiao.Bizlogic.Util;
using Aspose.Words.Lists;
using Font = Aspose.Words.Font;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleRunLevel1FontSizeCheckClass : CheckBase
    {
        /// <summary>
        /// Declared to collect error points, but no member fills it, so it stays empty.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        public override CheckMsg Check(string savepath, Document doc, object para, FormatInfo format, LayoutCollector layoutCollector, int typeIndex)
        {
            return null;
        }
        public override CheckMsg Optimize(Document doc, object para, FormatInfo format, LayoutCollector layoutCollector, int typeIndex)
        {
            return null;
        }


        private void OptimizeTitleParagraph(string savepath, Document doc, FormatInfo format, Paragraph para, int typeIndex, bool forceUpdate)
        {

        }
        /// <summary>
        /// rs is optional and defaults to null; the body is empty, so nothing is written to the
        /// paragraph or its font.
        /// </summary>
        private void UpdateP_IDL(string savepath, Paragraph para2, Font tpnfonts, string actionstr, FormatInfo format, int middleids, Document doc, Run rs = null)
        {
        }
        private void ApplyTitleFont(Font tpnfonts, Paragraph para2, FormatInfo format)
        {
        }
        public override object GetCheckDetail(FormatInfo format)
        {
            return null;
        }


    }

}
