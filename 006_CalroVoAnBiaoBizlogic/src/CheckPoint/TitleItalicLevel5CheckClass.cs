/*
 * Repairs the italic grade of level 4–6 heading paragraphs when the configured grade contains
 * "二级斜体", while Check reports nothing and always returns null. Optimize first skips a paragraph in
 * which some run with text already has the expected grade and every non-blank run does too;
 * isExistFormated runs first, and the run-by-run test is evaluated only when it returns true.
 * Otherwise, for a matching grade, Optimize sets the outline level of Heading4–Heading6 paragraphs
 * through SetOutlineLevel. If at least one non-blank run carries the expected grade, it then
 * applies setItalicLevel to the paragraph range. Optimize returns null on every path.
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
    public class TitleItalicLevel5CheckClass : CheckBase
    {
        /// <summary>
        /// Only SetErrorPosition fills this list, adding two entries per call, and nothing here
        /// clears it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        public override CheckMsg Check(string taskId, Aspose.Words.Document doc, object paragraphObj, FormatInfo formatInfo, LayoutCollector layout, int pageCode)
        {

                // No finding is produced for this grade; all the work happens in Optimize.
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
          
          

            // para is dereferenced straight away through para.Document, so paragraphObj must be a
            // Paragraph.
            var para = paragraphObj as Paragraph;
            string preFormat = formatInfo.TitleDitalicGrade;

            // The paragraph's own document is used for the skip test, while SetOutlineLevel
            // receives the doc argument.
            Document docs = para.Document;
            Font font = null;
            DocumentBuilder builder = new DocumentBuilder(docs);
            //如果段落已经在之前的引言中修改倾斜,则退出操作
            if (isExistFormated(docs, para, formatInfo) &&
                para.Runs.Where(o => !string.IsNullOrWhiteSpace(o.Text)).All(o => FormatInfo.GetFontJudgeNull(o.Font.Italic, formatInfo.titleCurBody) == formatInfo.TitleDitalicGrade))
                return null;

            // preFormat must be non-null because IndexOf is called on it. This is a substring
            // test, but setItalicLevel changes the font only for the exact strings it lists, so a
            // longer grade containing "二级斜体" passes here and still changes nothing.
            if (preFormat.IndexOf("二级斜体") != -1)
            {
                //获取段落的样式级别
                var lowLvl = para.RunCount < 1000 ? para.Runs.Where(o => !string.IsNullOrWhiteSpace(o.Text)) : para.Runs.Take(500).Where(o => !string.IsNullOrWhiteSpace(o.Text));
                //设置大纲级别
                if (para.ParagraphFormat.StyleIdentifier >= StyleIdentifier.Heading4 &&
                    para.ParagraphFormat.StyleIdentifier <= StyleIdentifier.Heading6)
                {
                    // The outline level is set before the italic test, so it is applied even when
                    // the font is not touched afterwards.
                    SetOutlineLevel(doc, para);
                }
                string curr = null;
                bool hasItalic = false;
                // lowLvl covers the first 500 runs of a paragraph with 1000 or more runs and all
                // runs otherwise, leaving out whitespace-only runs.
                foreach (var curRun in lowLvl)
                {
                    curr = FormatInfo.GetFontJudgeNull(curRun.Font.Italic, formatInfo.titleCurBody);
                    // Here the search is for a run that already matches the expected grade, and
                    // one match is enough.
                    if (curr == formatInfo.TitleDitalicGrade && !string.IsNullOrWhiteSpace(curr))
                    {
                        hasItalic = true;
                        break;
                    }
                }
                if (hasItalic)
                {
                    // The grade is applied to para.Range.Font, covering the paragraph as a whole
                    // rather than single runs. For example, with "二级斜体" and three runs of which
                    // one matches, the whole range is set to italic.
                    setItalicLevel(para.Range.Font,preFormat);
                }

            }
            // Null is returned whether or not anything changed.
            return null;
        }
        /// <summary>
        /// 判断是否已经引言跳过此项检查
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="paragraph"></param>
        /// <returns></returns>
        private bool isExistFormated(Document doc, Paragraph para, FormatInfo formatInfo)
        {
            // This becomes true at the first run with non-empty text whose grade equals
            // TitleDitalicGrade, and the walk stops there.
            bool flag = false;//标志位查看是否已经检查过反正段落一样
            FontSettings fontSettings = doc.FontSettings;
            string fontName = "";
            DocumentBuilder builder = new DocumentBuilder(doc);
            RunCollection runs = para.Runs;
            // All descendants are walked deeply, and only Run nodes are handled below.
            NodeCollection allChildNodes = para.GetChildNodes(NodeType.Any, true);
            foreach (Node node in allChildNodes)
            {
                if (node.NodeType == NodeType.Run)
                {
                    Font f = builder.Font;
                    Run run = (Run)node;
                    // The builder is moved to each run and its italic flag is set before the run's
                    // own grade is read.
                    builder.MoveTo(run);
                    builder.Font.Italic = true;
                    // Runs whose GetText() is empty are passed over. Unlike the filter in
                    // Optimize, whitespace-only runs are still examined, so a single matching
                    // space run can make the result true.
                    if (builder.Font.Italic && !string.IsNullOrEmpty(run.GetText()))
                    {
                        // The grade is read from the run's own Font, not from the builder.
                        string currFormat = FormatInfo.GetFontJudgeNull(run.Font.Italic, formatInfo.titleCurBody);
                        if (currFormat != formatInfo.TitleDitalicGrade)
                        {
                            // For a run at another grade the builder's italic flag is cleared
                            // again and the walk continues.
                            builder.Font.Italic = false;
                        }
                        if (currFormat == formatInfo.TitleDitalicGrade)
                        {
                            flag = true;
                            break;
                        }

                    }
                }
            }
            // False when no run with text has the expected grade, which includes a paragraph
            // without runs.
            return flag;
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
            // Each call logs at ErrorB level and adds two entries to rtnErrorMsgLst; the level
            // number, as text, keys GetDocXY.
            var box = GetDocXY(para, currLevel.ToString());
            var error1 = new DocErrorPoint(formatInfo.DocID, FormatInfo.GetErrorSpace(box),
                "格式错误; 检查标题斜体等级格式", "标题斜体等级");
            WriteLog(taskId, doc, para, con, doc.OriginalFileName, error1, UID,
                string.Format("检查节点\"{0}\"中标题斜体等级格式错误; (类型:本地检查;检查到错误:{1}-内容:{2}).\n",
                    CheckName, error1.ErrorType, error1.ErrorMessage),
                LogType.ErrorB, LogScope.UserCheck, pageCode);

            this.rtnErrorMsgLst.Add(error1);

            // The second entry repeats the same box with the paragraph's font name, size and
            // start.
            DocErrorPoint error = new DocErrorPoint();
            error.ErrorMessage = "检查到错误";
            error.ErrFont = para.Range.Font.Name;
            error.ErrFontsize = para.Range.Font.Size.ToString();
            error.ErrLine = para.Range.Start.ToString();
            error.FileName = doc.OriginalFileName;
            error.RectangleSource = box;
            // isErrPos picks a definite error type or one that asks for manual verification.
            if (isErrPos)
                error.ErrorType = "标题斜体等级格式错误";
            else
                error.ErrorType = "标题斜体格式错误请手动验证";

            rtnErrorMsgLst.Add(error);
        }

        private void setItalicLevel(Aspose.Words.Font font, string grade)
        {
            // Only these two exact grades change the font; any other string, null included, leaves
            // Italic untouched.
            switch (grade)
            {
                case "二级斜体":
                    font.Italic = true;
                    break;
                case "二级正体":
                    font.Italic = false;
                    break;
            }
        }
        /// <summary>
        /// No detail object is offered for this check.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
