/*
 * Finds runs with a visible character border in outline-level paragraphs on or after the start
 * page and either reports them or strips the border. Check and Optimize both walk
 * formatInfo.OutlineLvFormatInfoList and call CheckParagraphBorder with isOptimize false or true.
 * Check matches runs against the caller's bookmark, and Optimize matches them against
 * formatInfo.StatisticsBookMarkName. Findings are appended to rtnErrorMsgLst, and the returned
 * CheckMsg is always empty. Fixes go run by run through RemoveBorder, and table-of-contents
 * styles, footnote styles and image-only paragraphs are exempt.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Bizlogic.Util;
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using Paragraph = Aspose.Words.Paragraph;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class ParagraphFontBordenCheckClass : CheckBase
    {


        /// <summary>
        /// 错误列表
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        #region 删除字体边框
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
            // Returned empty; the results live in rtnErrorMsgLst.
            var msg = new CheckMsg();

            var pargraphs = formatInfo.OutlineLvFormatInfoList;
            foreach (var pargraph in pargraphs)
            {
                // Paragraphs that start before statyPage are not examined.
                if (pargraph.StartPage < statyPage) continue;
                CheckParagraphBorder(bookmarkName, doc, formatInfo, pargraph.ParentParagraph, statyPage, false);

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
                CheckParagraphBorder(formatInfo.StatisticsBookMarkName, doc, formatInfo, pargraph.ParentParagraph, statyPage, true);
            }
            return msg;
        }

        /// <summary>
        /// 字体边框检查
        /// </summary>
        /// <param name="bookmarkName"></param>
        /// <param name="doc"></param>
        /// <param name="formatInfo"></param>
        /// <param name="pargraph"></param>
        /// <param name="statyPage"></param>
        /// <param name="isOptimize"></param>
        private void CheckParagraphBorder(string bookmarkName, Document doc, FormatInfo formatInfo, Paragraph pargraph, int statyPage, bool isOptimize)
        {

            // A null paragraph or one with empty text is skipped before any run is read.
            if (pargraph == null) return;
            if (string.IsNullOrEmpty(pargraph.GetText())) return;

            if (pargraph.Runs == null) return;
            foreach (Run run in pargraph.Runs)
            {
                if (string.IsNullOrEmpty(run.Text)) continue;

                // Only runs inside the bookmark are considered.
                if (!BookMarkUtil.IsInBookmark(run, bookmarkName)) continue;
                // A border counts only when its line style is not None and its width does not
                // print as "0"; a width of 0.5 gives "0.5" and is flagged, while 0 gives "0" and
                // is ignored.
                if (run.Font.Border.LineStyle != LineStyle.None && run.Font.Border.Width.ToString() != "0")
                {
                    // Unanchored patterns exempt any style name that contains 目录 or Footnote.
                    if (Regex.IsMatch(pargraph.ParagraphFormat.StyleName, "目录[1-9]*") || Regex.IsMatch(pargraph.ParagraphFormat.StyleName, "Footnote"))
                    {
                        continue;
                    }
                    #region 纯图片段落，不处理

                    var isOnlyImage = ElementUtils.IsParagraphImage(pargraph);
                    // Returning here ends the handling of every remaining run in an image-only
                    // paragraph.
                    if (isOnlyImage)
                        return;

                    #endregion
                    // 专门用于检查

                    if (isOptimize == false)
                    {

                        this.rtnErrorMsgLst.Add(new DocErrorPoint()
                        {
                            Description = $"【{run.Text}】不能使用带边框字体",
                            Position = doc.GetChildNodes(NodeType.Paragraph, true).IndexOf(pargraph) + "",
                            ErrorPointReason = $"【{run.Text}】使用带边框字体"
                        });
                        continue;
                    }
                    // The border is removed from this run only, and the other runs are judged on
                    // their own.
                    this.RemoveBorder(bookmarkName, pargraph, run, formatInfo, doc, statyPage);
                }
            }
        }

        #endregion
        /// <summary>
        /// Strips the border from a single run by setting its line style to None and its width to
        /// 0.
        /// </summary>
        private void RemoveBorder(string bookmarkName, Paragraph pargraph, Run run, FormatInfo formatData, Document doc, int statyPage)
        {
            try
            {


                // A paragraph with empty text leaves the run untouched.
                if (string.IsNullOrEmpty(pargraph.GetText())) return;

                run.Font.Border.LineStyle = LineStyle.None;
                run.Font.Border.Width = 0;

            }
            catch (Exception ex)
            {
                // The exception is rethrown unchanged, so a failure while setting the border still
                // reaches the caller.
                throw;
            }


        }

        #endregion

        /// <summary>
        /// This check supplies no detail object.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }

    }
}
