/*
 * Checks that a document's catalogue title paragraph has the alignment set by the FontFormat
 * flags. Justify outranks Center, Center outranks Right, and Left is the default. Check and
 * Optimize walk each configured region and page. They use a mirror document when the region's
 * reflect value is "true" and the version is not VERSION_MY. They act only when the range string
 * is blank, the page exists and the document holds a TOC field. For each first-section paragraph
 * that is already aligned as required and whose text contains a spelling of 目录, they build a fresh
 * layout collector and call manArrangeDoc with the first run or null; InnermanArrangeDoc then runs
 * once per page. JudgeCatalogAlignment compares the laid-out alignment of one run or paragraph on
 * one page with the required value and returns a CheckMsg with error boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class CatalogTitleFontAlignmentCheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst = null;

        /// <summary>
        /// Returns a CheckMsg for one page. With pCheckPointRun set it judges the run's first
        /// laid-out line on pagenum. Otherwise, with pParagraph set, it judges the lines of the
        /// paragraph's first run on that page. With neither set, nothing is judged and the result
        /// passes.
        /// </summary>
        public CheckMsg JudgeCatalogAlignment(bool bIfVisibleRegionCheck, ParagraphFormat checkPointForamt,string strText, LayoutCollector layoutCollector,
            int pagenum, Aspose.Words.Document doc,int pStartPageRgnLine, FormatInfo pFormatInfo, Run pCheckPointRun = null, Paragraph pParagraph = null)
        {
            CheckMsg checkMsg = new CheckMsg();
            bool bRtn = true;
            List<ErrorPoint> errorPoints = new List<ErrorPoint>();

            //根据格式要求，获取格式信息
            string strCheckPointFontName = pFormatInfo.GetCurrentFormatInfo("FontFormat", "FontName");
            decimal decCheckPointFontSize = Convert.ToDecimal(pFormatInfo.GetCurrentFormatInfo("FontFormat", "FontSize"));
            // Each AlignmentStr* value is read as an int flag where 1 means set; a null value
            // converts to 0, and text that is not numeric makes Convert.ToInt32 throw
            // FormatException.
            int istrleft = Convert.ToInt32(pFormatInfo.GetCurrentFormatInfo("FontFormat", "AlignmentStrLeft"));
            int istrright = Convert.ToInt32(pFormatInfo.GetCurrentFormatInfo("FontFormat", "AlignmentStrRight"));
            int istrjust = Convert.ToInt32(pFormatInfo.GetCurrentFormatInfo("FontFormat", "AlignmentStrJust"));
            int istrPad = Convert.ToInt32(pFormatInfo.GetCurrentFormatInfo("FontFormat", "AlignmentStrPad"));
            // Later flags override earlier ones, so the precedence is Justify, then Center, then
            // Right, with Left when none is 1. For example, AlignmentStrRight=1 together with
            // AlignmentStrJust=1 gives Justify.
            ParagraphAlignment CheckStrtAlignment = ParagraphAlignment.Left;
            if (istrright == 1)
            {
                CheckStrtAlignment = ParagraphAlignment.Right;
            }

            if(istrPad == 1)
            {
                CheckStrtAlignment = ParagraphAlignment.Center;
            }

            if(istrjust==1)
            {
                CheckStrtAlignment = ParagraphAlignment.Justify;
            }

            #region 如果是可见域节点
            if (pCheckPointRun != null)//如果该正文文本节点（Run节点）存在于内存中，则按照方法1进行判断
            {
                // PageIndex is zero-based, hence the +1. Only the first start line that lies on
                // pagenum is judged, because the loop breaks after it. If no line of the run is on
                // the page, bRtn stays true and the check passes.
                foreach (int nlineindex in layoutCollector.GetRunRectStartLineIndex(pCheckPointRun))
                {
                    //根据制定的版面索引，判断该版面所在的页码，如果和传入的页码相同，则按照方法1进行判断，否则按照 方法2进行判断
                    if (pagenum == layoutCollector.GetLineStructItemByIndex(nlineindex).PageIndex + 1)
                    {
                        XYRect textRect = layoutCollector.GetRectOfRun(pCheckPointRun);
                        ParagraphAlignment? Alignment = layoutCollector.GetLineInfoByIndex(nlineindex).ParagraphAlignment;
                        // The two alignments are compared as integers, and a null line alignment
                        // counts as a mismatch here, unlike in the paragraph branch below.
                        if (Alignment != null && (int)CheckStrtAlignment == (int)Alignment)

                        {
                            bRtn = true;
                        }
                        else
                        {
                            bRtn = false;
                            checkMsg.strCheckPoint = "字体对齐检测";
                            // The message names the required alignment by testing the flags in the
                            // order left, right, center, justify, giving an empty name when none
                            // is 1; the error box is the run's own rectangle.
                            errorPoints.Add(new ErrorPoint() { strErrorPoint = "目录未" + (istrleft == 1 ? "靠左" : (istrright == 1 ? "靠右" : (istrPad == 1 ? "居中" : (istrjust == 1 ? "两端对齐" : "")))) + "。", m_nErrorStartX = textRect.Left, m_nErrorEndX = textRect.Right, m_nErrorStartY = textRect.Top, m_nErrorEndY = textRect.Bottom });

                        }
                        break;
                    }
                }
            }
            #endregion
            #region 如果段落不为空
            else if (pParagraph != null)
            {
                List<XYRect> xYRects = new List<XYRect>();
                ParagraphAlignment? Alignment = null;

                // The run measured is the paragraph's first Run at any depth. Every line rectangle
                // of it on pagenum is kept, and Alignment ends as the alignment of the last such
                // line.
                foreach (XYRect t in layoutCollector.GetLineRectByRun(pParagraph.GetChild(NodeType.Run, 0, true) as Run))
                {
                    if (pagenum == t.m_nPageIndex + 1)
                    {
                        xYRects.Add(t);
                        Alignment = layoutCollector.GetLineInfoByIndex(t.m_nLineIndex).ParagraphAlignment;
                    }
                }
                // A paragraph with no line on pagenum leaves Alignment null and therefore passes.
                if (Alignment == null || (int)CheckStrtAlignment == (int)Alignment)
                {
                    bRtn = true;
                }
                else
                {
                    bRtn = false;
                    checkMsg.strCheckPoint = "字体对齐检测";
                    // The box spans the first kept line horizontally. When pStartPageRgnLine is 1
                    // it reaches down to the bottom of the last kept line; otherwise it covers
                    // only the first line.
                    errorPoints.Add(new ErrorPoint() { strErrorPoint = "目录未" + (istrleft == 1 ? "靠左" : (istrright == 1 ? "靠右" : (istrPad == 1 ? "居中" : (istrjust == 1 ? "两端对齐" : "")))) + "。", m_nErrorStartX = xYRects[0].Left, m_nErrorEndX = xYRects[0].Right, m_nErrorStartY = xYRects[0].Top, m_nErrorEndY = pStartPageRgnLine==1?xYRects[xYRects.Count-1].Bottom : xYRects[0].Bottom});

                }
            }
            #endregion
            // Both branches end in the same summary: bIsErrorFound is the inverse of bRtn, and
            // CheckClass follows from whether any error point was added.
            checkMsg.nCheckPointWeight = pFormatInfo.nWeight;
            checkMsg.strCheckPoint = "字体对齐检测";
            checkMsg.m_listErrorPoints = errorPoints;
            checkMsg.bIsErrorFound = !bRtn;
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
        /// Runs the catalogue title search for every region and every page in its range, then
        /// reduces the collected messages to a single CheckMsg.
        /// </summary>
        public override CheckMsg Check(string strSectionName, Document m_Doc, object checkObj,
             FormatInfo pFormatInfo, LayoutCollector docLayout, int nVisibleStart)
        {
            List<CheckMsg> rtnLst = new List<CheckMsg>();

            // This is the same derivation as in JudgeCatalogAlignment. Here the result filters
            // paragraphs by their own ParagraphFormat.Alignment before their text is read.
            ParagraphAlignment CheckStrtAlignment = ParagraphAlignment.Left;
            if (Convert.ToInt32(pFormatInfo.GetCurrentFormatInfo("FontFormat", "AlignmentStrRight")) == 1)
            {
                CheckStrtAlignment = ParagraphAlignment.Right;
            }
            if (Convert.ToInt32(pFormatInfo.GetCurrentFormatInfo("FontFormat", "AlignmentStrPad")) == 1)
            {
                CheckStrtAlignment = ParagraphAlignment.Center;
            }
            if (Convert.ToInt32(pFormatInfo.GetCurrentFormatInfo("FontFormat", "AlignmentStrJust")) == 1)
            {
                CheckStrtAlignment = ParagraphAlignment.Justify;
            }

            for (var nFromIndex = 0; nFromIndex < pFormatInfo.m_nRegNum1; nFromIndex++)
            {

                // GetRegion's list is read by position: [1] is the range string, [2] and [3] are
                // the start and end pages, and [4] is the reflect flag.
                List<string> rtnStrLst = GetRegion(pFormatInfo, nFromIndex);
                string strCheckRge = rtnStrLst[1];

                string strStartPageNum = rtnStrLst[2];
                int nStartPageNum = 0;
                // A page value may carry the word page, so "page3" parses to 3. What remains after
                // removing it must be numeric, or Convert.ToInt32 throws.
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
                    // Only regions whose range string is null, empty or whitespace lead to the
                    // title search.
                    if (string.IsNullOrWhiteSpace(strCheckRge))
                    {
                        Aspose.Words.Document doc;
                        int PageCount;
                        // The mirror document is used only when reflect is exactly "true" and the
                        // configured version is not VERSION_MY; GetMirrorDoc is called again for
                        // every page.
                        if (reflect == "true"&&GlobalContext.g_tAnBiaoConfig.versionType!=Core.Model.GlobalContext.VersionType.VERSION_MY)
                        {

                            doc= GetMirrorDoc(m_Doc);
                            PageCount = doc.PageCount;


                        }
                        else
                        {
                            doc = m_Doc;
                            PageCount = doc.PageCount;
                        }

                        // A page beyond the chosen document's page count, or a document without
                        // any TOC field, is skipped for this page.
                        if ((nPage <= PageCount)&&(doc.Range.Fields.Any(m=>m.Type==FieldType.FieldTOC)))
                        {
                            foreach (Paragraph objParagraph in doc.FirstSection.Body.Paragraphs)
                            {

                                string strText = "";

                                Run currRun2;
                                //判断是否是端靠，居中及齐边
                                if (objParagraph.ParagraphFormat.Alignment.Equals(CheckStrtAlignment))
                                {

                                    //获取段落中的文本
                                    foreach (Run objRun1 in objParagraph.Runs)
                                    {
                                        // Run text is concatenated until it contains 目录 written
                                        // with a full-width space, with two spaces or with no
                                        // space; the runs after that point are not read.
                                        strText += objRun1.Text;
                                        if (strText.Contains("目　录") || strText.Contains("目  录")||strText.Contains("目录"))
                                            break;
                                    }

                                    if (strText.Contains("目　录") || strText.Contains("目  录") || strText.Contains("目录"))
                                    {
                                        // Only the spaced spellings hand the paragraph's first run
                                        // to manArrangeDoc; the unspaced 目录 hands over null.
                                        if (strText.Contains("目　录") || strText.Contains("目  录"))
                                        {
                                            currRun2 = objParagraph.FirstRun;
                                        }
                                        else
                                        {
                                            currRun2 = null;
                                        }

                                        // A new layout collector over the chosen document is built
                                        // for each matching paragraph and replaces the docLayout
                                        // parameter. InnermanArrangeDoc below therefore receives
                                        // the last one built, or the caller's collector when no
                                        // title matched.
                                        docLayout = new LayoutCollector(doc);

                                        manArrangeDoc(strSectionName, doc, checkObj, pFormatInfo, docLayout, nVisibleStart,
                                            currRun2, nPage);

                                    }

                                }
                            }
                            // Called once per qualifying page after the paragraph scan, with no
                            // run.
                            InnermanArrangeDoc(strSectionName, doc, checkObj, pFormatInfo, docLayout, nVisibleStart, null, nPage);
                        }





                    }
                }


            }
            // The first message that has error points is returned. Otherwise the first message is
            // returned, or a new empty CheckMsg when rtnLst holds none.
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
        /// Follows the same region, page and title search as Check, with an empty section name, and
        /// returns null.
        /// </summary>
        public override CheckMsg Optimize(Aspose.Words.Document m_Doc, object checkObj,
                FormatInfo pFormatInfo, LayoutCollector docLayout, int nVisibleStart)
        {
            string strSectionName = string.Empty;

            ParagraphAlignment CheckStrtAlignment = ParagraphAlignment.Left;
            if (Convert.ToInt32(pFormatInfo.GetCurrentFormatInfo("FontFormat", "AlignmentStrRight")) == 1)
            {
                CheckStrtAlignment = ParagraphAlignment.Right;
            }
            if (Convert.ToInt32(pFormatInfo.GetCurrentFormatInfo("FontFormat", "AlignmentStrPad")) == 1)
            {
                CheckStrtAlignment = ParagraphAlignment.Center;
            }
            if (Convert.ToInt32(pFormatInfo.GetCurrentFormatInfo("FontFormat", "AlignmentStrJust")) == 1)
            {
                CheckStrtAlignment = ParagraphAlignment.Justify;
            }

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
                var strFormatRge = rtnStrLst[1];
                string reflect = rtnStrLst[4];

                ////文档总页数
                int nPageCount = m_Doc.PageCount;
                List<int> nPageIndex;
                // When m_OptPages is set, it replaces the page list computed by GetPage for every
                // region.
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

                    // As in Check, only a blank range string leads to the title search for this
                    // page.
                    if (string.IsNullOrWhiteSpace(strFormatRge))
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


                                //判断是否是端靠，居中及齐边
                                if (objParagraph.ParagraphFormat.Alignment.Equals(CheckStrtAlignment))
                                {
                                    //获取段落中的文本
                                    foreach (Run objRun1 in objParagraph.Runs)
                                    {
                                        strText += objRun1.Text;
                                        if (strText.Contains("目　录") || strText.Contains("目  录") || strText.Contains("目录"))
                                            break;
                                    }

                                    if (strText.Contains("目　录") || strText.Contains("目  录") || strText.Contains("目录"))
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

                            }
                            InnermanArrangeDoc(strSectionName, doc, checkObj, pFormatInfo, docLayout, nVisibleStart, null, nPage);

                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each child whose two input-method flags are both false has its check class looked up by
        /// SonClass name, first under the CalroVo.AnBiao.Bizlogic.CheckPoint namespace and then
        /// under AnBiao.Checkpoint. Names that resolve to no type are skipped. A found class is
        /// created through its parameterless constructor, and its GetCheckDetail is called
        /// dynamically.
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
            // is exactly these two fixed paragraphs.
            rtnStrg = "<p class=\"smallSubTitle\">目录(左对齐)</p>";
            rtnStrg += "<p class=\"lv3\">检查页眉页脚、正文的目录检查\"正文\"是否左对齐。</p>";
            return rtnStrg;
        }


    }

}
