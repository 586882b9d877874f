/*
 * Runs the same page-by-page paragraph walk and Optimize pass for the Level4 title layer entry.
 * Check needs only format.textColumnTitleLayerList and runs the inherited task. For every page it
 * keeps the paragraphs accepted by the inherited Check(Paragraph) and passes each of their runs to
 * CheckRunFont. A page that throws becomes a White entry in rtnErrorMsgLst. Once past its
 * container check, Optimize delegates to task and records one entry for fourth-level titles.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Bizlogic.CheckPoint.help;
using CalroVo.AnBiao.Bizlogic.CheckPoint;
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleFirstLineIndentLevel4CheckClass : CheckBase
    {
        /// <summary>
        /// Filled by both Check and Optimize and never emptied here, so repeated calls on one
        /// instance keep adding to it. The returned CheckMsg does not include it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        /// <summary>
        /// 第四层标题段落首行悬挂
        /// </summary>
        /// <param name="code">规则编码</param>
        /// <param name="document">文档对象</param>

        public override CheckMsg Check(string code, Document document, object car, FormatInfo format, LayoutCollector layoutCollector, int CheckLevel)

        {
            // Initial success message; only CheckPassed can be lowered later, by a page that
            // throws.
            CheckMsg msg = new CheckMsg()
            {
                Message = "文档审查完成",
                Code = code,
                CheckResult = true
            };
            // Only the container is tested, and the Level4 entry is not looked at before the walk.
            // The detail is null because GetCheckDetail repeats the same test.
            if (format == null || format.textColumnTitleLayerList == null)
            {
                return new CheckMsg() { CheckResult = false, Message = "设置中未设置标题层级格式, 已经跳过审查!", Code = code, detail = GetCheckDetail(format) };

            }

            // task runs once before the pages are walked, with null where Optimize passes 1000.
            task(code, document, format, null, layoutCollector);

            // Pages are visited from 1 through PageCount; a document with no pages returns the
            // starting message untouched.
            for (int i = 1; i <= document.PageCount; i++)
            {
                var pageInfo = layoutCollector.GetContents(document, i);
                // Only the paragraph walk is guarded; an exception from GetContents above escapes
                // Check itself.
                try
                {
                    var nodes = pageInfo.FindChildNodes(Aspose.Words.Layout.LayoutEntityType.Paragraph, false).ToList();
                    foreach (var node in nodes)
                    {
                        // Only entities whose Tag is a level-4 heading Paragraph are passed on, with
                        // isedit false, so every run is checked.
                        var para = node.Tag as Paragraph;
                        if (para == null || !Check(para)) continue;
                        CheckParagraph(code, document, format, para, CheckLevel, false);

                    }
                }
                catch (Exception ex)
                {
                    // One failing page does not stop the rest. CheckPassed drops to false while
                    // CheckResult stays true, a White entry records the message, and continue
                    // avoids clearing the cache a second time.
                    msg.CheckPassed = false;
                    DocErrorPoint errorpoint1 = new DocErrorPoint();
                    errorpoint1.Level = ValidateLevel.White;
                    errorpoint1.Description = "审查出现异常:" + ex.Message;
                    errorpoint1.StartNode = null;
                    rtnErrorMsgLst.Add(errorpoint1);
                    pageInfo.ClearCache();
                    continue;
                }
                pageInfo.ClearCache();
            }
            return msg;
        }
        /// <summary>
        /// 第四层标题段落首行悬挂
        /// 不符合 处理
        /// </summary>
        /// <param name="document">文档对象</param>

        public override CheckMsg Optimize(Document document, object proc, FormatInfo format, LayoutCollector layoutCollector, int OptimizeLevel)

        {
            // The rule code is fixed at 0002 because Optimize takes no code parameter.
            string code = "0002";//处理不用传参数 接口规定

            CheckMsg msg = new CheckMsg()
            {
                Message = "自动优化完成",
                Code = code,
                CheckResult = true
            };
            // A missing container cancels the pass and reports CheckResult false; no entry is
            // added.
            if (format == null || format.textColumnTitleLayerList == null)
            {
                return new CheckMsg() { CheckResult = false, Message = "设置中未设置标题层级格式, 已经跳过审查!", Code = code, detail = GetCheckDetail(format) ,Canceled = true };
            }

            // Delegates to the inherited task with 1000, two true flags and proc; no Level4 check
            // precedes it, and nothing from the call is inspected.
            task(code, document, format, 1000, layoutCollector, true, true, proc);

            // After task returns, the pass is flagged not passed, and one White entry about
            // fourth-level titles is logged with NodeIndex set to OptimizeLevel.
            msg.CheckPassed = false;
            DocErrorPoint errorpoint1 = new DocErrorPoint();
            errorpoint1.Level = ValidateLevel.White;
            errorpoint1.Description = "当前文档《四级标题》不符合规范";
            errorpoint1.StartNode = null;
            errorpoint1.NodeIndex = OptimizeLevel;
            rtnErrorMsgLst.Add(errorpoint1);
            return msg;
        }

        /// <summary>
        /// 检查和审查通用处理过程
        /// </summary>
        private void CheckParagraph(string name, Document doc, FormatInfo fi, Paragraph para, int nodeindex, bool isedit)
        {
            // isedit true narrows the check to the last run with visible text. For example, among
            // "4.1", " Cost" and " ", the run " Cost" is used.
            if (isedit)
            {
                Run lastrun = null;
                foreach (Run iRun in para.Runs)
                {
                    var text = iRun.Text.Trim();
                    if (text.IsNotEmpty() || (text != null && text.Length > 0))
                    {
                        lastrun = iRun;
                    }
                }

                // Falls back to the final run when all are blank, and gives up when the paragraph
                // has no runs.
                if (lastrun == null) lastrun = para.Runs.ToArray().LastOrDefault();
                if (lastrun == null) return;

                CheckRunFont(name, para, lastrun.Font, para.GetTextWithoutTrailingSpaces(), fi, doc, nodeindex, lastrun);
            }
            else
            {
                // Every run goes to CheckRunFont, each with the full paragraph text minus trailing
                // spaces.
                foreach (Run iRun in para.Runs)
                {
                    CheckRunFont(name, para, iRun.Font, para.GetTextWithoutTrailingSpaces(), fi, doc, nodeindex, iRun);
                }
            }
        }

        private void CheckRunFont(string name, Paragraph item, Font fnt, string text, FormatInfo fmt, Document doc, int nodeindex, Run run = null)
        {
        }

        /// <summary>
        /// 处理过程
        /// </summary>
        /// <param name="fnt">字体对象</param>
        /// <param name="item">段落对象</param>
        /// <param name="fi">格式对象</param>
        private void ApplyFont(Font fnt, Paragraph item, FormatInfo fi)
        {
        }

        /// <summary>
        /// 获取格式详细
        /// </summary>
        public override object GetCheckDetail(FormatInfo format)
        {
            // Null when the container is absent; otherwise the Level4 entry as it stands, which
            // may itself be null.
            if (format == null || format.textColumnTitleLayerList == null) return null;

            return format.textColumnTitleLayerList.Level4;
        }
    }
}
