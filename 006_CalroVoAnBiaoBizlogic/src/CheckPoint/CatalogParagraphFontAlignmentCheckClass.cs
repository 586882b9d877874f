/*
 * Declares the catalog paragraph alignment check for Paragraph, StructuredDocumentTag and Doc
 * targets. It has a per-instance error list, a judging method taking an expected alignment string
 * plus an optional run and paragraph, and check, optimize and detail overrides. All these methods
 * return null. The static ParagraphAlign helper has an empty body, so it leaves the document
 * unchanged.
 */
using Aspose.Words;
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
    /// 目录段落对齐合规检查
    /// </summary>
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc", "", CheckType.NONE, false)]
    public class CatalogParagraphFontAlignmentCheckClass : CheckBase
    {
        /// <summary>
        /// Each instance keeps its own list of error points, starting empty.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>(); //检查存在的错误点


        /// <summary>
        /// Returns null regardless of Result, the expected alignment or the optional run and
        /// paragraph, which default to null.
        /// </summary>
        public CheckMsg JudgeCatalogAlignment(bool Result, ParagraphFormat paragraphFormat, string ParagraphAlignment, LayoutCollector collector, int checkInfoIndex, Document document, int index, FormatInfo formatInfo, Run run = null, Paragraph paragraph = null)
        {
            return null;
        }

        #region 检查方法
        /// <summary>
        /// 检查方法
        /// </summary>
        public override CheckMsg Check(string str, Document doc, Object docFilter, FormatInfo formatInfo, LayoutCollector collector, int checkInfoIndex)
        {
            return null;
        }
        #endregion

        #region 优化方法
        /// <summary>
        /// Returns null without modifying the document.
        /// </summary>
        public override CheckMsg Optimize(Document doc, Object docFilter, FormatInfo formatInfo, LayoutCollector collector, int checkInfoIndex)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Empty body: none of its three arguments are read, and calling it has no effect.
        /// </summary>
        private static void ParagraphAlign(object doc, object targetProperty, ParagraphAlignment targetAlighment)
        {

        }

        /// <summary>
        /// Returns null for any FormatInfo.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }

}
