/*
 * Places detected error points onto PDF pages by text similarity. AnalyzePdfByCosineTest turns
 * each error point into a request with GetTargetTextLst and runs TextSimilarityService over the
 * local document folder. It then passes the service's grouped results to UpdateTargetErrLst, which
 * writes page numbers into the points in place. A result is tied back to its point only through
 * OriginText, which NormalizeOriginText produces the same way on both sides.
 * FindClosestPagesOptimized narrows candidates to pages near the point and keeps those tied at the
 * first candidate's similarity.
 */
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalroVo.AnBiao.Bizlogic
{
    public class PageNumUtil
    {
        public void AnalyzePdfByCosineTest(FormatInfo formatInfo, List<DocErrorPoint> targetErrLst)
        {
            var fileName = formatInfo.FileName;
            var totalPages = formatInfo.PageCount;

            //1.获得所有有异常的块
            var targetTextLst = GetTargetTextLst(formatInfo.PdfPathEx, targetErrLst);
            //2.调用cosine方法，获得匹配结果（已经返回相似度最大的1-2个匹配文本行）
            var docsPath = LocalFileUtil.GetLocalPath(false); ;
            var pdfPageService = new PdfPageService();
            var similarityService = new TextSimilarityService();

            // The matches are read back afterwards from this same service instance through
            // GetSimilarityResult, so that call comes after this one.
            similarityService.FindTopSimilarMatchingParallel(docsPath, targetTextLst);

            //3.根据match结果更新原来的targetErrLst块的错误信息描述
            //4.更新页码信息
            var pagesResults = similarityService.GetSimilarityResult();
            // The points in targetErrLst are changed in place, and the same list is returned.
            var pageIndex = UpdateTargetErrLst(targetErrLst, pagesResults);
        }

        public List<SimilarityReq> GetTargetTextLst(string pdfPath, List<DocErrorPoint> targetErrLst)
        {
            var textLst = targetErrLst.Select(point =>
            {
                var textReq = new SimilarityReq();
                textReq.DocName = "pdfName";
                // Text joins all addition paragraph texts with single spaces and then drops
                // bullets and trailing whitespace, while OriginText comes from the copied
                // paragraph and serves as the lookup key.
                var paraTextArray = point.ParagraphAddition.Select(the => the.Text).ToArray();
                var text = string.Join(" ", paraTextArray);
                textReq.Text = text.Replace("•", "").TrimEnd();
                textReq.OriginText = NormalizeOriginText(point.ParagraphCopy.GetText());
                return textReq;
            });
            // ToList runs the projection once, here, giving exactly one request per error point in
            // list order.
            return textLst.ToList();
        }

        /// <summary>
        /// 1.查找相似度最高而且页面相同的句子
        /// 2.查找最近的页面
        /// </summary>
        /// <param name="targetErrLst"></param>
        /// <param name="pagesResults"></param>
        public List<DocErrorPoint> UpdateTargetErrLst(List<DocErrorPoint> targetErrLst, Dictionary<string, List<SimilarityResult>> pagesResults)
        {
            for (int i = 0; i < targetErrLst.Count; i++)
            {
                var point = targetErrLst[i];
                var pointText = point.ParagraphAddition
                    .Select(the => the.Text).Join("/");
                // fileName stays empty unless the point is an action mark. The dictionary indexer
                // needs the key to be present, including the empty name.
                string fileName = "";
                if (point.FormatType == EnumFormatType.FormatType_AtionMark)
                {
                    fileName = (point.ReviseInfo as ActionMarkInfoModel).FileName;
                }
                var linesResults = pagesResults[fileName];
                // Results are tied to this point by exact OriginText, so the text is normalised
                // as GetTargetTextLst built it, or no match is found and the point is skipped.
                var originText = NormalizeOriginText(point.ParagraphCopy.GetText());
                var firstResult = linesResults.FirstOrDefault(x => x.OriginText == originText);
                if (firstResult == null)
                {
                    continue;
                }

                //1.相似度为100%而且页面完全相同的句子: 直接过滤
                var exceptResults = linesResults.Where(x => x.Similarity == 1 && x.PageNumber == point.PageNumber)
                    .ToList();
                // An exact match on the point's own page means its page number is already right,
                // so the point is left unchanged.
                var closestPages = FindClosestPagesOptimized(exceptResults, point.PageNumber);
                if (closestPages != null && closestPages.Count != 0) continue;
                //2.查找最近的页面，找到相似度最高的页码:不过滤标记
                var closestResults = FindClosestPagesOptimized(linesResults, point.PageNumber);
                if (closestResults == null || closestResults.Count <= 0)
                {
                    //这个错误无法找到匹配的页码信息
                    continue;
                }
                var firstSimilarity = closestResults.FirstOrDefault().Similarity;
                if (firstSimilarity == 0) continue;
                // A similarity of exactly 0.6 or lower changes nothing. For example, 0.98 with
                // tied candidates on pages 9 and then 11 sets page 9 in slot 1 and page 11 in slot
                // 2. 0.8 stores the tie group in ClosestPages and sets its first page in slot 1.
                if (firstSimilarity > 0.6)
                {
                    if (firstSimilarity >= 0.96)
                    {
                        var page1 = closestResults.First();
                        point.UpdatePageNum(page1.PageNumber, 1);
                        var page2 = closestResults.FindLast(x => x.Similarity >= 0.96);
                        if (page2 != null && page2.PageNumber != page1.PageNumber)
                        {
                            point.UpdatePageNum(page2.PageNumber, 2);
                        }
                    }
                    else
                    {
                        var theClosestPages = closestResults.Where(x => x.Similarity == firstSimilarity).ToList();
                        point.ClosestPages = theClosestPages;
                        var page1 = theClosestPages.First();
                        point.UpdatePageNum(page1.PageNumber, 1);

                        var page2 = theClosestPages.FindLast(x => x.Similarity >= 0.96);
                        if (page2 != null && page2.PageNumber != page1.PageNumber)
                        {
                            point.UpdatePageNum(page2.PageNumber, 2);
                        }
                    }
                }
            }

            return targetErrLst;
        }

        /// <summary>
        /// Removes bullets, the Word field start, separator and end characters, breaks, tabs, form
        /// feeds, and half-width and full-width spaces. For example, "1.2\t概述\r" becomes "1.2概述".
        /// </summary>
        private static string NormalizeOriginText(string text)
        {
            return text.Replace("•", "")
                .Replace("\u0013", "").Replace("\u0014", "")
                .Replace("\u0015", "")
                .Replace("\r", "")  // 段落标记符
                .Replace("\n", "")  // 垂直制表符/换行符
                .Replace("\t", "")  // 制表符
                .Replace("\f", "")  // 分页符
                .Replace(" ", "")   // 半角空格
                .Replace("　", "")  // 全角空格
                .TrimEnd();
        }

        /// <summary>
        /// Returns null for null or empty input and an empty list when no candidate is near enough.
        /// </summary>
        public List<SimilarityResult> FindClosestPagesOptimized(List<SimilarityResult> pagesResults, int pageNumberOther)
        {
            if (pagesResults == null || pagesResults.Count == 0)
            {
                return null;
            }
            // A candidate more than 3 pages before or after the point is dropped. With point page
            // 10, pages 7 and 13 are kept, and pages 6 and 14 are not.
            var pages = pagesResults.Where(p => Math.Abs(p.PageNumber - pageNumberOther) <= 3).ToList();
            if (pages.Count == 0)
            {
                return pages;
            }
            // The first remaining candidate sets the similarity, and only candidates with exactly
            // that value are kept, so the result depends on the order the list arrives in.
            var firstSimilarity = pages[0].Similarity;
            var closestPages = pages.Where(p => p.Similarity == firstSimilarity).ToList();
            return closestPages;
        }
    }
}
