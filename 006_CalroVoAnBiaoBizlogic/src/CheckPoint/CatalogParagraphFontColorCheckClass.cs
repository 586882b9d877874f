using System.Collections.Generic;
using System.Linq;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using CalroVo.AnBiao.Resource;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core;
using Aspose.Words.Fields;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 目录字体颜色
    /// </summary>
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc")]
    public class CatalogParagraphFontColorCheckClass : CheckBase
    {
        /// <summary>
        /// 错误信息集合
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// 判断目录字体颜色
        /// </summary>
        /// <param name="juStep"></param>
        /// <param name="stepName"></param>
        /// <param name="layoutCollector"></param>
        /// <param name="paragraph"></param>
        /// <param name="doc"></param>
        /// <param name="pid"></param>
        /// <param name="formatInfo"></param>
        /// <returns></returns>
        public CheckMsg JudgeCatalogFontColor(bool juStep, string stepName, LayoutCollector layoutCollector, FormatInfo paragraph, Document doc, int pid, FormatInfo formatInfo, Run run = null, Paragraph p = null)
        {
            // When juStep is false nothing is inspected and a plain pass result is returned.
            if (juStep)
            {
                // One page index serves every entry in this paragraph: it comes from run if given,
                // else from p's first child as a Run, so either run or p must be non-null.
                rtnErrorMsgLst.Clear();
                var pageIndex = GetPage(layoutCollector, run ?? p.ChildNodes[0] as Run);
                foreach (Run item in paragraph.Node)
                {
                    // Runs with fewer than two characters after TrimText are skipped, so a
                    // single-character run is never reported; so is a run already in the
                    // expected colour.
                    if (item.Text.Length > 0 && item.TrimText().Length > 1 && !isFontColorEqual(item.Font.Color, formatInfo.value))
                    {
                        var cr = new DocErrorPoint() { pid = pid, pageIndex = pageIndex, IsHead = false, text = item.Text };
                        // Records the expected value from formatInfo beside the run's actual
                        // colour name, for each run whose colour differs from it.
                        cr.Add("字体颜色", formatInfo.text, formatInfo.value, item.Text, item.Font.Color.Name);
                        rtnErrorMsgLst.Add(cr);

                    }
                }
                // rtnErrorMsgLst is an instance field and is cleared at the start of each call,
                // so only this paragraph's entries are reported.
                if (rtnErrorMsgLst.Count > 0)
                {
                    // Description joins entry texts with a full-width comma, e.g. "第一章" and "第二章"
                    // give "第一章，第二章".
                    return new CheckMsg { bCheckFlag = true, bDocCheckFlag = false, docMsg = new DocMsg { description = string.Join("，", rtnErrorMsgLst.Select(s => s.text)), pageIndex = pageIndex, docModifyMsg = null, modifyMsg = Document2DModel(rtnErrorMsgLst) } };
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
        public static void SetContentForamt(ParagraphFormat GetParagraphFormat, Run item)
        {
            // Resets the run's text colour to the fixed RGB value 31, 122, 194.
            item.Font.Color = System.Drawing.Color.FromArgb(31, 122, 194);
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
