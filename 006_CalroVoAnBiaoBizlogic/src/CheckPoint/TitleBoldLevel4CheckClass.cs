/*
 * A paragraph check whose Check, Optimize and GetCheckDetail overrides return null. Private
 * helpers append error records to rtnErrorMsgLst, and each record locates its paragraph by its
 * index among all paragraphs of the document. HandlingBold copies a heading format from FormatInfo
 * into a Font and its Paragraph: bold, fonts, size, left indent, line spacing, alignment and
 * outline level.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleBoldLevel4CheckClass : CheckBase
    {
        /// <summary>
        /// The list is only ever appended to, so records from repeated calls on one instance pile
        /// up in order.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        public override CheckMsg Check(string stepName, Document doc, object requirement, FormatInfo errMsg, LayoutCollector layout, int StepNo)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object requirement2, FormatInfo errMsg, LayoutCollector layout, int StepNo)
        {
            return null;
        }
        /// <summary>
        /// Adds a layout (排版) record. A type of "spot" gives level 2 and 一般问题; any other type, null
        /// included, gives level 1 and 致命问题. The err text fills both description fields.
        /// </summary>
        private void DocErrorPointspush(string err, Document doc, FormatInfo info, Paragraph thisp, int StepNo, bool isParent)
        {
            rtnErrorMsgLst.Add(new DocErrorPoint
            {
                FismModelCategory = "",
                ModelCategory = "排版",
                FismErrorLevel = info.type == "spot" ? "一般问题" : "致命问题",
                ErrorLevel = info.type == "spot" ? 2 : 1,
                FismErrorDescribe = err,
                ErrorDescribe = err,
                CreateTime = DateTime.Now,
                DocID = 1,
                RevisionPerson = "",
                RevisionOpinion = "",
                PositionX = 0,
                PositionY = 0,
                ErrorIndex = 0,
                PageNum = StepNo,
                ParagraphIndex = doc.GetChildNodes(NodeType.Paragraph, true).IndexOf(thisp),
                ParagraphPosition = 1,
                IsProofread = 0,//是否校对
                proofreadOpinion = "",
            });
        }
        private void EditErrorFormat(string err, Paragraph p, Font font, string txt, FormatInfo errMsg, Document doc, int StepNo, Run rr = null)
        {
            // Text from a table cell gets the 表格内 prefix, so the message says the text sits inside
            // a table.
            if (p.ParentNode.NodeType == NodeType.Cell)
            {
                txt = "表格内" + txt;
            }
            DocErrorPoint pointTmp = new DocErrorPoint
            {
                FismModelCategory = "",
                ModelCategory = "字体",
                FismErrorLevel = errMsg.type == "spot" ? "一般问题" : "致命问题",
                ErrorLevel = errMsg.type == "spot" ? 2 : 1,
                FismErrorDescribe = err,
                ErrorDescribe = err,
                CreateTime = DateTime.Now,
                DocID = 1,
                RevisionPerson = "",
                RevisionOpinion = "",
                PositionX = 0,
                PositionY = 0,
                ErrorIndex = 0,
                PageNum = StepNo,
                ParagraphIndex = doc.GetChildNodes(NodeType.Paragraph, true).IndexOf(p),
                ParagraphPosition = 1,
                IsProofread = 0,//是否校对
                proofreadOpinion = "",
            };
            // Only ErrorDescribe gets this detail, while FismErrorDescribe keeps just err. For
            // text abc in Arial at 12, the appended part reads 文本【abc】字体格式错误，字体名称：Arial，字号：12。
            pointTmp.ErrorDescribe += string.Format("文本【{0}】字体格式错误，字体名称：{1}，字号：{2}。", txt, font.Name, font.Size);
            rtnErrorMsgLst.Add(pointTmp);
        }
        /// <summary>
        /// The size is set before the indent because the indent is measured in multiples of the
        /// font size. The outline level comes from FollowingBlank: 0 gives Level1, 3 gives Level4,
        /// and anything above 5 gives body text.
        /// </summary>
        private void HandlingBold(Font fontTmp, Paragraph p, FormatInfo info)
        {
            // Bold is on only when IsJung is exactly 是.
            fontTmp.Bold = info.paragraphInfo.IsJung == "是";

            fontTmp.NameFarEast = info.paragraphInfo.ChineseFont;//字体（中文）
            //英文字体(西方字体)
            fontTmp.Name = info.paragraphInfo.EnglishFont;

            // ChineseSize is first taken as points. With the 号 unit, the first size list entry
            // that contains it supplies a table number, which is divided by 10; with no match, the
            // points value stays.
            fontTmp.Size = info.paragraphInfo.ChineseSize;//磅值
            if (info.paragraphInfo.ChineseSizeUnit == "号")
            {
                foreach (var item in from item in CommonConstantObj.ChineseWordSizeList
                                     where item.Value.Contains(info.paragraphInfo.ChineseSize)
                                     select item)
                {
                    fontTmp.Size = (float)CommonConstantObj.ChineseWordSizeNumListDic[item.Key] / 10;
                    break;
                }
            }

            // A margin of 0, an Indent of 2 and a size of 16 give 32. Any result under 0.001,
            // negatives included, becomes 0.
            var ff = (info.pageInfo.MarginLeft + (info.paragraphInfo.Indent * fontTmp.Size));
            // For the line spacing that follows, 固定值 uses LineSpacing as it is, and any other rule
            // divides it by 12, so 18 becomes 1.5.
            p.ParagraphFormat.LeftIndent = ff < 0.001 ? 0 : ff;
            //行距
            p.ParagraphFormat.LineSpacing = info.paragraphInfo.LineSpacingName == "固定值" ? info.paragraphInfo.LineSpacing : (info.paragraphInfo.LineSpacing / 12);

            //对齐方式
            foreach (var item in from item in CommonConstantObj.ParagraphAlignmentMark
                                 where item.Value == info.paragraphInfo.TextAlignment
                                 select item)
            {
                // The first alignment entry matching TextAlignment wins; with no match, the
                // paragraph keeps its current alignment.
                p.ParagraphFormat.Alignment = item.Key;
                break;
            }

            //大纲和文档级别
            p.ParagraphFormat.OutlineLevel = info.paragraphInfo.FollowingBlank > 5 ? OutlineLevel.BodyText : (OutlineLevel)info.paragraphInfo.FollowingBlank;
        }

        public override object GetCheckDetail(FormatInfo info)
        {
            return null;
        }

    }
}
