/*
 * Catalog paragraph bold-font check point, registered through the CheckMethod attribute. As shown,
 * Check, Optimize, JudgeCatalogFont and GetCheckDetail each return null, CheckBold always returns
 * true, and CopyXmlNodesTo does nothing, so the class produces no CheckMsg and changes no
 * document.
 */
using System.Collections.Generic;
using System.Xml;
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
    public class CatalogParagraphFontBoldCheckClass : CheckBase
    {
        /// <summary>
        /// The list is created with the instance, so it is never null on a new object, and nothing
        /// in this class adds to it.
        /// </summary>
        public List<Core.Model.DocErrorPoint> rtnErrorMsgLst = new List<Core.Model.DocErrorPoint>();

        /// <summary>
        /// Returns null for any inputs, including when run and paragraph keep their null defaults.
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
        /// Answers true for any run and format, including null ones, so a caller treating false as
        /// failure never gets one here.
        /// </summary>
        public bool CheckBold(Run run, Core.Model.FormatInfo editFormat)
        {
            return true;
        }
        /// <summary>
        /// Returns null for every junge value and node.
        /// </summary>
        public override CheckMsg Check(string junge,
            Document document,
            object node,
            Core.Model.FormatInfo format, LayoutCollector layoutCollector, int pageIndex)
        {



            return null;
        }

        /// <summary>
        /// Leaves the document untouched and returns null.
        /// </summary>
        public override CheckMsg Optimize(Document document, object o, Core.Model.FormatInfo format, LayoutCollector layoutCollector, int pageIndex)
        {
            return null;
        }

        /// <summary>
        /// With an empty body, no node is copied to targetNode.
        /// </summary>
        private static void CopyXmlNodesTo(XmlNodeList sourceNodes, XmlNode targetNode)
        {


        }


        /// <summary>
        /// 设置段落/行距/字体=正文字体格式
        /// </summary>
        /// <param name="paragrahFormat"></param>
        public static void SetContentForamt(ParagraphFormat paragrahFormat, Run run)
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
