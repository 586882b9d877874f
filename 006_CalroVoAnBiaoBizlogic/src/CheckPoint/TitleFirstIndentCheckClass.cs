/*
 * Checks the spacing and first-line indent of chapter and section headings in a Word document, and
 * in Optimize rewrites those indents. Check makes two passes. First, paragraphs whose text holds
 * an English or Chinese chapter or section label are kept if they are at outline level 1, and
 * their SpaceBefore is compared with TitleSpaceBefore. Second, it walks GetBodyParagraphs within
 * the GetStart–GetEnd range and tests the first-line indents of numbered level-1 titles and, when
 * enabled, of other paragraphs. Check also changes the document: it strips 摘要, sets spelling flags
 * and rewrites indents on the Document it is given.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 章节标题首行缩进
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleFirstIndentCheckClass : CheckBase
    {
        /// <summary>
        /// Check fills this with the trimmed text of each level-1 label heading whose SpaceBefore
        /// matches, always with the value true. Two headings with the same text share one key, and
        /// entries stay across calls on the same instance.
        /// </summary>
        public Dictionary<string, object> IndentDic = new Dictionary<string, object>();//每个一级标题的详情（章节名，标题内容，正确性）
        public Dictionary<string, string> IndentDicDetail = new Dictionary<string, string>();//章节名，标题内容

        /// <summary>
        /// Both passes add to one errorPoints list, and that list alone decides whether a failing
        /// or a passing CheckMsg is returned.
        /// </summary>
        public override CheckMsg Check(string taskName, Document doc, object reslutInfo, FormatInfo formatInfo, LayoutCollector layoutCollector, int slidepage)
        {
            try
            {
                var formatCheckMap = new List<ParaFormatCheckModel>();
                // Covers "Chapter One" to "Chapter Twenty". The lookarounds accept any
                // neighbouring character or a text boundary, so a label inside a sentence such as
                // "see Chapter Two" also matches. IgnoreCase below makes "chapter two" match too.
                string pattern_EN = @"(?<=.|\n|\s|^)(Chapter Four|Chapter Five|Chapter Six|Chapter Seven|Chapter Eight|Chapter Nine|Chapter Ten|Chapter Eleven|Chapter Twelve" +
                    "|Chapter Thirteen|Chapter Fourteen|Chapter Fifteen|Chapter Sixteen|Chapter Seventeen|Chapter Eighteen|Chapter Nineteen|Chapter Twenty" +
                    @"|Chapter One|Chapter Two|Chapter Three)(?=.|\n|\s|$)";
                // Covers sections 第一节 to 第二十四节 and chapters 第一章 to 第二十章. The same permissive
                // lookarounds let a label anywhere in the paragraph text match.
                string pattern_ch = @"(?<=.|\n|\s|^)(第一节|第二节|第三节|第四节|第五节|第六节|第七节|第八节|第九节|第十节|第十一节|第十二节|第十三节|第十四节|第十五节|第十六节|第十七节|第十八节|第十九节|第二十节|第二十一节|第二十二节|第二十三节|第二十四节" +
                              @"|第一章|第二章|第三章|第四章|第五章|第六章|第七章|第八章|第九章|第十章|第十一章|第十二章|第十三章|第十四章|第十五章|第十六章|第十七章|第十八章|第十九章|第二十章)(?=.|\n|\s|$)";


                List<Paragraph> pDelay_EN = new List<Paragraph>();
                List<Paragraph> pDelay_CH = new List<Paragraph>();
                // GetText includes the paragraph's trailing control characters, so it is trimmed
                // before matching. The second condition drops paragraphs whose plain-text
                // rendering is blank. Example: "Chapter Three Methods" is kept, and an empty
                // paragraph is not.
                pDelay_EN = checkbase.GetAllParagraphs(doc).Where(p => System.Text.RegularExpressions.Regex.IsMatch(p.GetText().Trim(), pattern_EN, System.Text.RegularExpressions.RegexOptions.IgnoreCase) && p.ToString(Aspose.Words.SaveFormat.Text).Trim().Length>0).ToList();
                // Same filter with the Chinese pattern. A paragraph holding both an English and a
                // Chinese label lands in both lists and is checked, and possibly reported, twice.
                pDelay_CH = checkbase.GetAllParagraphs(doc).Where(p => System.Text.RegularExpressions.Regex.IsMatch(p.GetText().Trim(), pattern_ch, System.Text.RegularExpressions.RegexOptions.IgnoreCase) && p.ToString(Aspose.Words.SaveFormat.Text).Trim().Length > 0).ToList();
                // Headings with zero space before are dropped here only when TitleSpaceBefore is
                // zero too; otherwise they are compared and reported like the rest.
                pDelay_EN = pDelay_EN.FindAll(t => t.ParagraphFormat.SpaceBefore != 0 || formatInfo.TitleSpaceBefore != 0);
                pDelay_CH = pDelay_CH.FindAll(t => t.ParagraphFormat.SpaceBefore != 0 || formatInfo.TitleSpaceBefore != 0);
                // Compared directly with ParagraphFormat.SpaceBefore, without conversion or
                // rounding, so a heading at 12.01 against a setting of 12 counts as an error.
                double spaceBefore = formatInfo.TitleSpaceBefore;
                var errorPoints = new List<DocErrorPoint>();
                if (pDelay_EN.Count != 0)
                {
                    foreach (var p in pDelay_EN)
                    {
                        // Only outline level 1 is tested. A matched heading at any other outline
                        // level, such as a 第一节 paragraph set to level 2, is skipped without being
                        // reported or recorded.
                        if (p.ParagraphFormat.OutlineLevel != Aspose.Words.OutlineLevel.Level1)
                            continue;
                        if (p.ParagraphFormat.SpaceBefore != spaceBefore)
                        {
                            // The page index is looked up only for failing headings, from the
                            // layout collector passed in. It is used both as the reported page and
                            // to compute the location text.
                            var pageIndex = LayoutUtils.GetParagraphPageIndex(p, layoutCollector);
                            errorPoints.Add(new DocErrorPoint(taskName, "章节标题首行缩进" ,
                                 "章节标题“没有设置首行缩进”", ReviewResultType.WrongContent.ToString(), formatInfo.TitleSpaceBeforeTitle, p.GetText(), pageIndex, WordHelper.GetParagraphLocation(p, formatInfo, pageIndex)));
                        }
                        else
                        {
                            // Only passing headings are recorded here. Failing ones appear only in
                            // errorPoints.
                            IndentDic[p.GetText().Trim()] = true;
                        }
                    }
                }
                // The Chinese labels get the same level-1 filter, exact comparison and reporting
                // as the English ones above.
                if (pDelay_CH.Count != 0)
                {
                    foreach (var p in pDelay_CH)
                    {
                        if (p.ParagraphFormat.OutlineLevel != Aspose.Words.OutlineLevel.Level1)
                            continue;
                        if (p.ParagraphFormat.SpaceBefore != spaceBefore)
                        {
                            var pageIndex = LayoutUtils.GetParagraphPageIndex(p, layoutCollector);
                            errorPoints.Add(new DocErrorPoint(taskName, "章节标题首行缩进",
                                     "章节标题“没有设置首行缩进”", ReviewResultType.WrongContent.ToString(), formatInfo.TitleSpaceBeforeTitle, p.GetText(), pageIndex, WordHelper.GetParagraphLocation(p, formatInfo, pageIndex)));
                        }
                        else
                        {
                            IndentDic[p.GetText().Trim()] = true;
                        }

                    }
                }

                // start and end come from CheckBase for this formatInfo. They gate the second pass
                // and are passed on to HasNumberList.
                var start = GetStart(doc, formatInfo);
                var end = GetEnd(doc, formatInfo);
                // The second pass walks GetBodyParagraphs rather than the label lists above, so
                // one heading can be reported by both passes.
                var headingParas = GetBodyParagraphs(doc, formatInfo);

                // When end is not after start, the whole second pass is skipped and only
                // first-pass errors decide the result.
                if (end - start > 0)
                {
                    foreach (var paraWithIndex in headingParas.Select((paragraph, index) => new
                    {
                        paragraph = paragraph,
                        index = index
                    }))
                    {
                        // Every paragraph walked here gets its spelling flags set, whichever
                        // branch it takes below.
                        WordHelper.IgnoreSpellingErrors(paraWithIndex.paragraph, formatInfo);
                        WordHelper.IgnoreSpellingErrorsOfRuns(paraWithIndex.paragraph, formatInfo);

                        // This edits the document itself. Only the first run is searched, so 摘要
                        // split across runs stays. A paragraph with no runs is left as it is.
                        if (formatInfo.TitleType12IndentCriteria == AnBiao.Enums.NumberingPart.IgnoreLabel && paraWithIndex.paragraph.Runs.Count > 0)
                        {
                            //官方要求：将摘要两字置空，但任何后续的检查都不会受到影响。经调研，只有首行缩进第二点跳过对“摘要”的检查
                            paraWithIndex.paragraph.Runs[0].Text = Regex.Replace(paraWithIndex.paragraph.Runs[0].Text, "摘\\s*要", "");
                        }
                        // For level-1 numbered titles the indent is read before SetParagraphIndent
                        // writes it, so the comparison below sees the original indent.
                        if (IsTitle(paraWithIndex.paragraph, formatInfo))
                        {
                            //IsTitle是否序号标题
                            if (paraWithIndex.paragraph.ParagraphFormat.OutlineLevel == Aspose.Words.OutlineLevel.Level1 && HasNumberList(paraWithIndex.paragraph, start, end))
                            {

                                //当标题和段落项目数相同时
                                Paragraph bodyPara = null;
                                // Both sides are rounded to two places with Math.Round's default
                                // to-even rule; BodyMaxFirstLineIndent is in centimetres and is
                                // converted to points first.
                                if (Math.Round((bodyPara != null && bodyPara.ParagraphFormat.FirstLineIndent > 0 ? bodyPara.ParagraphFormat.FirstLineIndent : NumberUtils.CentiMeter2Pount(formatInfo.BodyMaxFirstLineIndent)), 2) < Math.Round(paraWithIndex.paragraph.ParagraphFormat.FirstLineIndent, 2))
                                {
                                    // The message fills in the chapter and section counts from
                                    // formatInfo as Chinese numerals. The expected value is the
                                    // centimetre setting as text, although the comparison used
                                    // points. No paragraph text or page is attached.
                                    errorPoints.Add(new DocErrorPoint(taskName, "章节标题第12条", "“第" + NumberUtils.IntToCnString((int)formatInfo.TitleFirstLevelNumberCount) + "章-第" + NumberUtils.IntToCnString((int)formatInfo.TitleSecondLevelNumberCount) + "节、拼音和英文段落”，首行缩进错误，应采用统一的首行缩进0.74cm！", ReviewResultType.WrongParaIndent.ToString(), formatInfo.BodyMaxFirstLineIndent.ToString()));
                                }
                                else
                                {
                                    // A title whose indent is at or below the maximum goes on to
                                    // FirstLineIndentBodyTempMethod for the further indent test.
                                    FirstLineIndentBodyTempMethod(formatInfo, errorPoints, paraWithIndex.paragraph, taskName, doc);
                                }
                                // The title's indent is rewritten after the comparison, whether or
                                // not an error was added, so later checks on the same document see
                                // the new value.
                                WordHelper.SetParagraphIndent(paraWithIndex.paragraph, formatInfo.TitleMinFirstLineIndent, formatInfo.TitleMaxFirstLineIndent);
                            }
                        }
                        else
                        {
                            // Non-title paragraphs are measured only when wenhao revision or
                            // secret-project checking is on. Otherwise they get only the spelling
                            // flags and 摘要 removal above.
                            if (!(formatInfo.CheckWenhaoRevision || formatInfo.IsSecretProject)) continue;

                            // An exception on one paragraph moves the walk to the next one. Errors
                            // already added for earlier paragraphs stay in errorPoints.
                            try
                            {
                                if (paraWithIndex.paragraph.ListFormat.ListLevelNumber != null)
                                {
                                    if (WordHelper.IsWenhaoListLevel1(paraWithIndex.paragraph, formatInfo, 0))
                                    {
                                        // Level-1 wenhao list paragraphs are measured before
                                        // being rewritten, so the measurement sees the original
                                        // indent.
                                        FirstLineIndentBodyTempMethod(formatInfo, errorPoints, paraWithIndex.paragraph, taskName, doc);
                                        // Both calls receive BodyMaxFirstLineIndent: first the
                                        // level is set, then the indent is written.
                                        WordHelper.SetParagraphLevel(paraWithIndex.paragraph, formatInfo.BodyMaxFirstLineIndent);
                                        WordHelper.SetParagraphIndent(paraWithIndex.paragraph, formatInfo.BodyMaxFirstLineIndent);
                                    }
                                    else
                                    {
                                        // Other list levels are measured but not rewritten in
                                        // Check.
                                        FirstLineIndentBodyTempMethod(formatInfo, errorPoints, paraWithIndex.paragraph, taskName, doc);
                                    }
                                }
                                else
                                {
                                    // Paragraphs in this branch are only measured, never
                                    // rewritten.
                                    FirstLineIndentBodyTempMethod(formatInfo, errorPoints, paraWithIndex.paragraph, taskName, doc);

                                }
                            }
                            catch (Exception e)
                            {
                                continue;
                            }

                        }
                    }
                }
                // The failing result carries the error count and the full list from both passes.
                if (errorPoints.Count > 0)
                {
                    return new CheckMsg("章节标题首行缩进", taskName, errorPoints.Count, "章节标题首行缩进存在问题", errorPoints);


                }
                else
                {
                    // A passing result still carries WrongContent as its type string, with an
                    // empty detail.
                    return new CheckMsg("章节标题首行缩进", taskName, ReviewResultType.WrongContent.ToString(), "章节标题首行缩进检查通过","");

                }
            }
            catch (Exception ex)
            {
                // Any exception outside the per-paragraph try ends the check with code 20002. The
                // inner exception's message is used whenever an inner exception exists.
                return new CheckMsg(20002, "章节标题首行缩进检查失败", "章节标题首行缩进检查执行失败：\n" + (ex.InnerException == null ? ex.Message : ex.InnerException.Message));
            }
        }

        /// <summary>
        /// Repeats the walk of Check's second pass but only rewrites indents, with no comparisons
        /// and no errors. The chapter-label pass has no counterpart here.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object reslutInfo, FormatInfo formatInfo, LayoutCollector layoutCollector, int slidepage)
        {
            try
            {
                // Both values are converted to int before being used. A value outside the int
                // range throws and ends in the failure result below.
                var start = Convert.ToInt32(GetStart(doc, formatInfo));
                var end = Convert.ToInt32(GetEnd(doc, formatInfo));
                var headingParas = GetBodyParagraphs(doc, formatInfo);
                // Unlike Check, there is no start-before-end guard, so paragraphs are rewritten
                // even when the range is empty.
                foreach (Paragraph paragraph in headingParas)
                {
                    if (IsTitle(paragraph, formatInfo))
                    {
                        if (paragraph.ParagraphFormat.OutlineLevel == Aspose.Words.OutlineLevel.Level1 && HasNumberList(paragraph, Convert.ToInt32(start), Convert.ToInt32(end)))
                        {
                            // Level-1 numbered titles get the same indent rewrite that Check
                            // applies after comparing them.
                            WordHelper.SetParagraphIndent(paragraph, formatInfo.TitleMinFirstLineIndent, formatInfo.TitleMaxFirstLineIndent);
                        }
                    }
                    else
                    {
                        // Non-title paragraphs are rewritten only under the same wenhao or
                        // secret-project condition as in Check.
                        if (!(formatInfo.CheckWenhaoRevision || formatInfo.IsSecretProject)) continue;
                        try
                        {
                            if (paragraph.ListFormat.ListLevelNumber != null)
                            {
                                // A list whose name equals a document style name other than 147
                                // SCLR psubtitle takes this branch. A paragraph with no list or an
                                // unnamed list takes the branch below.
                                if (doc.Styles.Any(t => t.Name.Trim() == paragraph.ListFormat.List?.Name?.Trim() && t.Name.Trim() != "147 SCLR psubtitle"))
                                {
                                    // Level-1 wenhao paragraphs get the body indent and spelling
                                    // flags first. Then every style-matched paragraph outside a
                                    // table's first cell and outside a text box has the indent set
                                    // once more.
                                    if (WordHelper.IsWenhaoListLevel1(paragraph, formatInfo, 0))
                                    {
                                        WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                        WordHelper.IgnoreSpellingErrors(paragraph, formatInfo);
                                        WordHelper.IgnoreSpellingErrorsOfRuns(paragraph, formatInfo);
                                    }
                                    // Paragraphs in a table's first cell or in a text box stop
                                    // here, keeping only what the level-1 step above wrote.
                                    if (tableUtils.IfParaInFirstCell(paragraph) || WordHelper.IsParaInTextBox(paragraph)) continue;
                                    else
                                    {
                                        WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                    }
                                }
                                else
                                {
                                    // Level-1 wenhao paragraphs outside first cells and text boxes
                                    // also get SetParagraphLevel and spelling flags. Inside them,
                                    // only the indent is written.
                                    if (WordHelper.IsWenhaoListLevel1(paragraph, formatInfo, 0))
                                    {
                                        if (tableUtils.IfParaInFirstCell(paragraph) || WordHelper.IsParaInTextBox(paragraph))
                                        {
                                            WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                        }
                                        else
                                        {
                                            WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                            WordHelper.SetParagraphLevel(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                            WordHelper.IgnoreSpellingErrors(paragraph, formatInfo);
                                            WordHelper.IgnoreSpellingErrorsOfRuns(paragraph, formatInfo);
                                        }
                                    }
                                    else
                                    {
                                        // Both arms write the same indent, so every other list
                                        // paragraph in this branch ends at BodyMaxFirstLineIndent.
                                        if (tableUtils.IfParaInFirstCell(paragraph) || WordHelper.IsParaInTextBox(paragraph))
                                        {
                                            WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                        }
                                        else
                                        {
                                            WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // In this branch the indent is always set. Spelling flags are
                                // added only for paragraphs outside a table's first cell and
                                // outside a text box.
                                if (tableUtils.IfParaInFirstCell(paragraph) || WordHelper.IsParaInTextBox(paragraph))
                                {
                                    WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);
                                }
                                else
                                {
                                    WordHelper.SetParagraphIndent(paragraph, formatInfo.BodyMaxFirstLineIndent);

                                    WordHelper.IgnoreSpellingErrors(paragraph, formatInfo);
                                    WordHelper.IgnoreSpellingErrorsOfRuns(paragraph, formatInfo);
                                }
                            }
                        }
                        catch (Exception ee)
                        {
                            // A paragraph that throws is skipped. Any indent already written to it
                            // stays.
                            continue;
                        }
                    }
                }
                // Called once for the whole document, after every paragraph has been processed.
                WordHelper.RemoveNotoneIndent(doc);
                // A successful run returns only the check name.
                return new CheckMsg("章节标题首行缩进");
            }
            catch (Exception ex)
            {
                // Optimize failures use code 10012, distinct from Check's 20002, with the same
                // inner-message preference.
                return new CheckMsg(10012, "章节标题首行缩进优化失败", "章节标题首行缩进优化执行失败：\n" + (ex.InnerException == null ? ex.Message : ex.InnerException.Message));
            }
        }

        /// <summary>
        /// No detail object is provided for this check.
        /// </summary>
        public override object GetCheckDetail(FormatInfo info) => null;
    }
}
