/*
 * Finds bold text in outline-level paragraphs on or after the start page and either reports it or
 * clears it. Check and Optimize both walk formatInfo.OutlineLvFormatInfoList and pass each
 * paragraph to CheckParagraphBold, with isOptimize false or true. In check mode each finding is
 * appended to rtnErrorMsgLst, and the returned CheckMsg stays empty. In optimize mode RemoveBold
 * clears the paragraph mark and the runs inside the bookmark. For a whole paragraph it then calls
 * RemoveHeaderFooterBold, which feeds the section's header and footer paragraphs back into
 * RemoveBold with a key that ends the recursion. Table-of-contents styles, footnote styles and
 * image-only paragraphs are left alone.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Lists;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Bizlogic.Util;
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Paragraph = Aspose.Words.Paragraph;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class ParagraphFontBoldCheckClass : CheckBase
    {


        /// <summary>
        /// 错误列表
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        #region 删除加粗
        #region 检查过程

        /// <summary>
        /// 检查过程
        /// </summary>
        /// <param name="bookmarkName"></param>
        /// <param name="doc"></param>
        /// <param name="configInfo"></param>
        /// <param name="formatInfo"></param>
        /// <param name="collector"></param>
        /// <param name="statyPage"></param>
        /// <returns></returns>
        public override CheckMsg Check(string bookmarkName, Document doc, object configInfo, FormatInfo formatInfo, LayoutCollector collector, int statyPage)
        {
            // The message is returned empty, because the findings go to rtnErrorMsgLst instead.
            var msg = new CheckMsg();

            var pargraphs = formatInfo.OutlineLvFormatInfoList;
            foreach (var pargraph in pargraphs)
            {
                // Paragraphs whose start page lies before statyPage are skipped, so for statyPage
                // 3 a paragraph starting on page 2 is never examined.
                if (pargraph.StartPage < statyPage) continue;
                CheckParagraphBold(bookmarkName, doc, formatInfo, pargraph.ParentParagraph, statyPage, false);

            }
            return msg;
        }

        #endregion

        #region 优化过程

        /// <summary>
        /// 优化过程
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="configInfo"></param>
        /// <param name="formatInfo"></param>
        /// <param name="collector"></param>
        /// <param name="statyPage"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object configInfo, FormatInfo formatInfo, LayoutCollector collector, int statyPage)
        {
            var msg = new CheckMsg();

            var pargraphs = formatInfo.OutlineLvFormatInfoList;

            foreach (var pargraph in pargraphs)
            {
                if (pargraph.StartPage < statyPage) continue;
                // Optimize matches runs against formatInfo.StatisticsBookMarkName, while Check
                // uses the bookmarkName the caller passed in.
                CheckParagraphBold(formatInfo.StatisticsBookMarkName, doc, formatInfo, pargraph.ParentParagraph, statyPage, true);
            }
            return msg;
        }

        /// <summary>
        /// 字体加粗检查
        /// </summary>
        /// <param name="bookmarkName"></param>
        /// <param name="doc"></param>
        /// <param name="formatInfo"></param>
        /// <param name="pargraph"></param>
        /// <param name="statyPage"></param>
        /// <param name="isOptimize"></param>
        private void CheckParagraphBold(string bookmarkName, Document doc, FormatInfo formatInfo, Paragraph pargraph, int statyPage, bool isOptimize)
        {

            if (pargraph == null) return;
            // A paragraph whose text is empty is neither reported nor changed.
            if (string.IsNullOrEmpty(pargraph.GetText())) return;

            // 取真实字体
            var paraFont = pargraph.ParagraphBreakFont;
            // 段落标记字体是否加粗
            if (paraFont.Bold)
            {
                // The patterns are unanchored and [1-9]* may match nothing, so any style name
                // containing 目录 or Footnote is exempt, such as "目录" or "Footnote Text".
                if (Regex.IsMatch(pargraph.ParagraphFormat.StyleName, "目录[1-9]*") || Regex.IsMatch(pargraph.ParagraphFormat.StyleName, "Footnote"))
                    return;
                #region 纯图片段落，不处理

                var isOnlyImage = ElementUtils.IsParagraphImage(pargraph);
                if (isOnlyImage)
                    return;

                #endregion

                // 专门用于检查

                if (isOptimize == false)
                {
                    // Position is the paragraph's index among all paragraphs in the document,
                    // nested ones included, turned into a string.
                    this.rtnErrorMsgLst.Add(new DocErrorPoint()
                    {
                        Description = "不能使用加粗!加粗需要正常化",
                        Position = doc.GetChildNodes(NodeType.Paragraph, true).IndexOf(pargraph) + "",
                        ErrorPointReason = $"【{pargraph.GetText()}】使用加粗"
                    });
                    // Check mode stops after flagging the mark, so the runs of this paragraph are
                    // not reported a second time.
                    return;
                }
                else
                {
                    // After the whole paragraph is cleared, the run loop below still runs, but it
                    // finds no bold runs left inside the bookmark.
                    this.RemoveBold(bookmarkName, pargraph, paraFont, "", formatInfo, doc, statyPage);

                }

            }

            if (pargraph.Runs == null) return;
            foreach (Run run in pargraph.Runs)
            {
                if (string.IsNullOrEmpty(run.Text)) continue;

                // Runs outside the bookmark are never reported or changed.
                if (!BookMarkUtil.IsInBookmark(run, bookmarkName)) continue;
                if (run.Font.Bold)
                {
                    if (Regex.IsMatch(pargraph.ParagraphFormat.StyleName, "目录[1-9]*") || Regex.IsMatch(pargraph.ParagraphFormat.StyleName, "Footnote"))
                    {
                        continue;
                    }
                    #region 纯图片段落，不处理

                    var isOnlyImage = ElementUtils.IsParagraphImage(pargraph);
                    // This is a return rather than a continue, so an image-only paragraph ends the
                    // handling of all its remaining runs.
                    if (isOnlyImage)
                        return;

                    #endregion
                    // 专门用于检查

                    if (isOptimize == false)
                    {
                        this.rtnErrorMsgLst.Add(new DocErrorPoint()
                        {
                            Description = $"【{run.Text}】不能使用加粗!加粗需要正常化",
                            Position = doc.GetChildNodes(NodeType.Paragraph, true).IndexOf(pargraph) + "",
                            ErrorPointReason = $"【{run.Text}】使用加粗"
                        });
                        continue;
                    }

                    // Passing the run makes RemoveBold clear only that run, and the header and
                    // footer pass does not run.
                    this.RemoveBold(bookmarkName, pargraph, paraFont, "", formatInfo, doc, statyPage, run);
                }
            }
        }

        #endregion

        /// <summary>
        /// 去除加粗，修正为常规字体。
        /// </summary>
        /// <param name="bookmarkName"></param>
        /// <param name="pargraph"></param>
        /// <param name="lastFont"></param>
        /// <param name="checkKey"></param>
        /// <param name="formatData"></param>
        /// <param name="doc"></param>
        /// <param name="statyPage"></param>
        /// <param name="run"></param>

        private void RemoveBold(string bookmarkName, Paragraph pargraph, Font lastFont, string checkKey, FormatInfo formatData, Document doc, int statyPage, Run run = null)
        {


            if (string.IsNullOrEmpty(pargraph.GetText())) return;

            // Single-run mode touches neither the paragraph mark nor the headers and footers.
            if (run != null)
            {
                run.Font.Bold = false;
                return;
            }

            // lastFont is the paragraph-break font handed in by the caller, so this clears the
            // bold on the body paragraph's mark.
            lastFont.Bold = false;
            foreach (Run childRun in pargraph.Runs)
            {
                if (!BookMarkUtil.IsInBookmark(childRun, bookmarkName)) continue;
                childRun.Font.Bold = false;
            }

            // 页眉页脚段落不再向下处理
            if (checkKey != "字体加粗")
                this.RemoveHeaderFooterBold(lastFont, pargraph, formatData);
        }
        /// <summary>
        /// Walks every header and footer of the paragraph's section and unbolds their paragraphs
        /// through RemoveBold.
        /// </summary>
        private void RemoveHeaderFooterBold(Font font, Paragraph pargraph, FormatInfo formatInfo)
        {
            if (pargraph.ParentSection == null || pargraph.ParentSection.HeadersFooters == null) return;

            foreach (HeaderFooter header in pargraph.ParentSection.HeadersFooters)
            {
                // Every descendant node is fetched, but only the Paragraph nodes are used below.
                var nodeArray = header.GetChildNodes(NodeType.Any, true);

                foreach (Node node in nodeArray)
                {

                    var paragraphList = node as Paragraph;
                    if (paragraphList == null)
                    {
                        continue;
                    }
                    // The comparison ignores case under the current culture, and any paragraph
                    // whose text begins with 页码分章 is left unchanged.
                    if (paragraphList.GetText().StartsWith("页码分章", StringComparison.CurrentCultureIgnoreCase))
                        continue;

                    // All paragraphs under the matched paragraph's parent are gathered, so one
                    // header with three sibling paragraphs triggers three times three RemoveBold
                    // calls; the repeats are harmless because setting Bold to false again changes
                    // nothing.
                    var paragraphsEn = paragraphList.ParentNode.GetChildNodes(NodeType.Paragraph, true);
                    //  单个进行检查
                    foreach (Paragraph childParagraph in paragraphsEn)
                    {

                        // The font passed in is the body paragraph's mark font, not this header
                        // paragraph's own mark font. Only runs inside StatisticsBookMarkName are
                        // unbolded.
                        this.RemoveBold(formatInfo.StatisticsBookMarkName, childParagraph, font, "字体加粗", formatInfo, pargraph.Document as Document, 1);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// No detail object is produced for this check.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }

    }
}
