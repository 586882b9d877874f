/*
 * Shared steps for checking and adjusting paragraph formats against a template value.
 * TemplateValue takes the leading number from the template's unit text. BaseCheck passes that
 * value and the check mode to a caller-supplied comparison and wraps the verdict, page and detail
 * in a CheckMsg. BaseOptimize passes the value to a caller-supplied modifier after an optional
 * node filter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Bizlogic;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Service
{
    /// <summary>
    /// 段落格式检查与优化的共用流程：取模板值，交给检查点的比较或修改方法，生成结果
    /// </summary>
    public static class ParagraphCheck
    {
        /// <summary>
        /// 模板值：value_Unit 开头的数字（如 "2.5厘米" 为 2.5），没有时为 0
        /// </summary>
        public static double TemplateValue(FormatInfo info)
        {
            // The pattern needs the number at the very start: "-1字符" gives -1, while "固定值12磅" and
            // ".5" give 0.
            Match match = Regex.Match((info == null ? null : info.value_Unit) ?? "", @"^\s*-?\d+(\.\d+)?");
            double value;
            // Parsing uses the invariant culture, so '.' is the decimal point whatever the
            // machine's locale.
            return match.Success && double.TryParse(match.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// 检查：比较方法判定段落格式与模板值（按检查方式）是否相符
        /// </summary>
        public static CheckMsg BaseCheck(string tableId, Document doc, Paragraph paragraph, FormatInfo info, LayoutCollector collector, int checkMode,
            Func<ParagraphFormat, double, int, bool> compare, object detail)
        {
            // Adapts a comparison that ignores the unit text to the four-argument form.
            return BaseCheck(tableId, doc, paragraph, info, collector, checkMode, (x, y, z, w) => compare(x, y, z), detail);
        }

        /// <summary>
        /// 检查：比较方法另得到模板的取值单位文字（value_Unit）
        /// </summary>
        public static CheckMsg BaseCheck(string tableId, Document doc, Paragraph paragraph, FormatInfo info, LayoutCollector collector, int checkMode,
            Func<ParagraphFormat, double, int, string, bool> compare, object detail)
        {
            double value = TemplateValue(info);
            // Both info and paragraph must be non-null because both are dereferenced here. A null
            // unit is passed to compare as an empty string.
            bool pass = compare(paragraph.ParagraphFormat, value, checkMode, info.value_Unit ?? "");
            // The collector supplies the layout page when present; otherwise doc must be non-null.
            int page = collector != null ? collector.GetStartPageIndex(paragraph) : doc.GetPageByParagraph(paragraph);
            return new CheckMsg(info.CheckName, info.CheckPointDomain, tableId,
                pass ? GlobalContext.CheckState.ok : GlobalContext.CheckState.error,
                new
                {
                    msg = pass ? "段落格式与模板一致" : "段落“" + paragraph.GetFirstWords() + "”的格式与模板不一致",
                    defaultValue = value,
                    page = page,
                    detail = detail
                });
        }

        /// <summary>
        /// 优化：节点符合条件时，以修改方法按模板值（按检查方式）改段落格式；values 记下改动（可为空）
        /// </summary>
        public static CheckMsg BaseOptimize(Document doc, Paragraph paragraph, FormatInfo info, LayoutCollector collector, int checkMode,
            Func<Node, bool> filter, Func<ParagraphFormat, double, int, CheckMsg> apply, Dictionary<string, object> values = null)
        {
            if (paragraph == null || (filter != null && !filter(paragraph)))
            {
                return null;
            }
            double value = TemplateValue(info);
            // A null result from apply is returned as it is. Otherwise, when values is given, the
            // original detail is nested under result next to the recorded values.
            CheckMsg msg = apply(paragraph.ParagraphFormat, value, checkMode);
            if (msg != null && values != null)
            {
                msg.detail = new { result = msg.detail, values = values };
            }
            return msg;
        }
    }
}
