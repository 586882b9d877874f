/*
 * Checks and sets the line spacing of paragraphs in table cells against formatInfo.TableRowpitch.
 * The requirement string picks the expected LineSpacingRule by pattern: 固定值 followed by digits
 * means Exactly, 最小值 followed by digits means AtLeast, and anything else means Multiple. The
 * numeric value comes from GlobalContext.dic. Check stops at the first paragraph with the wrong
 * rule or value and returns that single error, so it builds no error list. Optimize applies the
 * same rule choice and value to every eligible paragraph, and FitLineSpacing holds Check's value
 * comparison.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 表格行距
    /// </summary>
    [CheckMethod("Table", "Table", "", GlobalContext.CheckType.TableLineSpacing, false)]
    public class TableLineSpacingCheckClass : CheckBase
    {
        /// <summary>
        /// Extra amount accepted above a required value of 12 in FitLineSpacing: 12 + 0.95 = 12.95
        /// passes, and no other required value gets this allowance.
        /// </summary>
        private const double LineSpaceDiff = 0.95;

        /// <summary>
        /// Rule names shown in messages; they are looked up only when the paragraph's actual rule
        /// is not Multiple.
        /// </summary>
        public static Dictionary<LineSpacingRule, string> LineSpacingRuleDetail = new Dictionary<LineSpacingRule, string>()
        {
            {LineSpacingRule.AtLeast, "最小值"},
            {LineSpacingRule.Exactly, "固定值"},
            {LineSpacingRule.Multiple, "多倍行距"}
        };

        /// <summary>
        /// Paragraphs for which FormatCheck.ParagraphInShapeTable returns true are skipped, and so
        /// are those whose text fails FormatCheck.CharacterFit(text, false). The first failing
        /// paragraph ends the scan, so later failures in the same table are not reported by this
        /// call.
        /// </summary>
        public override CheckMsg Check(string docName, Document doc, object obj, FormatInfo formatInfo, LayoutCollector lc)
        {
            //表格中段落所占高度不好计算，并且所谓的1.5倍行距与1.5个字符高度表现一样
            //所以只检查行间距，前后段间距不检查
            Aspose.Words.Tables.Table tb = (Aspose.Words.Tables.Table)obj;
            foreach (Aspose.Words.Tables.Row row in tb.Rows)
            {
                foreach (Aspose.Words.Tables.Cell cell in row.Cells)
                {
                    IEnumerable<Paragraph> enumParas = cell.Paragraphs.OfType<Paragraph>();
                    foreach (var para in enumParas)
                    {
                        ParagraphFormat fmt = para.ParagraphFormat;

                        if (!FormatCheck.ParagraphInShapeTable(para))
                        {
                            //对非中文字符进行过滤
                            if (FormatCheck.CharacterFit(para.GetText(), false))
                            {
                                //行距规则:固定值、最小值，其它一律按照多倍行距处理
                                bool ruleFlag = false;
                                // The patterns match the label followed by at least one digit
                                // anywhere in the requirement. A requirement containing 固定值20
                                // selects Exactly, and one matching neither pattern expects
                                // Multiple.
                                var fixedRegex = new Regex(@"固定值\d+");
                                var minRegex = new Regex(@"最小值\d+");
                                if (fixedRegex.IsMatch(formatInfo.TableRowpitch))
                                {
                                    if (para.ParagraphFormat.LineSpacingRule != LineSpacingRule.Exactly)
                                        ruleFlag = true;
                                }
                                else if (minRegex.IsMatch(formatInfo.TableRowpitch))
                                {
                                    if (para.ParagraphFormat.LineSpacingRule != LineSpacingRule.AtLeast)
                                        ruleFlag = true;
                                }
                                else
                                {
                                    if (para.ParagraphFormat.LineSpacingRule != LineSpacingRule.Multiple)
                                        ruleFlag = true;
                                }
                                // ruleFlag means the paragraph's rule differs from the expected
                                // one; in that case the value is not compared at all.
                                if (ruleFlag)
                                {
                                    // When the actual rule is AtLeast or Exactly, the message
                                    // names it through LineSpacingRuleDetail. For Multiple, the
                                    // message describes the spacing through
                                    // AnBiaoFormatDic.GetFormatBySummary, using the value in
                                    // points.
                                    if (para.ParagraphFormat.LineSpacingRule != LineSpacingRule.Multiple)
                                    {
                                        // The chapter argument is the 1-based index of the
                                        // paragraph's section in the document, and the page comes
                                        // from the paragraph's own position.
                                        errorPoint = new logCheck().logCheckError(
                                                    docName,
                                                    GlobalContext.CheckType.TableLineSpacing,
                                                   "表格行距",
                                                    formatInfo.TableRowpitch,
                                                    "当前设置不符合：" + LineSpacingRuleDetail[para.ParagraphFormat.LineSpacingRule],
                                                    "当前设置不符合：" + LineSpacingRuleDetail[para.ParagraphFormat.LineSpacingRule],
                                                    System.DateTime.Now.ToString(),
                                                    (para.ParentSection.Document.IndexOf(para.ParentSection)+1).ToString(),
                                                    FormatCheck.GetNodePageNumber(lc, para),
                                                     para.GetText(),
                                                     null);
                                    }
                                    else
                                    {
                                        errorPoint = new logCheck().logCheckError(
                                                    docName,
                                                    GlobalContext.CheckType.TableLineSpacing,
                                                   "表格行距",
                                                    formatInfo.TableRowpitch,
                                                    "当前设置不符合：" + AnBiaoFormatDic.GetFormatBySummary("LineSpacing", fmt.LineSpacing.ToString() + "磅"),
                                                    "当前设置不符合：" + AnBiaoFormatDic.GetFormatBySummary("LineSpacing", fmt.LineSpacing.ToString() + "磅"),
                                                    System.DateTime.Now.ToString(),
                                                    (para.ParentSection.Document.IndexOf(para.ParentSection) + 1).ToString(),
                                                    FormatCheck.GetNodePageNumber(lc, para),
                                                     para.GetText(),
                                                     null);
                                    }
                                    // Returns on the first error, and rtnErrorMsgLst is left
                                    // unset.
                                    return new CheckMsg()
                                    {
                                        rtnResult = false,
                                        rtnMsg = "",
                                        rtnErrorMsg = errorPoint,
                                    };
                                }
                                else {
                                    //行距检查
                                    if (!FitLineSpacing(formatInfo,fmt.LineSpacing))
                                    {
                                        // The rule matched but the value did not. An AtLeast or
                                        // Exactly paragraph reports its raw point value, while a
                                        // Multiple paragraph reports the summary text.
                                        if (para.ParagraphFormat.LineSpacingRule != LineSpacingRule.Multiple)
                                        {
                                            errorPoint = new logCheck().logCheckError(
                                                       docName,
                                                       GlobalContext.CheckType.TableLineSpacing,
                                                      "表格行距",
                                                       formatInfo.TableRowpitch,
                                                       "当前设置不符合：" + fmt.LineSpacing.ToString() + "磅",
                                                       "当前设置不符合：" + fmt.LineSpacing.ToString() + "磅",
                                                       System.DateTime.Now.ToString(),
                                                       (para.ParentSection.Document.IndexOf(para.ParentSection)+1).ToString(),
                                                       FormatCheck.GetNodePageNumber(lc, para),
                                                        para.GetText(),
                                                        null);
                                        }
                                        else
                                        {
                                            errorPoint = new logCheck().logCheckError(
                                                        docName,
                                                        GlobalContext.CheckType.TableLineSpacing,
                                                       "表格行距",
                                                        formatInfo.TableRowpitch,
                                                        "当前设置不符合：" + AnBiaoFormatDic.GetFormatBySummary("LineSpacing", fmt.LineSpacing.ToString() + "磅"),
                                                        "当前设置不符合：" + AnBiaoFormatDic.GetFormatBySummary("LineSpacing", fmt.LineSpacing.ToString() + "磅"),
                                                        System.DateTime.Now.ToString(),
                                                        (para.ParentSection.Document.IndexOf(para.ParentSection) + 1).ToString(),
                                                        FormatCheck.GetNodePageNumber(lc, para),
                                                         para.GetText(),
                                                         null);
                                        }
                                        return new CheckMsg()
                                        {
                                            rtnResult = false,
                                            rtnMsg = "",
                                            rtnErrorMsg = errorPoint,
                                        };
                                    }
                                }
                            }
                        }
                    }  
                }
            }

            // Reached only when no checked paragraph failed, including a table with no eligible
            // paragraphs.
            return new CheckMsg()
            {
                rtnResult = true,
                rtnMsg = "",
                rtnErrorMsg = null,
            };
        }

        /// <summary>
        /// 行距检查
        /// </summary>
        /// <param name="lineSpacing">行距数值</param>
        /// <returns>间距是否符合要求</returns>
        public bool FitLineSpacing(FormatInfo formatInfo, double lineSpacing)
        {
            // Compares exact doubles. With a required value of 12, an actual 12 passes here, 12.95
            // passes through the allowance below, and 12.5 fails.
            if (lineSpacing == System.Convert.ToDouble(GlobalContext.dic[formatInfo.TableRowpitch]))
            {
                return true;
            }
            else
            {
                // The allowance applies only when the required value is exactly 12.
                if (System.Convert.ToDouble(GlobalContext.dic[formatInfo.TableRowpitch]) == 12
                    && (lineSpacing == (System.Convert.ToDouble(GlobalContext.dic[formatInfo.TableRowpitch]) + LineSpaceDiff)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 优化
        /// </summary>
        public override CheckMsg Optimize(Document doc, object obj, FormatInfo formatInfo)
        {
            //表格中段落所占高度不好计算，并且所谓的1.5倍行距与1.5个字符高度表现一样
            //所以只检查行间距，前后段间距不检查
            Aspose.Words.Tables.Table tb = (Aspose.Words.Tables.Table)obj;
            foreach (Aspose.Words.Tables.Row row in tb.Rows)
            {
                foreach (Aspose.Words.Tables.Cell cell in row.Cells)
                {
                    IEnumerable<Paragraph> enumParas = cell.Paragraphs.OfType<Paragraph>();
                    foreach (var para in enumParas)
                    {
                        ParagraphFormat fmt = para.ParagraphFormat;
                        // Uses the same skip as Check but without the CharacterFit filter, so
                        // paragraphs Check ignores because of their text are still rewritten.
                        if (!FormatCheck.ParagraphInShapeTable(para))
                        {
                            var min = new Regex(@"最小值\d+");
                            var fix = new Regex(@"固定值\d+");
                            // The rule is chosen with the same patterns as Check, and the
                            // GlobalContext.dic value is written after it. A rewritten paragraph
                            // therefore carries both the expected rule and the exact value that
                            // FitLineSpacing accepts.
                            if (fix.IsMatch(formatInfo.TableRowpitch))
                                fmt.LineSpacingRule = LineSpacingRule.Exactly;
                            else if (min.IsMatch(formatInfo.TableRowpitch))
                                fmt.LineSpacingRule = LineSpacingRule.AtLeast;
                            else
                                fmt.LineSpacingRule = LineSpacingRule.Multiple;
                            fmt.LineSpacing = System.Convert.ToDouble(GlobalContext.dic[formatInfo.TableRowpitch]);
                        }
                    }
                }
            }

            return new CheckMsg()
            {
                rtnResult = true,
                rtnMsg = "",
                rtnErrorMsg = null,
            };
        }

        /// <summary>
        /// Returns the requirement under the label 表格行距 when set, otherwise null.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            //表格 行距
            if (!string.IsNullOrEmpty(formatInfo.TableRowpitch))
            {
                Dictionary<string, string> dicRowpitch = new Dictionary<string, string>();
                dicRowpitch.Add("表格行距", formatInfo.TableRowpitch);
                return dicRowpitch;
            }
            else
            {
                return null;
            }
        }
    }
}
