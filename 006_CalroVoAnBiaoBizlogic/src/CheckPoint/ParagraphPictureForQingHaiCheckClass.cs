using System;
using System.Collections.Generic;

using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;

using CalroVo.AnBiao.Core.Helper;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 本级章节下无子章节，非正文，无图
    /// </summary>
    [CheckMethod("Doc", "Doc")]
    public class ParagraphPictureForQingHaiCheckClass : CheckBase
    {
        /// <summary>
        /// 错误集合
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// 视图检查
        /// </summary>
        /// <param name="docName">文档名</param>
        /// <param name="doc">文档对象</param>
        /// <param name="param">扩展参数</param>
        /// <param name="fileType">文档格式信息</param>
        /// <param name="collector">文档布局快照</param>
        /// <returns></returns>
        public override CheckMsg Check(string docName, Document doc, dynamic param, FormatInfo fileType, LayoutCollector collector, int FMID)
        {
            CheckMsg msg = new CheckMsg();
            msg.TipMsg = "检查结果";
            msg.CanOptimize = false;

            // The walk visits the body of each section in turn and follows NextSibling. Only
            // nodes sharing that body as parent are visited, and non-paragraph nodes are stepped over.
            Node nodeitem = doc.GetChildNodes(NodeType.Paragraph, true)[0];

            // The error list lives on the instance and is cleared on each call, so one instance
            // must not run two checks at once.
            this.rtnErrorMsgLst.Clear();

            foreach (Section section in doc.Sections)
            {
            nodeitem = section.Body.GetChild(NodeType.Any, 0, false);

            while (nodeitem != null)
            {
                Paragraph paraitem = nodeitem as Paragraph;

                if (paraitem != null && Enum.Parse(typeof(OutlineLevel), paraitem.ParagraphFormat.OutlineLevel.ToString()) != null)
                {
                    // OutlineLevel Level1 to Level9 map to 0 to 8 and BodyText to 9. The test 3 >=
                    // levelcurrent therefore admits Level1 to Level4.
                    int levelcurrent = Convert.ToInt16(Enum.Parse(typeof(OutlineLevel), paraitem.ParagraphFormat.OutlineLevel.ToString()));

                    // 目录
                    if (!(paraitem.ToString(SaveFormat.Text).Contains("目录") && (paraitem as Paragraph).ParagraphFormat.StyleName.Contains("标题")))
                    {
                        // 如果大于3级
                        if (3 >= levelcurrent)
                        {
                            // The last sibling is never reported. If no next paragraph is found,
                            // levelnext stays 0; a table or other non-paragraph counts as body text.
                            if ((nodeitem as Node).NextSibling != null)
                            {
                                Node nextsiblingwithoutnone = this.GetNextSiblingWithoutNone(paraitem);

                                int levelnext = 0;

                                if (nextsiblingwithoutnone != null)
                                {
                                    levelnext = Convert.ToInt32(Enum.Parse(typeof(OutlineLevel), ((nextsiblingwithoutnone as Paragraph)?.ParagraphFormat.OutlineLevel ?? OutlineLevel.BodyText).ToString()));
                                }

                                // A heading is reported when the next paragraph sits at the same or
                                // a higher level. For example, Level3 (2) followed by Level3 (2) or
                                // Level1 (0) is reported, but it is not reported when followed by
                                // Level4 (3) or body text (9).
                                if (levelcurrent >= levelnext)
                                {
                                    this.rtnErrorMsgLst.Add(doc.SetDocErrorPoint(new DocErrorPoint { ErrMsg = "当前【" + paraitem.ToString(SaveFormat.Text) + "】处存在错误：章节下无图形或图片但是没有子章节。", ErrorType = ErrorType.ERRO, OldText = paraitem.ToString(SaveFormat.Text) }, paraitem));
                                }
                            }
                        }
                    }
                }

                nodeitem = (nodeitem as Node).NextSibling;
            }
            }

            msg.objArr = this.rtnErrorMsgLst.ToArray();

            if (this.rtnErrorMsgLst.Count == 0)
            {
                msg.TipMsg = "未检查到错误。";
            }

            return msg;
        }

        /// <summary>
        /// 获取视图详细
        /// </summary>
        /// <param name="fileType">文档类型参数</param>
        /// <returns>返回视图错误详细</returns>
        public override object GetCheckDetail(FormatInfo fileType)
        {
            return null;
        }
    }
}
