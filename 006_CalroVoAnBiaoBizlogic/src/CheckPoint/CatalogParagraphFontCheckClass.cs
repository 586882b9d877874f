/*
 * Catalog paragraph font check point with the same CheckMethod registration as the bold check.
 * Check, Optimize, JudgeCatalogFont and GetCheckDetail each return null, and ApplyFormat does
 * nothing. As shown, the class therefore reports no CheckMsg and edits no document.
 */
using System.Collections.Generic;
using Aspose.Words.Markup;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using Aspose.Words.Lists;
using Aspose.Words.Tables;
using Font = Aspose.Words.Font;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc",
    "Paragraph;StructuredDocumentTag;Doc",
    "",
    Core.Model.GlobalContext.CheckType.NONE, false)]
    public class CatalogParagraphFontCheckClass : CheckBase
    {
        /// <summary>
        /// The list is created with the instance, so readers need no null check, and nothing here
        /// fills it.
        /// </summary>
        public List<Core.Model.DocErrorPoint> rtnErrorMsgLst = new List<Core.Model.DocErrorPoint>();

        /// <summary>
        /// Returns null whatever the arguments, even when emptyFlag is set or run and paragraph are
        /// given.
        /// </summary>
        public CheckMsg JudgeCatalogFont(bool emptyFlag,
            string msgPre,
            LayoutCollector layoutCollector,
            Core.Model.FormatInfo formatInfo,
            Document document,
            int pageIndex,
            Core.Model.FormatInfo errAttr,
            Run run = null, Paragraph paragraph = null)
        {


            return null;
        }






        /// <summary>
        /// Returns null for every junge value and node, so no message is reported.
        /// </summary>
        public override CheckMsg Check(string junge,
            Document document,
            object node,
            Core.Model.FormatInfo format, LayoutCollector layoutCollector, int pageIndex)
        {



            return null;
        }

        /// <summary>
        /// Makes no change to the document and returns null.
        /// </summary>
        public override CheckMsg Optimize(Document document, object o, Core.Model.FormatInfo format, LayoutCollector layoutCollector, int pageIndex)
        {
            return null;
        }

        /// <summary>
        /// With an empty body, source, target and value are ignored.
        /// </summary>
        private static void ApplyFormat(object source, object target, object value)
        {

        }


        /// <summary>
        /// 设置段落/行距/字体=正文字体格式
        /// </summary>
        /// <param name="paragrahFormat"></param>
        public static void SetContentForamt(ParagraphFormat paragrahFormat, Run run, string msg)
        {

        }

        /// <summary>
        /// Returns null for any FormatInfo.
        /// </summary>
        public override object GetCheckDetail(Core.Model.FormatInfo type)
        {
            return null;
        }
    }
}
