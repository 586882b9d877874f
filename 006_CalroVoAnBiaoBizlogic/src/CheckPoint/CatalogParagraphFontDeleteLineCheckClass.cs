using System.Collections.Generic;
using System.Linq;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words.Layout;
using Aspose.Words;
using CalroVo.AnBiao.Core;
using Aspose.Words.Fields;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Resource;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 目录字体删除线
    /// </summary>
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc")]
    public class CatalogParagraphFontDeleteLineCheckClass : CheckBase
    {
        /// <summary>
        /// 错误信息集合
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// 判断目录字体删除线
        /// </summary>
        /// <param name="juStep"></param>
        /// <param name="stepName"></param>
        /// <param name="layoutCollector"></param>
        /// <param name="paragraph"></param>
        /// <param name="doc"></param>
        /// <param name="pid"></param>
        /// <param name="formatInfo"></param>
        /// <returns></returns>
        public CheckMsg JudgeCatalogFont(bool juStep, string stepName, LayoutCollector layoutCollector, FormatInfo paragraph, Document doc, int pid, FormatInfo formatInfo, Run run = null, Paragraph p = null)
        {
            // When juStep is false nothing is inspected and a plain pass result is returned.
            if (juStep)
            {
                // One page index serves every entry in this paragraph: it comes from run if given,
                // else from p's first child as a Run, so either run or p must be non-null.
                var pageIndex = GetPage(layoutCollector, run ?? p.ChildNodes[0] as Run);
                rtnErrorMsgLst.Clear();
                foreach (Run item in paragraph.Node)
                {
                    // Runs with fewer than two characters after TrimText are skipped, so a
                    // single-character run is never reported.
                    if (item.Text.Length > 0 && item.TrimText().Length > 1)
                    {
                        var cr = new DocErrorPoint() { pid = pid, pageIndex = pageIndex, IsHead = false, text = item.Text };
                        if (item.Font.StrikeThrough)
                        {
                            // Inside this branch StrikeThrough is always true, so the actual value
                            // recorded is always "有".
                            cr.Add("删除线", formatInfo.text, formatInfo.value, item.Text, item.Font.StrikeThrough ? "有" : "无");
                            rtnErrorMsgLst.Add(cr);
                        }
                    }
                }
                // rtnErrorMsgLst is cleared at the start of each call, so the joined text
                // covers only entries from this call. Example: "第一章" and
                // "第二章" give "第一章，第二章".
                var errorMsg = rtnErrorMsgLst.Count > 0 ? string.Join("，", rtnErrorMsgLst.Select(s => s.text)) : "";
                // An error is returned only when the list is non-empty and the joined text is not
                // blank. Otherwise the result is a plain pass.
                if (rtnErrorMsgLst.Count > 0 && !string.IsNullOrWhiteSpace(errorMsg))
                {
                    return new CheckMsg()
                    {
                        bCheckFlag = true,
                        bDocCheckFlag = false,
                        docMsg = new DocMsg { description = errorMsg, pageIndex = pageIndex, docModifyMsg = null, modifyMsg = Document2DModel(rtnErrorMsgLst) }
                    };
                }
                else
                {
                    return new CheckMsg { bCheckFlag = true, bDocCheckFlag = false };
                }
            }
            else
            {
                return new CheckMsg { bCheckFlag = true, bDocCheckFlag = false };
            }
        }

        /// <summary>
        /// 检查方法
        /// </summary>
        /// <param name="callContent">调用内容</param>
        /// <param name="cdoc">处理文档</param>
        /// <param name="cparagraph">段落信息</param>
        /// <param name="formatInfo">格式信息</param>
        /// <param name="layout">布局对象</param>
        /// <param name="pid">段落下标</param>
        /// <returns></returns>
        public override CheckMsg Check(string callContent, Document cdoc, object cparagraph, FormatInfo formatInfo, LayoutCollector layout, int pid)
        {
            CheckMsg result = new CheckMsg() { bCheckFlag = true, bDocCheckFlag = false };
            // Only table-of-contents nodes (FmDirectory) get this object as callback. Every other
            // format passes with bDocCheckFlag false.
            if (formatInfo is FmDirectory)
            {
                formatInfo.node.CallBack = this;
                formatInfo.node.CallContent = callContent;
            }
            return result;
        }

        /// <summary>
        /// 优化处理方法
        /// </summary>
        /// <param name="cdoc">处理文档</param>
        /// <param name="cparagraph">段落信息</param>
        /// <param name="formatInfo">格式信息</param>
        /// <param name="layout">布局信息</param>
        /// <param name="pid">段落</param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document cdoc, object cparagraph, FormatInfo formatInfo, LayoutCollector layout, int pid)
        {
            // Makes no change to the document and returns a default CheckMsg.
            return new CheckMsg();
        }

        /// <summary>
        /// 设置标题格式
        /// </summary>
        /// <param name="GetParagraphFormat"></param>
        /// <param name="item"></param>
        public static void SetTitleForamt(ParagraphFormat GetParagraphFormat, Run item)
        {
            // Sets the font name to 宋体; the text colour and strike-through are left as they are.
            item.Font.Name = "宋体";
        }
        /// <summary>
        /// 设置标题格式
        /// </summary>
        /// <param name="GetParagraphFormat"></param>
        /// <param name="item"></param>
        public static void SetContentForamt(ParagraphFormat GetParagraphFormat, Run item)
        {
            // Same change as for titles: the font name becomes 宋体.
            item.Font.Name = "宋体";
        }

        /// <summary>
        /// 获取前端展示项
        /// </summary>
        /// <param name="formatInfo"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // Front-end hint text; the configured caption is appended at the end.
            return new
            {
                text = $"设置设置页面版式、页脚等内容，完成后根据目录设置计算页码，控制编号更新，更新域时{formatInfo.caption}"
            };
        }
    }
}
