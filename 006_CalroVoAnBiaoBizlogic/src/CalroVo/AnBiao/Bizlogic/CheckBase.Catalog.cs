/*
 * Holds the table-of-contents handling that check points share. The two per-page entry points
 * choose what to judge: manArrangeDoc judges the heading Run, and InnermanArrangeDoc judges each
 * TOC-style paragraph on the given page. Both pass into ArrangeOnPage, which calls a
 * JudgeCatalogFont method at runtime if the concrete check defines one, and adds each non-null
 * result to ArrangeResults. These methods never clear ArrangeResults, so results pile up across
 * calls on the same instance. formatSetting is separate: it reports whether the document has a TOC
 * field with content, or in mode 1 returns the document as open to optimization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 目录检查共用的处理
    /// </summary>
    public partial class CheckBase
    {
        /// <summary>
        /// 目录标题所在页：以标题 Run 按各子格式逐项判断（可见区域方式），结果记入 ArrangeResults
        /// </summary>
        public void manArrangeDoc(string sectionName, Document doc, object checkObj, FormatInfo formatInfo, LayoutCollector layoutCollector,
            int visibleStart, Run run, int page)
        {
            // Passes the title Run with no paragraph and visible set to true, so the text judged
            // is the Run's own text.
            ArrangeOnPage(doc, formatInfo, layoutCollector, run, null, page, true);
        }

        /// <summary>
        /// 目录内容所在页：以该页的各目录段落按各子格式逐项判断，结果记入 ArrangeResults
        /// </summary>
        public void InnermanArrangeDoc(string sectionName, Document doc, object checkObj, FormatInfo formatInfo, LayoutCollector layoutCollector,
            int visibleStart, Run run, int page)
        {
            // Only the direct body paragraphs of the first section are scanned. TOC entries in
            // other sections, or nested inside tables or shapes, are not visited.
            foreach (Paragraph paragraph in doc.FirstSection.Body.Paragraphs)
            {
                StyleIdentifier style = paragraph.ParagraphFormat.StyleIdentifier;
                // TOC1 to TOC9 are consecutive style identifiers, so this range test keeps exactly
                // the table-of-contents entry styles.
                if (style < StyleIdentifier.Toc1 || style > StyleIdentifier.Toc9)
                {
                    continue;
                }
                // Uses the layout collector's start page when one is given, and falls back to
                // GetPageByParagraph otherwise. A paragraph that spans pages counts only on its
                // start page.
                int paragraphPage = layoutCollector != null ? layoutCollector.GetStartPageIndex(paragraph) : doc.GetPageByParagraph(paragraph);
                if (paragraphPage != page)
                {
                    continue;
                }
                // Each matching paragraph is judged on its own, but run is still passed along.
                // ArrangeOnPage prefers run's text, so the paragraph text is used only when run is
                // null.
                ArrangeOnPage(doc, formatInfo, layoutCollector, run, paragraph, page, false);
            }
        }

        /// <summary>
        /// 调用检查点的 JudgeCatalogFont（按子格式逐项）；检查点没有该方法时不做
        /// </summary>
        private void ArrangeOnPage(Document doc, FormatInfo formatInfo, LayoutCollector layoutCollector, Run run, Paragraph paragraph, int page, bool visible)
        {
            // The reflection check keeps the dynamic call below from failing on checks that have
            // no public JudgeCatalogFont. A null formatInfo also ends the method early.
            if (GetType().GetMethod("JudgeCatalogFont") == null || formatInfo == null)
            {
                return;
            }
            // Text precedence is the run's text first, then the paragraph as plain text, then an
            // empty string.
            string text = run != null ? run.Text : (paragraph != null ? paragraph.ToString(SaveFormat.Text) : "");
            // A format with no children is used as its own only sub-format. A format with 3
            // children gives 3 judge calls; one with none gives 1.
            List<FormatInfo> formats = formatInfo.Children.Count > 0 ? formatInfo.Children : new List<FormatInfo> { formatInfo };
            foreach (FormatInfo subFormatInfo in formats)
            {
                // The dynamic dispatch binds at runtime to the derived type's method. Both the
                // parent formatInfo and the current sub-format are passed to it.
                CheckMsg msg = ((dynamic)this).JudgeCatalogFont(visible, text, layoutCollector, formatInfo, doc, page, subFormatInfo, run, paragraph);
                if (msg != null)
                {
                    ArrangeResults.Add(msg);
                }
            }
        }

        /// <summary>
        /// 目录内容检查（mode 0）与优化（mode 1）：mode 0 要求文档有目录域且目录有内容；mode 1 允许优化，原文档交回
        /// </summary>
        public CheckMsg formatSetting(string config, Document doc, object checkItem, FormatInfo formatInfo, LayoutCollector layoutCollector,
            int mode, int progressId)
        {
            // The result is stamped with the start time. If an exception is thrown, Code and
            // Finish are skipped and Result holds the exception message.
            CheckMsg checkMsg = new CheckMsg(DateTime.Now);
            checkMsg.strCheckPoint = config;
            try
            {
                // Mode 1 does no inspection at all and hands the same document back in TileDoc as
                // the target for optimization.
                if (mode == 1)
                {
                    checkMsg.TheReason = CheckMsg.TheReasonEnum.正确;
                    checkMsg.SuccessFlag = true;
                    checkMsg.Result = "允许优化";
                    checkMsg.TileDoc = doc;
                }
                else
                {
                    // Gathers every TOC field in the whole document range, across all sections.
                    List<Field> tocFields = doc.Range.Fields.Where(f => f.Type == FieldType.FieldTOC).ToList();
                    // There are three outcomes. No TOC field needs confirmation. TOC fields whose
                    // results are all blank report 目录无内容. One non-blank field result is enough to
                    // pass.
                    if (tocFields.Count == 0)
                    {
                        checkMsg.TheReason = CheckMsg.TheReasonEnum.格式内置需确认;
                        checkMsg.SuccessFlag = false;
                        checkMsg.Result = "没有目录";
                    }
                    else if (tocFields.All(f => string.IsNullOrWhiteSpace(f.Result)))
                    {
                        checkMsg.TheReason = CheckMsg.TheReasonEnum.格式内置需确认;
                        checkMsg.SuccessFlag = false;
                        checkMsg.Result = "目录无内容";
                    }
                    else
                    {
                        checkMsg.TheReason = CheckMsg.TheReasonEnum.正确;
                        checkMsg.SuccessFlag = true;
                        checkMsg.Result = "目录有内容";
                    }
                }
                checkMsg.Code = Guid;
                checkMsg.Finish();
            }
            catch (Exception ex)
            {
                checkMsg.TheReason = CheckMsg.TheReasonEnum.校验失败;
                checkMsg.Result = ex.Message;
            }
            return checkMsg;
        }
    }
}
