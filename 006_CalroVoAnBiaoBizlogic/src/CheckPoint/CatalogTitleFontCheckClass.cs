/*
 * Checks a document's catalogue title against the TitleFormat settings: the spacing between the
 * title and the following text, the hanging distance, boldness and, when TitleSpace is 99, the
 * font size. Check and Optimize walk regions and pages the same way as the alignment check. They
 * use a mirror document when reflect is "true" and the version is not VERSION_MY, and proceed only
 * when the range string is blank, the page exists and a TOC field is present. Every first-section
 * paragraph whose text contains a spelling of 目录 gets a fresh layout collector and is passed to
 * manArrangeDoc with its first run or null. InnermanArrangeDoc then runs once per page.
 * JudgeCatalogFont measures one run or paragraph on one page through the layout collector and
 * returns a CheckMsg with error boxes, while SetTitleForamt writes properties by setting name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words.Fields;
using Aspose.Words.Tables;
using Aspose.Words.Markup;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod(
"Paragraph;StructuredDocumentTag;Doc",
"Paragraph;StructuredDocumentTag;Doc", "",
CalroVo.AnBiao.Core.Model.GlobalContext.CheckType.NONE, false
)]
    public class CatalogTitleFontCheckClass : CheckBase
    {

        public List<DocErrorPoint> rtnErrorMsgLst = null;

        /// <summary>
        /// Chooses its path from the arguments. A run combined with bIfVisibleRegionCheck set to
        /// true takes the run branch. Otherwise a non-null paragraph takes the paragraph branch,
        /// and otherwise an empty pass result is returned. The title settings are read from
        /// subFormatInfo rather than from pFormatInfo.
        /// </summary>
        public CheckMsg JudgeCatalogFont(bool bIfVisibleRegionCheck, string strText, LayoutCollector layoutCollector,
            FormatInfo pFormatInfo, Aspose.Words.Document doc, int pagenum, FormatInfo subFormatInfo, Run pCheckPointRun = null, Paragraph pParagraph = null)
        {
            List<ErrorPoint> errorPoints = new List<ErrorPoint>();
            CheckMsg checkMsg = new CheckMsg();
            //标题格式要求列表


            string pChekStrTitle = Convert.ToString(subFormatInfo.GetCurrentFormatInfo("TitleFormat", "TitleName"));
                // The TitleFormat values go through Convert.ToDecimal or Convert.ToInt32, which
                // throw FormatException on text that is not numeric. A TitleSpace of 99 selects
                // the font-size and bold test instead of the spacing test.
                decimal decChekSpace = Convert.ToDecimal(subFormatInfo.GetCurrentFormatInfo("TitleFormat", "TitleSpace"));
                decimal decCheckHanging = Convert.ToDecimal(subFormatInfo.GetCurrentFormatInfo("TitleFormat", "TitleHanging"));
                int iCheckNoBold = Convert.ToInt32(subFormatInfo.GetCurrentFormatInfo("TitleFormat", "TitleNoBold"));
                decimal decChePointFontSize = Convert.ToDecimal(subFormatInfo.GetCurrentFormatInfo("TitleFormat", "TitleSize"));
                decimal decCheckRowSpace = Convert.ToDecimal(subFormatInfo.GetCurrentFormatInfo("TitleFormat", "TitleLineSpace"));
                decimal decCheckLeftIndent = Convert.ToDecimal(subFormatInfo.GetCurrentFormatInfo("TitleFormat", "TitleLeftIndent"));
                decimal decCheckRightIndent = Convert.ToDecimal(subFormatInfo.GetCurrentFormatInfo("TitleFormat", "TitleRightIndent"));


                #region 如果是可见域节点
                // The run branch judges only the first start line of the run that falls on
                // pagenum, since the loop breaks after it; if no line does, the result passes with
                // no error points.
                if (pCheckPointRun != null && bIfVisibleRegionCheck == true)//如果该正文文本节点（Run节点）存在于内存中，则按照方法1进行判断
                {

                    //遍历每一行的文本框信息，rect值，计算其中的top，left，right，bottom从xyrect判断
                    foreach (int nlineindex in layoutCollector.GetRunRectStartLineIndex(pCheckPointRun))
                    {
                        //根据制定的版面索引，判断该版面所在的页码，如果和传入的页码相同，则按照方法1进行判断，否则按照 方法2进行判断
                        if (pagenum == layoutCollector.GetLineStructItemByIndex(nlineindex).PageIndex + 1)
                        {
                            XYRect textRect = layoutCollector.GetRectOfRun(pCheckPointRun); //获取该节点的版面信息
                                                                                             //output distace 从文本内容判断


                            string sTitle = @"([一二三四五六七八九]*、[^，]+)|([①②③④⑤⑥⑦⑧⑨]+[^，]+)|((</?sty>)*[abcdefghijklmnopqrstuvwxyz一二三四五六七八九十100%]*\s(</?sty>)*[^，.]+(</?sty>)*(.*?)…+)|(((<uStyle><bold>)*((?<CatalogName>[^，.])*)([1～9][-][1～9])+[、.]*(?<TextInfo>.*?))((\s*[0-9%,-=' ]*?)((<uColor=#8C8C8C>)*(\s*[…]+)"
                                                                                               + @"((</uColor>)*))+\s*|(</uStyle>))((</color>)*)((<bold><underling><color=#000000>)*)[0-9]+)|(((<bold>)*[^，.]*)([1～9][-][1～9])+[、.]*(</bold>)*[^，.]*((\s*[…]+)+\s*)+\s*[0-9]+)";

                            // The pattern's alternatives cover list-style prefixes followed by
                            // text, entries with leader dots and a trailing page number, and
                            // numbered entries such as 1-2. Only the match's Index and Length are
                            // used, to count the characters of strText before and after it.
                            Regex mTitle = new Regex(sTitle);
                            Match match1 = mTitle.Match(strText);
                            // The left gap is the run's start X minus the number of characters
                            // before the match, scaled by 72/96 in integer arithmetic. An Index of
                            // 4 subtracts 4*72/96 = 3, while an Index of 1 subtracts 72/96 = 0.
                            // With no match, Index and Length are 0, so the gap is the raw start
                            // X.
                            float nActualValueSpaceLeft = layoutCollector.GetStartX(pCheckPointRun) - match1.Index * 72 / 96;
                            // The right gap subtracts the characters after the match the same way.
                            // For a 20-character text with a 10-character match at index 2, it
                            // subtracts (20-10-2)*72/96 = 6.
                            float nActualValueSpaceRight = layoutCollector.GetStartXfromRight(pCheckPointRun) - (strText.Length - match1.Length - match1.Index) * 72 / 96;

                            // With TitleSpace 99, the spacing test is skipped and the laid-out
                            // run's font size and bold state are judged instead.
                            if (decChekSpace == 99)
                            {
                                // When the layout holds no run at this index, the CheckMsg is
                                // returned as constructed, with no check name, error list or
                                // pass/fail class set.
                                if (layoutCollector.GetRun(layoutCollector.GetRunIndex(pCheckPointRun)) == null)
                                {
                                    return checkMsg;
                                }

                                decimal decCheckPointFontSize = Convert.ToDecimal(layoutCollector.GetRun(layoutCollector.GetRunIndex(pCheckPointRun)).Font.Size);
                                bool bRt1n = CategroyCheckFontSize(decCheckPointFontSize, decChePointFontSize);

                                // An error is recorded when the size check fails or when
                                // TitleNoBold is 1 (not bold) and the run is bold.
                                if (bRt1n == false || (iCheckNoBold == 1 && layoutCollector.IsBold(pCheckPointRun)))
                                {
                                    errorPoints.Add(new ErrorPoint() { strErrorPoint = "目录文本格式检查不符要求。", m_nErrorStartX = textRect.Left, m_nErrorEndX = textRect.Right, m_nErrorStartY = textRect.Top, m_nErrorEndY = textRect.Bottom });
                                }

                            }
                            else
                            {

                                // The spacing passes in three cases. In the first, the left gap is
                                // within 0.8 of TitleSpace and the right gap is exactly 0. In the
                                // second, the right gap is within 0.8 of TitleSpace and the left
                                // gap is exactly 0. In the third, the left gap is within 0.8 of
                                // TitleSpace and the right gap is within 0.8 of TitleHanging. With
                                // TitleSpace 2 and TitleHanging 1, gaps of 2.5 and 1.3 pass, while
                                // gaps of 3 and 0 fail all three cases.
                                bool blnSpaceBlankLineJudge = ((Math.Abs((decimal)nActualValueSpaceLeft - decChekSpace) <= 0.8m && nActualValueSpaceRight == 0)
                                    || (Math.Abs((decimal)nActualValueSpaceRight - decChekSpace) <= 0.8m && nActualValueSpaceLeft == 0)
                                    || (Math.Abs((decimal)nActualValueSpaceLeft - decChekSpace) <= 0.8m && Math.Abs((decimal)nActualValueSpaceRight - decCheckHanging) <= 0.8m));
                                //目录的字间距空格
                                if (blnSpaceBlankLineJudge == false)
                                {
                                    errorPoints.Add(new ErrorPoint() { strErrorPoint = "目录和后面文本未按要求用空格 \"" + decChekSpace + "\" 间隔。", m_nErrorStartX = textRect.Left, m_nErrorEndX = textRect.Right, m_nErrorStartY = textRect.Top, m_nErrorEndY = textRect.Bottom });
                                }
                            }
                            // Only one line is judged, so a run spread over several lines of the
                            // page yields at most one spacing error.
                            break;
                        }

                    }
                    // This point is also reached when no line of the run lies on pagenum, which
                    // gives a pass.
                    checkMsg.strCheckPoint = "目录标题字体检测";
                    checkMsg.m_listErrorPoints = errorPoints;
                    checkMsg.bIsErrorFound = errorPoints.Any();
                    if (errorPoints.Count <= 0)
                    {
                        checkMsg.CheckClass = "AnBiaoCheckPass";
                    }
                    else
                    {
                        checkMsg.CheckClass = "AnBiaoCheckFail";
                    }
                    return checkMsg;
                }
                #endregion
                #region 如果段落不为空
                else if (pParagraph != null)
                {
                    List<XYRect> xYRects = new List<XYRect>();
                    // The error box is taken from xYRects[0]; a paragraph whose first run lays out
                    // no line on pagenum is not checked.
                    foreach (XYRect t in layoutCollector.GetLineRectByRun(pParagraph.GetChild(NodeType.Run, 0, true) as Run))
                    {
                        if (pagenum == t.m_nPageIndex + 1)
                            xYRects.Add(t);
                    }
                    if (xYRects.Count == 0)
                    {
                        return checkMsg;
                    }
                    XYRect textRect = xYRects[0]; //获取该节点的版面信息

                    string sTitle = @"([一二三四五六七八九]*、[^，]+)|([①②③④⑤⑥⑦⑧⑨]+[^，]+)|((</?sty>)*[abcdefghijklmnopqrstuvwxyz一二三四五六七八九十100%]*\s(</?sty>)*[^，.]+(</?sty>)*(.*?)…+)|(((<uStyle><bold>)*((?<CatalogName>[^，.])*)([1～9][-][1～9])+[、.]*(?<TextInfo>.*?))((\s*[0-9%,-=' ]*?)((<uColor=#8C8C8C>)*(\s*[…]+)"
                                                                                      + @"((</uColor>)*))+\s*|(</uStyle>))((</color>)*)((<bold><underling><color=#000000>)*)[0-9]+)|(((<bold>)*[^，.]*)([1～9][-][1～9])+[、.]*(</bold>)*[^，.]*((\s*[…]+)+\s*)+\s*[0-9]+)";

                    Regex mTitle = new Regex(sTitle);
                    // Unlike in the run branch, the match here only offsets the left gap; the
                    // right gap below is taken directly from the paragraph's last run.
                    Match match1 = mTitle.Match(strText);

                    float nActualValueSpaceLeft = 0;
                    float nActualValueSpaceRight = 0;
                    // The runs are scanned in order. A run that is empty or holds only spaces and
                    // starts on pagenum ends the check at once with an empty CheckMsg, while one
                    // starting on another page adds its width to the left gap. A non-blank run
                    // starting on pagenum overwrites the gap with its start X minus the match
                    // offset, and the first non-blank run starting on another page stops the scan.
                    foreach (Run objRunch in pParagraph.Runs)
                    {
                        if (objRunch.Text.TrimEnd(' ') == "")
                        {
                            if (pagenum == layoutCollector.GetStartPageIndex(objRunch) + 1)
                            {
                                CheckMsg rtn = new CheckMsg();
                                return rtn;
                            }
                            nActualValueSpaceLeft += layoutCollector.GetWidthOfRun(objRunch);

                        }
                        else
                        {
                            if (layoutCollector.GetStartPageIndex(objRunch) + 1 == pagenum)
                            {
                                nActualValueSpaceLeft = layoutCollector.GetStartX(objRunch) - match1.Index * 72 / 96;

                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    //目录右边间距
                    nActualValueSpaceRight = layoutCollector.GetStartXfromRight(pParagraph.Runs[pParagraph.Runs.Count-1]);

                // The paragraph branch applies the same three-way rule as the run branch, with a
                // tolerance of 0.8.
                bool blnSpaceBlankLineJudge = ((Math.Abs((decimal)nActualValueSpaceLeft - decChekSpace) <= 0.8m && nActualValueSpaceRight == 0)
                        || (Math.Abs((decimal)nActualValueSpaceRight - decChekSpace) <= 0.8m && nActualValueSpaceLeft == 0)
                        || (Math.Abs((decimal)nActualValueSpaceLeft - decChekSpace) <= 0.8m && Math.Abs((decimal)nActualValueSpaceRight - decCheckHanging) <= 0.8m));

                //目录的字间距
                if (blnSpaceBlankLineJudge == false)
                {
                    errorPoints.Add(new ErrorPoint() { strErrorPoint = "目录和后面文本未按要求用空格 \"" + decChekSpace + "\" 间隔。", m_nErrorStartX = textRect.Left, m_nErrorEndX = textRect.Right, m_nErrorStartY = textRect.Top, m_nErrorEndY = textRect.Bottom });
                }
                // This bold error is raised when both the first and the last run are bold,
                // whatever TitleNoBold holds. Both error boxes use the paragraph's first line on
                // the page.
                if (layoutCollector.IsBold(pParagraph.Runs[0]) && layoutCollector.IsBold(pParagraph.Runs[pParagraph.Runs.Count-1]))
                {
                    errorPoints.Add(new ErrorPoint() { strErrorPoint = "目录文本格式检查不符要求。", m_nErrorStartX = textRect.Left, m_nErrorEndX = textRect.Right, m_nErrorStartY = textRect.Top, m_nErrorEndY = textRect.Bottom });
                }

                checkMsg.strCheckPoint = "目录标题字体检测";
                checkMsg.m_listErrorPoints = errorPoints;
                checkMsg.bIsErrorFound = errorPoints.Any();
                if (errorPoints.Count <= 0)
                {
                    checkMsg.CheckClass = "AnBiaoCheckPass";
                }
                else
                {
                    checkMsg.CheckClass = "AnBiaoCheckFail";
                }
                return checkMsg;
            }
            #endregion
            // This point is reached when neither the visible-run path nor a paragraph applies: the
            // result is a pass with no error points.
            checkMsg.strCheckPoint = "目录标题字体检测";
            checkMsg.m_listErrorPoints = errorPoints;
            checkMsg.bIsErrorFound = errorPoints.Any();
            if (errorPoints.Count <= 0)
            {
                checkMsg.CheckClass = "AnBiaoCheckPass";
            }
            else
            {
                checkMsg.CheckClass = "AnBiaoCheckFail";
            }
            return checkMsg;



        }

        /// <summary>
        /// Unlike the alignment check, no alignment filter is applied, so every paragraph of the
        /// first section's body is searched for the title. The collected messages are reduced in
        /// the same way as in the alignment check.
        /// </summary>
        public override CheckMsg Check(string strSectionName, Document m_Doc, object checkObj,
             FormatInfo pFormatInfo, LayoutCollector docLayout, int nVisibleStart)
        {
            List<CheckMsg> rtnLst = new List<CheckMsg>();


            for (var nFromIndex = 0; nFromIndex < pFormatInfo.m_nRegNum1; nFromIndex++)
            {
                List<string> rtnStrLst = GetRegion(pFormatInfo, nFromIndex);
                var strCheckRge = rtnStrLst[1];

                // A page value may carry the word page, so "page5" parses to 5. What remains after
                // removing it must be numeric, or Convert.ToInt32 throws.
                string strStartPageNum = rtnStrLst[2];
                int nStartPageNum = 0;
                if (strStartPageNum.Contains("page"))
                {
                    nStartPageNum = Convert.ToInt32(strStartPageNum.Replace("page", ""));
                }
                else
                {
                    nStartPageNum = Convert.ToInt32(strStartPageNum);
                }
                string strEndPageNum = rtnStrLst[3];
                int nEndPageNum = 0;
                if (strEndPageNum.Contains("page"))
                {
                    nEndPageNum = Convert.ToInt32(strEndPageNum.Replace("page", ""));
                }
                else
                {
                    nEndPageNum = Convert.ToInt32(strEndPageNum);
                }
                string reflect = rtnStrLst[4];

                ////文档总页数
                int nPageCount = m_Doc.PageCount;


                    // GetPage receives the raw page strings together with the original document's
                    // page count.
                    List<int> nPageIndex = GetPage(nPageCount, strStartPageNum, strEndPageNum);


                foreach (var nPage in nPageIndex)
                {

                    //获取格式需要检测的段落（排除几种情况），以及格式信息
                    string strformatRge = rtnStrLst[1];


                    // This value is the same as strCheckRge. Only a null, empty or whitespace
                    // range leads to the title search.
                    if (string.IsNullOrWhiteSpace(strformatRge))
                    {
                        Aspose.Words.Document doc;
                        int PageCount;
                        // The mirror document is used only when reflect is exactly "true" and the
                        // version is not VERSION_MY; GetMirrorDoc is called again for every page.
                        if (reflect == "true"&&GlobalContext.g_tAnBiaoConfig.versionType!=Core.Model.GlobalContext.VersionType.VERSION_MY)
                        {

                            doc = GetMirrorDoc(m_Doc);
                            PageCount = doc.PageCount;

                        }
                        else
                        {
                            doc = m_Doc;
                            PageCount = doc.PageCount;
                        }

                        // A page beyond the chosen document's page count, or a document without a
                        // TOC field, is skipped.
                        if ((nPage <= PageCount)&&(doc.Range.Fields.Any(m=>m.Type==FieldType.FieldTOC)))
                        {
                            foreach (Paragraph objParagraph in doc.FirstSection.Body.Paragraphs)
                            {

                                string strText = "";

                                Run currRun2;

                                //获取段落中的文本
                                foreach (Run objRun1 in objParagraph.Runs)
                                {
                                    // Run text is concatenated until it contains 目录 written with a
                                    // full-width space, with two spaces or with no space; the runs
                                    // after that point are not read.
                                    strText += objRun1.Text;
                                    if (strText.Contains("目　录") || strText.Contains("目  录")||strText.Contains("目录"))
                                        break;
                                }

                                if (strText.Contains("目　录") || strText.Contains("目  录") || strText.Contains("目录"))
                                {
                                    // Only the spaced spellings pass the paragraph's first run to
                                    // manArrangeDoc; the unspaced 目录 passes null.
                                    if (strText.Contains("目　录") || strText.Contains("目  录"))
                                    {
                                        currRun2 = objParagraph.FirstRun;
                                    }
                                    else
                                    {
                                        currRun2 = null;
                                    }


                                    // A new layout collector is built for each matching paragraph
                                    // and replaces the docLayout parameter. InnermanArrangeDoc
                                    // therefore receives the last one built, or the caller's
                                    // collector when no title matched.
                                    docLayout = new LayoutCollector(doc);

                                    manArrangeDoc(strSectionName, doc, checkObj, pFormatInfo, docLayout, nVisibleStart,
                                        currRun2, nPage);

                                }
                            }
                            // Called once per qualifying page after all paragraphs have been
                            // scanned, with no run.
                            InnermanArrangeDoc(strSectionName, doc, checkObj, pFormatInfo, docLayout, nVisibleStart, null, nPage);

                        }
                    }
                }


            }
            // The first message with error points is returned. Otherwise the first message is
            // returned, or a new empty CheckMsg when none was collected.
            foreach (var msg in rtnLst)
            {
                if (msg.m_listErrorPoints.Count > 0)
                {
                    return msg;
                }
            }

            if (rtnLst.Count > 0)
            {
                return rtnLst[0];
            }
            else
            {
                return new CheckMsg();
            }
        }

        /// <summary>
        /// Repeats Check's region, page and title search with an empty section name, and always
        /// returns null.
        /// </summary>
        public override CheckMsg Optimize(Aspose.Words.Document m_Doc, object checkObj,
                FormatInfo pFormatInfo, LayoutCollector docLayout, int nVisibleStart)
        {
            string strSectionName = string.Empty;

            for (var nFromIndex = 0; nFromIndex < pFormatInfo.m_nRegNum1; nFromIndex++)
            {
                List<int> pageLst;
                if (pFormatInfo.m_OptPages != null)
                {
                    pageLst = pFormatInfo.m_OptPages;
                }
                else
                {
                    pageLst = null;
                }

                List<string> rtnStrLst = GetRegion(pFormatInfo, nFromIndex);



                string strStartPageNum = rtnStrLst[2];
                int nStartPageNum = 0;
                if (strStartPageNum.Contains("page"))
                {
                    nStartPageNum = Convert.ToInt32(strStartPageNum.Replace("page", ""));
                }
                else
                {
                    nStartPageNum = Convert.ToInt32(strStartPageNum);
                }
                string strEndPageNum = rtnStrLst[3];
                int nEndPageNum = 0;
                if (strEndPageNum.Contains("page"))
                {
                    nEndPageNum = Convert.ToInt32(strEndPageNum.Replace("page", ""));
                }
                else
                {
                    nEndPageNum = Convert.ToInt32(strEndPageNum);
                }
                string reflect = rtnStrLst[4];

                ////文档总页数
                int nPageCount = m_Doc.PageCount;
                List<int> nPageIndex;
                // When m_OptPages is set, it replaces the computed page list for every region.
                if (pageLst == null)
                {
                    nPageIndex = GetPage(nPageCount, strStartPageNum, strEndPageNum);
                }
                else
                {
                    nPageIndex = pageLst;

                }

                foreach (var nPage in nPageIndex)
                {
                    //获取页面范围
                    string strPageRgn = GetStrByPageType(m_Doc, nPage);

                    //获取格式需要检测的段落（排除几种情况），以及格式信息
                    string strformatRge = rtnStrLst[1];

                        if (string.IsNullOrWhiteSpace(strformatRge))
                        {
                            Aspose.Words.Document doc;
                            int PageCount;
                            if (reflect == "true"&&GlobalContext.g_tAnBiaoConfig.versionType!=Core.Model.GlobalContext.VersionType.VERSION_MY)
                            {
                                doc = GetMirrorDoc(m_Doc);
                                PageCount = doc.PageCount;


                            }
                            else
                            {
                                doc = m_Doc;
                                PageCount = doc.PageCount;
                            }
                            if ((nPage <= PageCount)&&(doc.Range.Fields.Any(m=>m.Type==FieldType.FieldTOC)))
                            {
                                foreach (Paragraph objParagraph in doc.FirstSection.Body.Paragraphs)
                                {

                                    string strText = "";

                                    Run currRun2;

                                    //获取段落中的文本
                                    foreach (Run objRun1 in objParagraph.Runs)
                                    {
                                        strText += objRun1.Text;
                                        if (strText.Contains("目　录")|| strText.Contains("目  录") || strText.Contains("目录"))
                                            break;
                                    }

                                    if (strText.Contains("目　录")|| strText.Contains("目  录") || strText.Contains("目录"))
                                    {
                                        if (strText.Contains("目　录") || strText.Contains("目  录"))
                                        {
                                            currRun2 = objParagraph.FirstRun;
                                        }
                                        else
                                        {
                                            currRun2 = null;
                                        }


                                        docLayout = new LayoutCollector(doc);

                                        manArrangeDoc(strSectionName, doc, checkObj, pFormatInfo, docLayout, nVisibleStart,
                                            currRun2, nPage);

                                    }
                                }
                                InnermanArrangeDoc(strSectionName, doc, checkObj, pFormatInfo, docLayout, nVisibleStart, null, nPage);

                            }
                        }
                }
            }
            return null;
        }


        //置目录格式
        public static void SetTitleForamt(ParagraphFormat pChekArgFormat, Run pChekArgRun, string strChild)
        {
            if (strChild == "TitleName")
            {
            }
            else if (strChild == "TitleSpace")
            {
            }
            else if (strChild == "TitleHanging")
            {
            }
            else if (strChild == "TitleNoBold")
            {
                pChekArgRun.Font.Bold = false;
            }
            else if (strChild == "TitleLeftIndent")
            {
                // The indent, line-spacing and size branches write back the property's current
                // value parsed from its own string form, so LeftIndent 18 becomes "18" and then 18
                // again; no value from the settings is applied.
                pChekArgFormat.LeftIndent = double.Parse(pChekArgFormat.LeftIndent.ToString());
            }
            else if (strChild == "TitleRightIndent")
            {
                pChekArgFormat.RightIndent = double.Parse(pChekArgFormat.RightIndent.ToString());
            }
            else if (strChild == "TitleLineSpace")
            {
                pChekArgFormat.LineSpacing = double.Parse(pChekArgFormat.LineSpacing.ToString());
            }
            else if (strChild == "TitleSize")
            {
                pChekArgRun.Font.Size = double.Parse(pChekArgRun.Font.Size.ToString());
            }
        }

        /// <summary>
        /// Each child whose two input-method flags are both false has its check class looked up by
        /// SonClass name, first under the CalroVo.AnBiao.Bizlogic.CheckPoint namespace and then
        /// under AnBiao.Checkpoint. Unresolved names are skipped. A found class is created through
        /// its parameterless constructor, and its GetCheckDetail is called dynamically.
        /// </summary>
        public override object GetCheckDetail(FormatInfo pFormatInfo)
        {
            bool smallCaption = GetSmallCaption(pFormatInfo);
            string rtnStrg = "";
            if (pFormatInfo.Children.Count > 0)
                for (int i = 0; i < pFormatInfo.Children.Count; i++)
                {
                    if (!pFormatInfo.Children[i].m_FormatInputMethod && !pFormatInfo.Children[i].m_nWeightInputMethod)
                    {
                        var tCheckClassSon = AssemblyWrap.CheckAssembly.GetType("CalroVo.AnBiao.Bizlogic.CheckPoint." + pFormatInfo.Children[i].SonClass.Trim());
                        if (tCheckClassSon == null) tCheckClassSon = AssemblyWrap.CheckAssembly.GetType("AnBiao.Checkpoint." + pFormatInfo.Children[i].SonClass.Trim());

                        // 防错代码
                        if (tCheckClassSon == null) continue;
                        dynamic objCheckPoint = Activator.CreateInstance(tCheckClassSon);

                        rtnStrg += objCheckPoint.GetCheckDetail(pFormatInfo.Children[i]);

                    }
                }

            // This assignment replaces the text appended in the child loop, so the returned HTML
            // starts fresh with the heading and the description paragraph.
            rtnStrg = "<p class=\"smallSubTitle\">目录(标题样式)</p>";
            rtnStrg += "<p class=\"lv3\">检查页眉页脚、正文的目录检查\"标题样式\"是否如下：</p>";

            // The lv4 paragraph lists the eight TitleFormat settings in a fixed order after a
            // Space(3) prefix. Each setting is rendered by ChildToString from its getter, the
            // settings are separated by " ,", and the list ends with a period.
            rtnStrg += "<p class=\"lv4\">";
            rtnStrg += Space(3) + ChildToString("TitleName", GetChildsTitleFontName(pFormatInfo)) + " ,";
            rtnStrg += ChildToString("TitleSpace", GetChildsTitleSpace(pFormatInfo)) + " ,";
            rtnStrg += ChildToString("TitleHanging", GetChildsTitleHanging(pFormatInfo)) + " ,";
            rtnStrg += ChildToString("TitleNoBold", GetChildsTitleNoBold(pFormatInfo)) + " ,";
            rtnStrg += ChildToString("TitleSize", GetChildsTitleSize(pFormatInfo)) + " ,";
            rtnStrg += ChildToString("TitleLineSpace", GetChildsTitleLineSpace(pFormatInfo)) + " ,";
            rtnStrg += ChildToString("TitleLeftIndent", GetChildsTitleLeftIndent(pFormatInfo)) + " ,";
            rtnStrg += ChildToString("TitleRightIndent", GetChildsTitleRightIndent(pFormatInfo)) + ".";
            rtnStrg += "</p>";
            return rtnStrg;
        }


    }
}
