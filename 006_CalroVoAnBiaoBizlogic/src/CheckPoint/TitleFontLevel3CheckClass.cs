/*
 * Checks fourth- and fifth-tier heading paragraphs that arrive one at a time as objects, and
 * adjusts heading formatting. Check matches Heading 4 or outline level 4 against
 * FormatInfo.level4, and Heading 5 against FormatInfo.level5. It skips blank text, logs once any
 * heading contained in the section name, and otherwise passes the paragraph and its representative
 * font to CheckTitle for the font and prefix checks. Optimize works on Heading 2 and Heading 3
 * styles, gated by the level2 and level5 prefixes, and writes psTitle1 values through
 * ApplyTitleParagraphFormat. Results go only through setCheckLogInfo; both entry points return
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
    public class TitleFontLevel3CheckClass : CheckBase
    {
        /// <summary>
        /// Texts already reported as found in the section name. The list persists for the
        /// instance's lifetime and makes any later paragraph with identical text return early.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// The fourth-tier block runs first. An early return there also skips the fifth-tier block,
        /// and every path returns null.
        /// </summary>
        public override CheckMsg Check(string sectionName, Document doc, object obj, FormatInfo FormatInfo, LayoutCollector layoutCollector, int pageNo)
        {
            CheckMsg rtnMsg = null;

            Paragraph currentParagraph = (Paragraph)obj;

            var first = FormatInfo.level4;
            string firstPointStr2 = first.Heading;
            // An empty or null level-4 prefix turns off this block entirely, including the font
            // check.
            if (firstPointStr2 != "" && firstPointStr2 != null)
            {
                // The outline-level test also catches paragraphs set to level 4 under another
                // style; the level-5 block matches by style name only.
                if (currentParagraph.ParagraphFormat.StyleName == "Heading 4" ||
                    currentParagraph.ParagraphFormat.OutlineLevel == OutlineLevel.Level4)
                {
                    if (currentParagraph.GetText() == "\r")
                    {
                        return null;
                    }
                    // Empty text returns early whether or not the paragraph is a list item.
                    if (currentParagraph.GetText() == "" )
                    {
                        return null;
                    }
                    if (sectionName != null)
                    {
                        // The text is tested exactly as GetText returns it, so the section name
                        // must contain that exact string for this branch to apply.
                        if (sectionName.ToString().Contains(currentParagraph.GetText()))
                        {
                            // The same text has already been reported, so nothing is logged again
                            // and CheckTitle is not run.
                            if (rtnErrorMsgLst.Where(m => m.ErrorTitle == currentParagraph.GetText()).FirstOrDefault() != null)
                            {
                                return null;
                            }
                            rtnErrorMsgLst.Add(new DocErrorPoint() { ErrorTitle = currentParagraph.GetText() });
                            setCheckLogInfo(sectionName, "行首空格", currentParagraph, FormatInfo, doc, pageNo, false);
                            return null;
                        }
                    }
                    // The font used is the list label font for list levels above zero, then the
                    // first run's font, then the paragraph-break font when there are no runs.
                    this.CheckTitle(sectionName, currentParagraph, currentParagraph.ListFormat.ListLevelNumber > 0 ? currentParagraph.ListLabel.Font : (currentParagraph.Runs.Count > 0 ? currentParagraph.Runs[0].Font : currentParagraph.ParagraphBreakFont), firstPointStr2, FormatInfo, doc, pageNo);
                }
            }

            first = FormatInfo.level5;
            string firstPointStr3 = first.Heading;
            if (firstPointStr3 != "" && firstPointStr3 != null)
            {
                // Fifth tier: Heading 5 by style name, checked against the FormatInfo.level5
                // prefix.
                if (currentParagraph.ParagraphFormat.StyleName == "Heading 5")
                {
                    if (currentParagraph.GetText() == "\r")
                    {
                        return null;
                    }
                    if (currentParagraph.GetText() == "")
                    {
                        return null;
                    }
                    // A section name containing this fixed marker bypasses the containment test,
                    // so its Heading 5 paragraphs go straight to CheckTitle.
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
                    // Same font selection as above, with the level-5 prefix as key.
                    this.CheckTitle(sectionName, currentParagraph, currentParagraph.ListFormat.ListLevelNumber > 0 ? currentParagraph.ListLabel.Font : (currentParagraph.Runs.Count > 0 ? currentParagraph.Runs[0].Font : currentParagraph.ParagraphBreakFont), firstPointStr3, FormatInfo, doc, pageNo);
                }
            }
            return rtnMsg;
        }

        /// <summary>
        /// Changes the document in place, matching by style name only. Heading 2 is gated by the
        /// level2 prefix and Heading 3 by the level5 prefix. Both get the same psTitle1 values, and
        /// null is returned on every path.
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

                    // isMotified is true, so the properties are written whenever the heading has a
                    // following paragraph.
                    this.ApplyTitleParagraphFormat(null, doc, FormatInfo, currentParagraph, pageNo, true);
                }
            }

            // This block is keyed to the level5 prefix but selects Heading 3 paragraphs.
            first = FormatInfo.level5;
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
        /// Each property is written only when it differs from psTitle1. The heading is left
        /// unchanged when its next sibling is not a Paragraph, for example at the end of its
        /// container or before a table.
        /// </summary>
        private void ApplyTitleParagraphFormat(string sectionName, Document doc, FormatInfo formatInfo, Paragraph currentParagraph, int pageNo, bool isMotified)
        {
            Paragraph p2 = currentParagraph.NextSibling as Paragraph;//发下一个段落
            if (p2 != null)
            {
                if (isMotified)
                {
                    // Line spacing is compared through the paragraph's own LineSpacing member and
                    // assigned through ParagraphFormat, together with its rule. This happens only
                    // for non-empty text and does not depend on wdCompile.
                    if (currentParagraph.LineSpacing != formatInfo.setItem.psTitle1.lineRule
                        && currentParagraph.GetText() != "")
                    {
                        currentParagraph.ParagraphFormat.LineSpacing = formatInfo.setItem.psTitle1.lineRule;
                        currentParagraph.ParagraphFormat.LineSpacingRule = formatInfo.setItem.psTitle1.lineSpaceType;

                    }
                    // This and the following properties are each gated by wdCompile, so with it
                    // off only line spacing changes.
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
                    // Alignment is read and written through the paragraph's own Alignment member,
                    // with the stored number cast to ParagraphAlignment.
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
            // "2.1.1" against "2.1.1 Scope" gives 0, so nothing is reported. "2.1.2 Scope" gives a
            // negative result, and "2.1.0 Scope" a positive one.
            int kk = String.Compare(key, 0, paragraph.GetText(), 0, key.Length);

            if (kk != 0)
            {
                // A negative comparison is always logged. A positive one is logged only when
                // sectionName is null. Either way the message text is empty.
                if (sectionName == null || kk < 0)
                {
                    setCheckLogInfo(sectionName, "", paragraph
                        , formatInfo, doc, PageNo, false);
                }
            }
        }

        /// <summary>
        /// Only entries with levelId 3 are examined, for both the fourth- and fifth-tier paragraphs
        /// passed in; other entries are ignored.
        /// </summary>
        private void CheckTitleFont(Font font, Paragraph paragraph, FormatInfo formatInfo)
        {
            foreach (var item in formatInfo.setItem.titleLevels)
            {
                switch (item.levelId)
                {
                    case 3:
                        if (!item.isBold)  //就没有开启检查
                        {
                            break;
                        }
                        // Each of Name, NameAscii and NameOther must contain the configured name
                        // as a substring. Each miss is a separate report, so up to three can come
                        // from one font.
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
                        // Substring test: the size name from DicUtilsHelper.GetFontSize passes if
                        // it appears anywhere in the configured string.
                        if (item.fontSize != "")
                        {
                            // Exactly one of the two size branches applies. List level zero uses
                            // the passed font and higher levels use the list label font.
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
