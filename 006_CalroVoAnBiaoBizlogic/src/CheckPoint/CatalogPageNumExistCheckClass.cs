/*
 * Declares the catalog page number check for Paragraph, StructuredDocumentTag and Doc targets,
 * with footer helpers alongside it. In the shown bodies, Check, Optimize, GetCheckDetail and
 * JudgeCatalogFooterPageNum all return null. The two static header/footer predicates return true
 * without inspecting their argument.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using Aspose.Words.Markup;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 目录页码检查
    /// </summary>
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc","Paragraph;StructuredDocumentTag;Doc","", CheckType.NONE, false)]
    public class CatalogPageNumExistCheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>(); //检查存在的错误点

        /// <summary>
        /// Returns null whatever footer or paragraph is passed.
        /// </summary>
        public CheckMsg JudgeCatalogFooterPageNum(string str,LayoutCollector collector, FormatInfo formatInfo, HeaderFooter myHeaderFooter, Paragraph paragraph)
        {
            return null;
        }

        /// <summary>
        /// 检查方法
        /// </summary>
        public override CheckMsg Check(string str,Document doc, Object docFilter, FormatInfo formatInfo, LayoutCollector collector, int checkInfoIndex)
        {
            return null;
        }
        /// <summary>
        /// Makes no change to the document and returns null.
        /// </summary>
        public override CheckMsg Optimize(Document doc, Object docFilter, FormatInfo formatInfo, LayoutCollector collector, int checkInfoIndex)
        {
            return null;
        }

        /// <summary>
        /// Static, so it can be called without a check instance; yields true for any argument, null
        /// included.
        /// </summary>
        public static bool ExistHeaderFooterContent(HeaderFooter headerFooter)
        { 
            return true;
        }

        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }

        /// <summary>
        /// Answers true for every HeaderFooter passed, header or footer alike.
        /// </summary>
        public static bool isFooter(HeaderFooter hf)
        {
            return true;
        }
    }
}
