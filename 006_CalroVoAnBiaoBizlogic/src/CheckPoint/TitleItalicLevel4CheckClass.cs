/*
 * Flags level 4–6 heading paragraphs whose italic grade differs from the grade configured in
 * formatInfo.TitleDitalicGrade, and offers a whole-document repair. Check turns each non-blank
 * run's Italic value, together with formatInfo.titleCurBody, into a grade string through
 * FormatInfo.GetFontJudgeNull. It stops at the first run whose grade is non-blank and differs from
 * the expected one, then stores a DocErrorPoint in rtnErrorMsgLst, writes a warning log and
 * returns a failed CheckMsg. A null result from Check means nothing was reported. Optimize ignores
 * the paragraph and passes the whole document to FontFixEngine.FormatTitie whenever a grade is
 * configured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Bizlogic.CheckPoint;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 标题正斜体、加粗、字号校验
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleItalicLevel4CheckClass : CheckBase
    {
        /// <summary>
        /// Findings accumulate here across every call on the same instance, and no code in this
        /// class clears the list.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        public override CheckMsg Check(string taskId, Aspose.Words.Document doc, object paragraphObj, FormatInfo formatInfo, LayoutCollector layout, int pageCode)
        {

            // paragraphObj is expected to be a Paragraph: once the grade is non-blank, para is
            // dereferenced, so any other object would leave the cast null and fail there.
            var para = paragraphObj as Paragraph;
            string preFormat = formatInfo.TitleDitalicGrade;

            // With a blank configured grade the whole check is skipped and null is returned.
            if (!preFormat.IsNullOrWhiteSpace())
            {
                string currFormat = "";
                // Heading style identifiers are consecutive, so this inclusive range admits
                // Heading4, Heading5 and Heading6 only; any other style leaves currFormat empty.
                if (para.ParagraphFormat.StyleIdentifier >= StyleIdentifier.Heading4 &&
                    para.ParagraphFormat.StyleIdentifier <= StyleIdentifier.Heading6)
                {
                    string curr;
                    bool hasItalic = false;

                    // Paragraphs with 1000 or more runs are sampled through their first 500 runs,
                    // so 1200 runs gives runs 0–499 while 999 runs are all scanned;
                    // whitespace-only runs are left out either way.
                    var lowLvl = para.RunCount < 1000 ? para.Runs.Where(o => !string.IsNullOrWhiteSpace(o.Text)) : para.Runs.Take(500).Where(o => !string.IsNullOrWhiteSpace(o.Text));
                    foreach (var curRun in lowLvl)
                    {
                        // The grade comes from the run's Italic value and formatInfo.titleCurBody,
                        // which makes it directly comparable with TitleDitalicGrade.
                        curr = FormatInfo.GetFontJudgeNull(curRun.Font.Italic, formatInfo.titleCurBody);
                        // A blank grade is never reported.
                        if (curr != formatInfo.TitleDitalicGrade && !string.IsNullOrWhiteSpace(curr))
                        {
                            currFormat = curr;
                            hasItalic = true;
                            // Only the first offending run counts, so at most one error is raised
                            // per paragraph.
                            break;
                        }
                    }
                    // currFormat already starts as "", and keeping it empty here stops a heading
                    // with no offending run from reaching the error branch.
                    if (!hasItalic)
                    {
                        currFormat = "";
                    }

                }

                // Empty means the paragraph is not a level 4–6 heading or has no run at another
                // grade, so nothing is reported.
                if (!string.IsNullOrWhiteSpace(currFormat))
                {
                    if (currFormat != preFormat)
                    {
                        // The message embeds the style's enum name, for example Heading5; the
                        // format string has no placeholders, so the text is used exactly as
                        // concatenated.
                        var errormessage = string.Format("标题斜体等级格式错误[" + para.ParagraphFormat.StyleIdentifier + "]");
                        // The entry carries the document id, application name, user and file path
                        // from formatInfo, with the style name as its location text.
                        DocErrorPoint error = new DocErrorPoint(formatInfo.DocID, errormessage, "标题斜体等级格式错误", para.ParagraphFormat.StyleIdentifier + "", "检查点定位错误", formatInfo.CurrentApplicationName, formatInfo.CurrentUser, formatInfo.FileFullPath);
                        error.ErrFont = para.Range.Font.Name;
                        error.ErrFontsize = para.Range.Font.Size.ToString();
                        error.ErrLine = para.Range.Start.ToString();
                        error.FileName = doc.OriginalFileName;
                        // GetDocXY supplies the rectangle that locates the paragraph, keyed by the
                        // style name.
                        error.RectangleSource = this.GetDocXY(para, para.ParagraphFormat.StyleIdentifier + "");
                        rtnErrorMsgLst.Add(error);
                        // The log records the grade that was found next to the configured one, at
                        // WarningB level.
                        WriteLog(taskId, doc, para, con, doc.OriginalFileName, error, UID,
                            string.Format("检查节点\"{0}\"中标题斜体等级[为{1},应为{2}]; (类型:本地检查;检查到错误:{3}-内容:{4}).",
                                CheckName, currFormat, preFormat, error.ErrorType, error.ErrorMessage),
                            LogType.WarningB, LogScope.UserCheck, pageCode);
                        // Returning here ends the check for this paragraph after exactly one
                        // stored and logged error.
                        return new CheckMsg(false, errormessage, para);
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// 标题斜体等级格式
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="paragraphObj"></param>
        /// <param name="formatInfo"></param>
        /// <param name="layout"></param>
        /// <param name="pageCode"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Aspose.Words.Document doc, object paragraphObj, FormatInfo formatInfo, LayoutCollector layout, int pageCode)
        {
          
          

            var para = paragraphObj as Paragraph;
            string preFormat = formatInfo.TitleDitalicGrade;

            if (!preFormat.IsNullOrWhiteSpace())
            {
                // The repair works on the whole document rather than on this paragraph, so each
                // call reprocesses the entire document.
                var fixForamt = new FontFixEngine(doc);
                fixForamt.FormatTitie();
                return new CheckMsg(true);
               
            }
            // Success is reported whether or not a grade is configured.
            return new CheckMsg(true); ;
        }

        /// <summary>
        /// 错误定位
        /// </summary>
        /// <param name="taskId"></param>
        /// <param name="doc"></param>
        /// <param name="formatInfo"></param>
        /// <param name="para"></param>
        /// <param name="currLevel"></param>
        /// <param name="isErrPos"></param>
        private void SetErrorPosition(string taskId, Aspose.Words.Document doc, FormatInfo formatInfo, Paragraph para, int currLevel, bool isErrPos)
        {
            // The level number, as text, is the key passed to GetDocXY, and the same box feeds
            // both entries added below.
            var box = GetDocXY(para, currLevel.ToString());
            var error1 = new DocErrorPoint(formatInfo.DocID, FormatInfo.GetErrorSpace(box),
                "格式错误; 检查标题斜体等级格式", "标题斜体等级");
            // This is logged at ErrorB level, whereas Check logs at WarningB.
            WriteLog(taskId, doc, para, con, doc.OriginalFileName, error1, UID,
                string.Format("检查节点\"{0}\"中标题斜体等级格式错误; (类型:本地检查;检查到错误:{1}-内容:{2}).\n",
                    CheckName, error1.ErrorType, error1.ErrorMessage),
                LogType.ErrorB, LogScope.UserCheck, pageCode);

            this.rtnErrorMsgLst.Add(error1);

            // A second entry follows on every call, so each call grows rtnErrorMsgLst by two.
            DocErrorPoint error = new DocErrorPoint();
            error.ErrorMessage = "检查到错误";
            error.ErrFont = para.Range.Font.Name;
            error.ErrFontsize = para.Range.Font.Size.ToString();
            error.ErrLine = para.Range.Start.ToString();
            error.FileName = doc.OriginalFileName;
            error.RectangleSource = box;
            // isErrPos chooses between a definite grade error and one that asks for manual
            // verification.
            if (isErrPos)
                error.ErrorType = "标题斜体等级格式错误";
            else
                error.ErrorType = "标题斜体格式错误请手动验证";

            rtnErrorMsgLst.Add(error);
        }

        /// <summary>
        /// No detail object is provided for this check.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
