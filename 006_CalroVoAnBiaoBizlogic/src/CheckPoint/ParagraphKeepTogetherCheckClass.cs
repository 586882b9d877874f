/*
 * Flags body paragraphs in the first section that do not have KeepTogether set, since a page break
 * could then fall inside them. Check walks the paragraphs once, skipping a paragraph whose text is
 * only a form feed and leaving out TOC styles. It then builds the CheckMsg by hand from the
 * paragraph count and the findings.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Logic;
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", "", GlobalContext.CheckType.NONE, false)]
    public class ParagraphKeepTogetherCheckClass : CheckBase
    {
        public override CheckMsg Check(string fileName, Document doc, object docConfig, FormatInfo langDicList, LayoutCollector collector, int checkType)
        {

            // The list is local, so each Check call starts empty.
            List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
            // k is a 1-based counter of visited paragraphs and is shown as the line number. A
            // skipped form-feed paragraph does not advance it. Example: for paragraphs A, form
            // feed, B, paragraph B is reported as number 2.
            int k = 1;
            foreach (Paragraph p in doc.FirstSection.Body.Paragraphs)
            {
                if (p.GetText().Equals("\u000c"))
                {
                    continue;
                }
                // Paragraphs styled Toc1 through Toc9 still advance k but are never flagged.
                if (p.ParagraphFormat.StyleIdentifier < StyleIdentifier.Toc1 || p.ParagraphFormat.StyleIdentifier > StyleIdentifier.Toc9)
                {
                    if (p.ParagraphFormat.KeepTogether == false)
                    {
                        DocErrorPoint docErrorPointVo = new DocErrorPoint();
                        docErrorPointVo.Document = doc;
                        docErrorPointVo.Paragraph = p;
                        docErrorPointVo.SourceRun = docErrorPointVo.Paragraph.Runs[0];
                        docErrorPointVo.CheckResult = GlobalContext.CheckResult.ERROR;
                        docErrorPointVo.ErrorMsg = i18n("第{0}行存在段落中间分页", k);
                        rtnErrorMsgLst.Add(docErrorPointVo);
                    }
                }
                k++;
            }
            Dictionary<string, int> msgDic = new Dictionary<string, int>();
            string msg = "";

            // Both checkCount and the first placeholder count every paragraph, including skipped
            // and TOC paragraphs.
            msg = string.Format(i18n("单栏正文段落，需检查{0}个小节，共找到{1}个错误"), doc.FirstSection.Body.Paragraphs.Count, rtnErrorMsgLst.Count);
            CheckMsg checkMsg = new CheckMsg();
            checkMsg.checkCount = doc.FirstSection.Body.Paragraphs.Count;
            checkMsg.msgDic = msgDic;
            checkMsg.errormsgLogList = rtnErrorMsgLst;
            checkMsg.result = msg;
            return checkMsg;
        }

        public override CheckMsg Optimize(Document doc, object docConfig, FormatInfo langDicList, LayoutCollector collector, int crtnum)
        {
            return null;
        }
        public override object GetCheckDetail(FormatInfo ruleVo)
        {
            return null;
        }

    }
}
