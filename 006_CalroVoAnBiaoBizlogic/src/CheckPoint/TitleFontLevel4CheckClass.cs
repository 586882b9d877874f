/*
 * Checks second- and third-tier heading paragraphs that arrive one at a time as objects, and
 * rewrites their spacing and indents. Check selects Heading 2 or outline level 2 against
 * FormatInfo.level2, and Heading 3 against FormatInfo.level3. It skips blank list paragraphs, logs
 * once any heading whose text the section name contains, and otherwise hands the paragraph and a
 * representative font to CheckTitle. CheckTitle runs CheckTitleFont against the levelId 4 settings
 * and then compares the leading text with the prefix. Optimize applies psTitle1 to Heading 2 and
 * Heading 3 paragraphs. Findings go only through setCheckLogInfo, and both entry points return
 * null.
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

    public class TitleFontLevel4CheckClass : CheckBase
    {
        /// <summary>
        /// Texts already reported, kept for the instance's lifetime. A text found here stops that
        /// heading from being logged again.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// The level-2 block runs first; its early returns also skip the level-3 block. Every path
        /// returns null.
        /// </summary>
        public override CheckMsg Check(string sectionName, Document doc, object obj, FormatInfo FormatInfo, LayoutCollector layoutCollector, int pageNo)
        {
            CheckMsg rtnMsg = null;

            Paragraph currentParagraph = (Paragraph)obj;

            var first = FormatInfo.level2;
            string firstPointStr2 = first.Heading;
            // An empty or null prefix disables this block, including the font check.
            if (firstPointStr2 != "" && firstPointStr2 != null)
            {
                // Outline level 2 also selects paragraphs with another style; the level-3 block
                // uses the style name alone.
                if (currentParagraph.ParagraphFormat.StyleName == "Heading 2" ||
                    currentParagraph.ParagraphFormat.OutlineLevel == OutlineLevel.Level2)
                {
                    if (currentParagraph.GetText() == "\r")
                    {
                        return null;
                    }
                    // Skipped only when all three hold: empty text, a list item, and no runs. An
                    // empty paragraph that has runs or is not in a list still goes on to the
                    // checks.
                    if (currentParagraph.GetText() == "" && currentParagraph.IsListItem == true && currentParagraph.Runs.Count == 0)
                    {
                        return null;
                    }
                    if (sectionName != null)
                    {
                        // The text from GetText must appear verbatim in the section name for this
                        // branch to apply.
                        if (sectionName.ToString().Contains(currentParagraph.GetText()))
                        {
                            // The same text was reported before, so return without logging or
                            // running CheckTitle.
                            if (rtnErrorMsgLst.Where(m => m.ErrorTitle == currentParagraph.GetText()).FirstOrDefault() != null)
                            {
                                return null;
                            }
                            rtnErrorMsgLst.Add(new DocErrorPoint() { ErrorTitle = currentParagraph.GetText() });
                            setCheckLogInfo(sectionName, "行首空格", currentParagraph, FormatInfo, doc, pageNo, false);
                            return null;
                        }
                    }
                    // The font is the list label's font above list level zero, otherwise the first
                    // run's font, or the paragraph-break font when there are no runs.
                    this.CheckTitle(sectionName, currentParagraph, currentParagraph.ListFormat.ListLevelNumber > 0 ? currentParagraph.ListLabel.Font : (currentParagraph.Runs.Count > 0 ? currentParagraph.Runs[0].Font : currentParagraph.ParagraphBreakFont), firstPointStr2, FormatInfo, doc, pageNo);
                }
            }

            first = FormatInfo.level3;
            string firstPointStr3 = first.Heading;
            if (firstPointStr3 != "" && firstPointStr3 != null)
            {
                // Third tier: Heading 3 by style name against the level3 prefix.
                if (currentParagraph.ParagraphFormat.StyleName == "Heading 3")
                {
                    if (currentParagraph.GetText() == "\r")
                    {
                        return null;
                    }
                    if (currentParagraph.GetText() == "" && currentParagraph.IsListItem == true && currentParagraph.Runs.Count == 0)
                    {
                        return null;
                    }
                    // Sections whose name contains this fixed marker skip both the repeat test and
                    // the containment test.
                    if (sectionName != null && !sectionName.Contains("变更部分只有条文序号的图表附件"))
                    {
                        // Here the repeat test comes before the containment test. Any Heading 3
                        // whose text was already recorded returns without CheckTitle, even when
                        // the section name no longer contains it.
                        if (rtnErrorMsgLst.Where(m => m.ErrorTitle == currentParagraph.GetText()).FirstOrDefault() != null)
                        {
                            return null;
                        }
                        if (sectionName.ToString().Contains(currentParagraph.GetText()))
                        {
                            rtnErrorMsgLst.Add(new DocErrorPoint() { ErrorTitle = currentParagraph.GetText() });
                            setCheckLogInfo(sectionName, "行首空格", currentParagraph, FormatInfo, doc, pageNo, false);
                            return null;
                        }
                    }
                    // Same font selection as above, with the level-3 prefix as key.
                    this.CheckTitle(sectionName, currentParagraph, currentParagraph.ListFormat.ListLevelNumber > 0 ? currentParagraph.ListLabel.Font : (currentParagraph.Runs.Count > 0 ? currentParagraph.Runs[0].Font : currentParagraph.ParagraphBreakFont), firstPointStr3, FormatInfo, doc, pageNo);
                }
            }
            return rtnMsg;
        }

        /// <summary>
        /// Changes the document in place, matching Heading 2 and Heading 3 by style name only;
        /// outline level is ignored. Both tiers receive the same psTitle1 values, and null is
        /// returned on every path.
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

                    // isMotified is true, so properties are written whenever a following paragraph
                    // exists.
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
        /// Each property is written only if it differs from psTitle1. Nothing is changed unless the
        /// next sibling is a Paragraph, so a heading at the end of its container or before a table
        /// is untouched.
        /// </summary>
        private void ApplyTitleParagraphFormat(string sectionName, Document doc, FormatInfo formatInfo, Paragraph currentParagraph, int pageNo, bool isMotified)
        {
            Paragraph p2 = currentParagraph.NextSibling as Paragraph;//发下一个段落
            if (p2 != null)
            {
                if (isMotified)
                {
                    // Line spacing is compared through the paragraph's own LineSpacing member and
                    // rewritten through ParagraphFormat with its rule. This requires non-empty
                    // text and ignores wdCompile.
                    if (currentParagraph.LineSpacing != formatInfo.setItem.psTitle1.lineRule
                        && currentParagraph.GetText() != "")
                    {
                        currentParagraph.ParagraphFormat.LineSpacing = formatInfo.setItem.psTitle1.lineRule;
                        currentParagraph.ParagraphFormat.LineSpacingRule = formatInfo.setItem.psTitle1.lineSpaceType;

                    }
                    // This and the following properties each require wdCompile; without it only
                    // line spacing can change.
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
                    // Alignment goes through the paragraph's own Alignment member, with the stored
                    // number cast to ParagraphAlignment.
                    if (currentParagraph.Alignment != (ParagraphAlignment)formatInfo.setItem.psTitle1.alignment &&
                       formatInfo.setItem.psTitle1.wdCompile)
                    {
                        currentParagraph.Alignment = (ParagraphAlignment)formatInfo.setItem.psTitle1.alignment;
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
            // "1.2" against "1.2 Scope" gives 0, so nothing is reported. Against "1.3 Scope" the
            // result is negative; against "1.1 Scope", or text shorter than the key, it is
            // positive.
            int kk = String.Compare(key, 0, paragraph.GetText(), 0, key.Length);

            if (kk != 0)
            {
                // A negative result is always logged. A positive result is logged only without a
                // section name, and the message is empty.
                if (sectionName == null || kk < 0)
                {
                    setCheckLogInfo(sectionName, "", paragraph
                        , formatInfo, doc, PageNo, false);
                }
            }
        }

        /// <summary>
        /// Only entries with levelId 4 are examined, though the paragraphs come from the second and
        /// third tiers. Duplicate entries with that id each run the checks again.
        /// </summary>
        private void CheckTitleFont(Font font, Paragraph paragraph, FormatInfo formatInfo)
        {
            foreach (var item in formatInfo.setItem.titleLevels)
            {
                switch (item.levelId)
                {
                    case 4:
                        if (!item.isBold)  //就没有开启检查
                        {
                            break;
                        }
                        // Each of the three font name properties must contain the configured name
                        // as a substring. Every miss is logged on its own.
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
                        // The size name from DicUtilsHelper.GetFontSize passes if it appears
                        // anywhere in item.fontSize.
                        if (item.fontSize != "")
                        {
                            // Only one of the two branches can apply. List level zero checks the
                            // passed font, and higher levels check the list label font.
                            if (!item.fontSize.Contains(DicUtilsHelper.GetFontSize(font.Size)) && paragraph.ListFormat.ListLevelNumber == 0)
                            {
                                setCheckLogInfo(getExcuteMethod(), "段落字体字号:" + DicUtilsHelper.GetFontSize(font.Size), paragraph
                                    , formatInfo, null, 0, false);
                            }
                            if (!item.fontSize.Contains(DicUtilsHelper.GetFontSize(paragraph.ListLabel.Font.Size)) && paragraph.ListFormat.ListLevelNumber > 0)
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
