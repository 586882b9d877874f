/*
 * Checks and adjusts second- and third-tier heading paragraphs, which are handed in one at a time
 * as objects. Check selects a paragraph by style name, or by outline level 2 for the first tier,
 * and skips blank ones. A heading whose text appears in the section name is logged once; any other
 * heading goes with its representative font to CheckTitle, which runs CheckTitleFont and then
 * compares the heading's leading text with the configured prefix. Findings go only through
 * setCheckLogInfo, and Check and Optimize both return null. Optimize rewrites spacing, alignment
 * and indents from the psTitle1 settings through ApplyTitleParagraphFormat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;
using Newtonsoft.Json;
using CalroVo.AnBiao.Core;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]

    public class TitleFontLevel2CheckClass : CheckBase
    {
        /// <summary>
        /// Titles already reported as contained in the section name. The list lives as long as the
        /// instance and is matched on the full text from GetText, so any one text is reported at
        /// most once across both tiers.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// Both tier blocks can run for one paragraph, but an early return in the first block skips
        /// the second. Every path returns null.
        /// </summary>
        public override CheckMsg Check(string sectionName, Document doc, object obj, FormatInfo FormatInfo, LayoutCollector layoutCollector, int pageNo)
        {
            CheckMsg rtnMsg = null;

            Paragraph currentParagraph = (Paragraph)obj;

            var first = FormatInfo.level2;
            string firstPointStr2 = first.Heading;
            // An empty or null configured prefix turns off the whole level-2 block, including the
            // font check.
            if (firstPointStr2 != "" && firstPointStr2 != null)
            {
                // The outline-level test also catches paragraphs that have another style but are
                // set to level 2 in their paragraph format. The level-3 block below matches by
                // style name only.
                if (currentParagraph.ParagraphFormat.StyleName == "Heading 2" ||
                    currentParagraph.ParagraphFormat.OutlineLevel == OutlineLevel.Level2)
                {
                    // A paragraph whose text is only the paragraph mark has no content to check.
                    if (currentParagraph.GetText() == "\r")
                    {
                        return null;
                    }
                    // Empty text is skipped here only for list items; an empty non-list paragraph
                    // still goes on to the checks below.
                    if(currentParagraph.GetText()=="" && currentParagraph.IsListItem ==true)
                    {
                        return null;
                    }
                    if (sectionName != null)
                    {
                        // Containment test against the section name. The text is used exactly as
                        // GetText returns it, so the section name must contain it character for
                        // character for this branch to apply.
                        if (sectionName.ToString().Contains(currentParagraph.GetText()))
                        {
                            // The same text was already reported, so return without logging again
                            // and without running CheckTitle.
                            if(rtnErrorMsgLst.Where(m=>m.ErrorTitle==currentParagraph.GetText()).FirstOrDefault()!=null)
                            {
                                return null;
                            }
                            rtnErrorMsgLst.Add(new DocErrorPoint() { ErrorTitle = currentParagraph.GetText() });
                            // Record the text before logging so that a later paragraph with
                            // identical text returns at the check above.
                            setCheckLogInfo(sectionName, "行首空格", currentParagraph, FormatInfo, doc, pageNo, false);
                            return null;
                        }
                    }

                    // The list label's font is used when the list level number is above zero.
                    // Otherwise the first run's font is used, or the paragraph-break font when the
                    // paragraph has no runs.
                    this.CheckTitle(sectionName, currentParagraph, currentParagraph.ListFormat.ListLevelNumber > 0 ? currentParagraph.ListLabel.Font : (currentParagraph.Runs.Count > 0 ? currentParagraph.Runs[0].Font : currentParagraph.ParagraphBreakFont), firstPointStr2, FormatInfo, doc, pageNo);
                }
            }

            // Second tier: Heading 3 paragraphs are checked against the FormatInfo.level3 prefix.
            first = FormatInfo.level3;
            string firstPointStr3 = first.Heading;
            if (firstPointStr3 != "" && firstPointStr3 != null)
            {
                if (currentParagraph.ParagraphFormat.StyleName == "Heading 3")
                {
                    if (currentParagraph.GetText() == "\r")
                    {
                        return null;
                    }
                    // Here any empty text returns early, whether or not the paragraph is a list
                    // item.
                    if (currentParagraph.GetText() == "" )
                    {
                        return null;
                    }
                    // A section whose name contains this fixed marker skips the containment test,
                    // so its Heading 3 paragraphs go straight to CheckTitle.
                    if (sectionName != null && !sectionName.Contains("变更部分只有条文序号的图表附件"))
                    {
                        if (sectionName.ToString().Contains(currentParagraph.GetText()))
                        {
                            if (rtnErrorMsgLst.Where(m => m.ErrorTitle == currentParagraph.GetText()).FirstOrDefault() != null)
                            {
                                return null;
                            }
                            rtnErrorMsgLst.Add(new DocErrorPoint() { ErrorTitle = currentParagraph.GetText() });
                            setCheckLogInfo(sectionName, "行首空格", currentParagraph, FormatInfo, doc, pageNo, false);
                            return null;
                        }
                    }
                    // The font is chosen the same way as in the level-2 block, but the paragraph
                    // is compared with the level-3 prefix.
                    this.CheckTitle(sectionName, currentParagraph, currentParagraph.ListFormat.ListLevelNumber > 0 ? currentParagraph.ListLabel.Font : (currentParagraph.Runs.Count > 0 ? currentParagraph.Runs[0].Font : currentParagraph.ParagraphBreakFont), firstPointStr3, FormatInfo, doc, pageNo);
                }
            }
            return rtnMsg;
        }

        /// <summary>
        /// Changes the document in place. Unlike Check it matches by style name only, ignores
        /// outline level, and applies the single psTitle1 settings object to both Heading 2 and
        /// Heading 3. It returns null on every path.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object obj, FormatInfo FormatInfo, LayoutCollector layoutCollector, int pageNo)
        {
            CheckMsg rtnMsg = null;
            Paragraph currentParagraph = (Paragraph)obj;


            var first = FormatInfo.level2;
            string firstPointStr2 = first.Heading;
            if (firstPointStr2 != "" && firstPointStr2 != null)
            {
                if (currentParagraph.ParagraphFormat.StyleName == "Heading 2")
                {
                    if (currentParagraph.GetText() == "\r")
                    {
                        return null;
                    }

                    // isMotified is passed as true, so the formatting branch runs whenever the
                    // heading has a following paragraph.
                    this.ApplyTitleParagraphFormat(null, doc, FormatInfo, currentParagraph, pageNo, true);
                }
            }

            first = FormatInfo.level3;
            string firstPointStr3 = first.Heading;
            if (firstPointStr3 != "" && firstPointStr3 != null)
            {
                if (currentParagraph.ParagraphFormat.StyleName == "Heading 3")
                {
                    if (currentParagraph.GetText() == "\r")
                    {
                        return null;
                    }

                    this.ApplyTitleParagraphFormat(null, doc, FormatInfo, currentParagraph, pageNo, true);
                }
            }
            return rtnMsg;
        }


        /// <summary>
        /// Writes each property only when it differs from the psTitle1 value. Nothing changes
        /// unless the next sibling is itself a Paragraph, so a heading that ends its container or
        /// is followed by a table is left as it is.
        /// </summary>
        private void ApplyTitleParagraphFormat(string sectionName, Document doc, FormatInfo formatInfo, Paragraph currentParagraph, int pageNo, bool isMotified)
        {
            Paragraph p2 = currentParagraph.NextSibling as Paragraph;//发下一个段落
            if (p2 != null)
            {
                if (isMotified)
                {
                    // Line spacing is not gated by wdCompile. It is rewritten, together with its
                    // rule, whenever the current value differs from lineRule and the text is
                    // non-empty.
                    if (currentParagraph.ParagraphFormat.LineSpacing != formatInfo.setItem.psTitle1.lineRule
                        && currentParagraph.GetText() != "")
                    {
                        currentParagraph.ParagraphFormat.LineSpacing = formatInfo.setItem.psTitle1.lineRule;
                        currentParagraph.ParagraphFormat.LineSpacingRule = formatInfo.setItem.psTitle1.lineSpaceType;

                    }
                    // This and the five properties below are each gated by wdCompile; when it is
                    // false, only line spacing can change.
                    if (currentParagraph.ParagraphFormat.SpaceBefore != formatInfo.setItem.psTitle1.spacingBefore &&
                       formatInfo.setItem.psTitle1.wdCompile)
                    {
                        currentParagraph.ParagraphFormat.SpaceBefore = formatInfo.setItem.psTitle1.spacingBefore;
                    }
                    if (currentParagraph.ParagraphFormat.SpaceAfter != formatInfo.setItem.psTitle1.spacingAfter &&
                     formatInfo.setItem.psTitle1.wdCompile)
                    {
                        currentParagraph.ParagraphFormat.SpaceAfter = formatInfo.setItem.psTitle1.spacingAfter;
                    }
                    // The stored alignment number is cast straight to ParagraphAlignment for both
                    // the comparison and the assignment.
                    if (currentParagraph.ParagraphFormat.Alignment != (ParagraphAlignment)formatInfo.setItem.psTitle1.alignment &&
                       formatInfo.setItem.psTitle1.wdCompile)
                    {
                        currentParagraph.ParagraphFormat.Alignment = (ParagraphAlignment)formatInfo.setItem.psTitle1.alignment;
                    }
                    if (currentParagraph.ParagraphFormat.FirstLineIndent != formatInfo.setItem.psTitle1.indentFirst &&
                       formatInfo.setItem.psTitle1.wdCompile)
                    {
                        currentParagraph.ParagraphFormat.FirstLineIndent = formatInfo.setItem.psTitle1.indentFirst;
                    }
                    if (currentParagraph.ParagraphFormat.LeftIndent != formatInfo.setItem.psTitle1.indentLeft &&
                        formatInfo.setItem.psTitle1.wdCompile)
                    {
                        currentParagraph.ParagraphFormat.LeftIndent = formatInfo.setItem.psTitle1.indentLeft;
                    }
                    if (currentParagraph.ParagraphFormat.RightIndent != formatInfo.setItem.psTitle1.indentRight &&
                       formatInfo.setItem.psTitle1.wdCompile)
                    {
                        currentParagraph.ParagraphFormat.RightIndent = formatInfo.setItem.psTitle1.indentRight;
                    }
                }
            }
            return;
        }


        /// <summary>
        /// 检查大家使用格式
        /// </summary>
        private void CheckTitle(string sectionName, Paragraph paragraph, Font font, string key, FormatInfo formatInfo, Document doc, int PageNo, Run runFmt = null)
        {
            //检查字体
            CheckTitleFont(runFmt == null ? font : runFmt.Font, paragraph, formatInfo);

            // Compares the first key.Length characters of the text with the key. Example: key
            // "1.1" against "1.1 Scope" gives 0, so nothing is reported. Against "1.2 Scope" the
            // result is negative. Against "1.0 Scope" it is positive, as it is for text shorter
            // than the key.
            int kk = String.Compare(key, 0, paragraph.GetText(), 0, key.Length);

            if (kk != 0)
            {
                // A negative result is always logged. A positive result is logged only when no
                // section name was passed. The log message here is empty.
                if (sectionName == null || kk < 0)
                {
                    setCheckLogInfo(sectionName, "", paragraph
                        , formatInfo, doc, PageNo, false);
                }
            }
        }

        /// <summary>
        /// Only entries with levelId 2 are examined, whichever tier the paragraph came from, so
        /// Heading 3 paragraphs are held to the level-2 settings too. Each configuration entry with
        /// that id is checked again.
        /// </summary>
        private void CheckTitleFont(Font font, Paragraph paragraph, FormatInfo formatInfo)
        {
            foreach (var item in formatInfo.setItem.titleLevels)
            {
                switch (item.levelId)
                {
                    case 2:
                        if (!item.isBold)  //就没有开启检查
                        {
                            break;
                        }
                        // Substring match: the configured name must appear inside each of Name,
                        // NameAscii and NameOther. Each failure is logged on its own, so one font
                        // can produce three reports.
                        if (!string.IsNullOrEmpty(item.fontOtherWestern))
                        {
                            if (!font.Name.Contains(item.fontOtherWestern) && item.fontOtherWestern != "" && item.fontOtherWestern != null)
                            {
                                setCheckLogInfo(getExcuteMethod(), "正文(Run)字体:" + font.Name, paragraph
                                    , formatInfo, null, 0, false);
                            }
                            if (!font.NameAscii.Contains(item.fontOtherWestern) && item.fontOtherWestern != "" && item.fontOtherWestern != null)
                            {
                                setCheckLogInfo(getExcuteMethod(), "正文(Run)英文字体:" + font.NameAscii, paragraph
                                    , formatInfo, null, 0, false);
                            }
                            if (!font.NameOther.Contains(item.fontOtherWestern) && item.fontOtherWestern != "" && item.fontOtherWestern != null)
                            {
                                setCheckLogInfo(getExcuteMethod(), "内容其它字体:" + font.NameOther, paragraph
                                   , formatInfo, null, 0, false);
                            }
                        }
                        // The size name returned by DicUtilsHelper.GetFontSize must appear
                        // somewhere inside item.fontSize. Any configured string that contains that
                        // name passes.
                        if (item.fontSize != "")
                        {
                            // Only one of these two branches applies. Non-list paragraphs are
                            // checked on the passed font's size, and list paragraphs on the list
                            // label's size, which Check also passed in as the font.
                            if (!item.fontSize.Contains(DicUtilsHelper.GetFontSize(font.Size)) && paragraph.ListFormat.ListLevelNumber == 0)
                            {
                                setCheckLogInfo(getExcuteMethod(), "段落字体字号:" + DicUtilsHelper.GetFontSize(font.Size), paragraph
                                    , formatInfo, null, 0, false);
                            }
                            if ((!item.fontSize.Contains(DicUtilsHelper.GetFontSize(paragraph.ListLabel.Font.Size)) && paragraph.ListFormat.ListLevelNumber > 0))
                            {
                                setCheckLogInfo(getExcuteMethod(), "段落字体字号:" + DicUtilsHelper.GetFontSize(paragraph.ListLabel.Font.Size), paragraph
                                    , formatInfo, null, 0, false);
                            }
                        }
                        break;
                }
            }

        }



        /// <summary>
        /// This check provides no detail object.
        /// </summary>
        public override object GetCheckDetail(FormatInfo cpParaFmt)
        {
            return null;
        }
    }
}
