/*
 * Checks that runs of mixed Chinese numerals and Latin letters or digits use the standard Chinese
 * font, and either reports or fixes the runs that do not. Check and Optimize both walk
 * outline-level paragraphs on or after statyPage and call CheckMixedFont. That method first trims
 * leading and trailing whitespace in both modes, then tests the paragraph mark's font name and
 * each run's far-east font. Findings go to rtnErrorMsgLst. Fixes go through FixMixedFont, which
 * hands runs to an IFormatProvideClass resolved from SpringContextUtil.CurrentScope with a
 * FontFormatInfo carrying ConfigurationData.StandardCNFont.
 */
using CalroVo.AnBiao.Bizlogic.Util;
using Aspose.Words;
using System;
using System.Collections.Generic;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using Paragraph = Aspose.Words.Paragraph;
using System.Text.RegularExpressions;
using Aspose.Words.Lists;
using Aspose.Words.Tables;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class ParagraphFontBothEAndWCheckClass : CheckBase
    {

        /// <summary>
        /// 错误列表
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();


        private FontUtil fontUtil = new FontUtil();

        #region 删除前后空格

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


            // The message stays empty; findings are collected in rtnErrorMsgLst.
            var msg = new CheckMsg();

            var pargraphs = formatInfo.OutlineLvFormatInfoList;
            foreach (var pargraph in pargraphs)
            {
                // Paragraphs that begin before statyPage are skipped.
                if (pargraph.StartPage < statyPage) continue;
                CheckMixedFont(bookmarkName, doc, formatInfo, pargraph.ParentParagraph, statyPage, false);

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
                // Optimize matches runs against the statistics bookmark, whereas Check passes the
                // caller's bookmarkName.
                CheckMixedFont(formatInfo.StatisticsBookMarkName, doc, formatInfo, pargraph.ParentParagraph, statyPage, true);
            }
            return msg;
        }

        /// <summary>
        /// 中文数字和英文/数字混排字体检查
        /// </summary>
        /// <param name="bookmarkName"></param>
        /// <param name="doc"></param>
        /// <param name="formatInfo"></param>
        /// <param name="pargraph"></param>
        /// <param name="statyPage"></param>
        /// <param name="isOptimize"></param>
        private void CheckMixedFont(string bookmarkName, Document doc, FormatInfo formatInfo, Paragraph pargraph, int statyPage, bool isOptimize)
        {

            if (pargraph == null) return;
            if (string.IsNullOrEmpty(pargraph.GetText())) return;


            // 精确图表识别
            #region 图片识别
            if (ElementUtils.ParagraphHasImageChart(pargraph))
            {
                return;
            }
            #endregion
            // 取真实字体
            var paraFont = pargraph.ParagraphBreakFont;

            // 清除首位空格 JIRA:4519
            ElementUtils.TrimWhiteSpace(pargraph, true, true);
            //中文数字和英文/数字混排 每段第一个run中文数字或后续英文/数字字体检查
            if (paraFont.Name.Equals(ConfigurationData.StandardCNFont) == false)
            {
                // 专门用于检查

                if (isOptimize == false)
                {
                    this.rtnErrorMsgLst.Add(new DocErrorPoint()
                    {
                        Description = "中文数字和英文/数字混排存在非宋体的情况",
                        Position = doc.GetChildNodes(NodeType.Paragraph, true).IndexOf(pargraph) + "",
                        ErrorPointReason = $"【{pargraph.GetText()}】中文数字和英文/数字混排存在非宋体的情况"
                    });
                    // Check mode stops after the paragraph-level finding, so its runs are not
                    // reported as well.
                    return;
                }

                // In optimize mode the paragraph-level fix runs first, and the run loop below can
                // then format the same runs a second time.
                this.FixMixedFont(bookmarkName, pargraph, paraFont, "", formatInfo, doc, statyPage);

            }

            if (pargraph.Runs == null) return;
            foreach (Run run in pargraph.Runs)
            {
                if (string.IsNullOrEmpty(run.Text)) continue;

                //中文数字和英文/数字混排检查
                if (Regex.IsMatch(run.Text, ConfigurationData.mixNumberRegex)
                     && run.Font.NameFarEast.Equals(ConfigurationData.StandardCNFont) == false)
                {

                    if (isOptimize == false)
                    {
                        this.rtnErrorMsgLst.Add(new DocErrorPoint()
                        {
                            Description = "中文数字和英文/数字混排存在非宋体的情况",
                            Position = doc.GetChildNodes(NodeType.Paragraph, true).IndexOf(pargraph) + "",
                            ErrorPointReason = " 中文数字更改为宋体【" + run.Text.Replace(run.Text, "") + "】", //这里加这么一行，因为有个批注回显的优化
                        });
                        continue;
                    }
                    //优化
                    this.FixMixedFont(bookmarkName, pargraph, paraFont, "", formatInfo, doc, statyPage, run);

                }
            }


        }

        #endregion

        /// <summary>
        /// 检查错误，修正为标准字体。
        /// </summary>
        /// <param name="bookmarkName"></param>
        /// <param name="pargraph"></param>
        /// <param name="lastFont"></param>
        /// <param name="checkKey"></param>
        /// <param name="formatData"></param>
        /// <param name="doc"></param>
        /// <param name="statyPage"></param>
        /// <param name="run"></param>

        private void FixMixedFont(string bookmarkName, Paragraph pargraph, Font lastFont, string checkKey, FormatInfo formatData, Document doc, int statyPage, Run run = null)
        {


            if (string.IsNullOrEmpty(pargraph.GetText())) return;


            // Without a run, every matching run in the paragraph is fixed; with a run, only that
            // run is.
            if (run == null)
            {
                doc.UpdatePageLayout();
                // The LayoutCollector needs an up-to-date page layout to answer the page-index
                // calls below.
                var collector = new LayoutCollector(doc);
                doc.UpdatePageLayout();

                //从设置为宋体后查找后续英文/数字的run
                foreach (Run childrun in pargraph.Runs)
                {
                    // The loop stops at the first run that starts on a different page from the
                    // paragraph, so for a paragraph spanning pages 3 and 4 the runs on page 4 are
                    // left unchanged.
                    if (collector.GetStartPageIndex(childrun) != collector.GetStartPageIndex(pargraph)) break;
                    // In this path only runs inside the bookmark are formatted.
                    if (!BookMarkUtil.IsInBookmark(childrun, bookmarkName)) continue;
                    //主逻辑 更改后续英文/数字的run
                    if (Regex.IsMatch(childrun.Text, ConfigurationData.mixNumberRegex))
                    {

                        // The formatter is resolved again for each matching run.
                        var formatCtrl = SpringContextUtil.CurrentScope.Resolve<IFormatProvideClass>();

                        // The format info carries the standard Chinese font name and lists only
                        // FormatItemEnum.enName among its items.
                        var formatInfo = new FontFormatInfo
                        {

                            FontName = ConfigurationData.StandardCNFont,
                            FargItems = new List<FormatItemEnum>() { FormatItemEnum.enName }
                        };
                        formatCtrl.FormatRun(childrun, formatInfo);
                    }
                }
            }
            else
            {
                //优化
                var formatCtrl = SpringContextUtil.CurrentScope.Resolve<IFormatProvideClass>();

                var formatInfo = new FontFormatInfo
                {

                    FontName = ConfigurationData.StandardCNFont,
                    FargItems = new List<FormatItemEnum>() { FormatItemEnum.enName }
                };
                // The single-run path applies the same font settings as the loop above, but
                // without the page or bookmark tests.
                formatCtrl.FormatRun(run, formatInfo);
            }

        }
        #endregion

        /// <summary>
        /// This check returns no detail object.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }

    }
}
