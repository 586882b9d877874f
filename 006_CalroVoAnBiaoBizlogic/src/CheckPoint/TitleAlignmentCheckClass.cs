/*
 * Makes every multilevel list number in the given paragraphs left-aligned, and does so inside
 * Check rather than Optimize, so running the check edits the document. Paragraphs come either from
 * a List<Paragraph> passed as nodes or from the first section's body of a Document passed as
 * nodes. Those whose text begins with "#" and those that are not list items are passed over.
 * Whatever was changed, Check returns a pass, and Optimize only returns a pass marked "-".
 */
using System;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    using System;
    using System.Collections.Generic;
    using Aspose.Words;
    using Aspose.Words.Tables;
    using Aspose.Words.Lists;
    using Aspose.Words.Drawing;
    using Aspose.Words.Layout;
    using Newtonsoft.Json.Linq;
    using CalroVo.AnBiao.Core.Model;

    [CheckMethod("Paragraph", "Paragraph", "", CalroVo.AnBiao.Core.Model.GlobalContext.CheckType.NONE)]
    public class TitleAlignmentCheckClass : CheckBase
    {
        /// <summary>
        /// 检查方法
        /// </summary>
        /// <param name="docId"></param>
        /// <param name="doc"></param>
        /// <param name="nodes"></param>
        /// <param name="formatInfo"></param>
        /// <param name="layoutCollector"></param>
        /// <param name="checkProcessPercent"></param>
        /// <returns></returns>
        public override CheckMsg Check(string docId, Document doc, Object nodes, FormatInfo formatInfo, LayoutCollector layoutCollector, int checkProcessPercent)
        {
            try
            {
                // A null formatInfo returns true with ALERT risk before NormType is read, since
                // reading it would throw.
                if (formatInfo == null)
                {
                    return CheckMsg.NewInstance(true, CheckRiskResult.ALERT, "未找到任何段落，请核实");
                }
                //非标准文档，直接退出
                if (formatInfo.NormType == "其它")
                {
                    return CheckMsg.NewInstance(true, CheckRiskResult.PASS, "非标准文件不进行此方法校验");
                }
                // Other node types fall through both branches and still reach the pass result
                // below.
                if (nodes is List<Paragraph>)
                {
                    //获取到所有的段落 
                    foreach (Paragraph p in (List<Paragraph>)nodes)
                    {
                        if (p.GetText().TrimStart().StartsWith("#"))
                        {
                            continue;//跳过EXCEL表格里面的编号
                        }
                        if (!p.IsListItem)
                        {
                            continue; //跳过不是多级编号的段落
                        }

                        // The new alignment is written to the paragraph's ListFormat.ListLevel;
                        // levels already aligned Left are left untouched.
                        if (p.ListFormat.ListLevel.Alignment != ListLevelAlignment.Left)
                        {
                            p.ListFormat.ListLevel.Alignment = ListLevelAlignment.Left;
                            continue;
                        }
                    }
                }
                else if (nodes is Document)
                {
                    // Only Sections[0] is visited, so paragraphs in later sections keep their
                    // alignment.
                    foreach (Paragraph item in ((Document)nodes).Sections[0].Body.Paragraphs)
                    {
                        if (item.GetText().TrimStart().StartsWith("#"))
                        {
                            continue;//跳过EXCEL表格里面的编号
                        }
                        if (!item.IsListItem)
                        {
                            continue; //跳过不是多级编号的段落
                        }

                        if (item.ListFormat.ListLevel.Alignment != ListLevelAlignment.Left)
                        {
                            item.ListFormat.ListLevel.Alignment = ListLevelAlignment.Left;
                            continue;
                        }
                    }
                }

                // The flag and message are the same whether no level or many levels were changed,
                // so the result does not tell the caller that the document was edited.
                return CheckMsg.NewInstance(true, CheckRiskResult.PASS, "编号左对齐");
            }
            catch (Exception ex)
            {
                // An exception part-way through keeps the levels already set to Left and returns
                // false with ALERT.
                return CheckMsg.NewInstance(false, CheckRiskResult.ALERT, $"编号左对齐,原因:{ex.Message}");
            }
        }

        /// <summary>
        /// 优化方法
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object nodes, FormatInfo formatInfo, LayoutCollector layoutCollector, int checkProcessPercent)
        {
            return CheckMsg.NewInstance(true, CheckRiskResult.PASS, "-");
        }
        /// <summary>
        /// 描述
        /// </summary>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            string JSON = @"{""A"": ""多层列表编号应对齐到左边；"" }";
            return JObject.Parse(JSON);
        }
    }
}
