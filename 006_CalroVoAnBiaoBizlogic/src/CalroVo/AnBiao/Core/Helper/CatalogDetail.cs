/*
 * Names and holds catalog check details: constants for handled items and their error labels,
 * detail records, display content pieces, and a text table keyed by code. A final step gives
 * content pieces bookmarks. The text table and the detail format are static, so every caller reads
 * and writes the same ones.
 */
using System.Collections.Generic;
using System.Linq;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Core.Helper
{
    /// <summary>
    /// 目录检查的处理项
    /// </summary>
    public static class 处理项详细
    {
        public const string 目录字符字号 = "目录字符字号";
        public const string 目录字符阴影 = "目录字符阴影";
    }

    /// <summary>
    /// 目录检查的错误属性
    /// </summary>
    public static class 错误属性
    {
        public const string 目录字符字号 = "目录字符字号错误";
        public const string 目录字符阴影 = "目录字符阴影错误";
    }

    /// <summary>
    /// 检查明细：处理项与其修改说明
    /// </summary>
    public class Detail
    {
        public string 处理项 { get; set; }
        /// <summary>
        /// The content_ describing the change for this item; null until assigned.
        /// </summary>
        public content_ 处理项求改 { get; set; }

        public Detail(string item)
        {
            处理项 = item;
        }
    }

    /// <summary>
    /// 检查明细中的一行
    /// </summary>
    public class Detail_item
    {
        public string Text { get; set; }

        public Detail_item(string text)
        {
            Text = text;
        }
    }

    /// <summary>
    /// 展示内容中的一段：文字、取值与书签
    /// </summary>
    public class content_
    {
        public string text { get; set; }
        public object value { get; set; }
        /// <summary>
        /// Anchor name for the piece: GetByCode puts the code here, and Create根据规则生成HandlItemClass
        /// fills empty ones.
        /// </summary>
        public string bookmark { get; set; }

        public content_(string text, object value = null, string bookmark = null)
        {
            this.text = text;
            this.value = value;
            this.bookmark = bookmark;
        }
    }

    /// <summary>
    /// 展示模型
    /// </summary>
    public class view_model
    {
        public List<content_> content { get; set; }
    }

    /// <summary>
    /// 多语言文本：编码 -> 文本
    /// </summary>
    public class language_model
    {
        /// <summary>
        /// 文本表
        /// </summary>
        public static Dictionary<string, string> Texts { get; } = new Dictionary<string, string>();

        /// <summary>
        /// 按编码取文本；没有该编码时用 format 给出的文本
        /// </summary>
        public content_ GetByCode(string code, string format = null)
        {
            // The static Texts table is shared by all instances and only read here.
            string text;
            if (code == null || !Texts.TryGetValue(code, out text))
            {
                // A null code, or one missing from the table, falls back to format and then to the
                // code. With an empty table, GetByCode("E1", "x") gives text "x" and
                // GetByCode("E1") gives "E1".
                text = format ?? code;
            }
            // The code becomes the bookmark, so even a fallback text keeps its code.
            return new content_(text, null, code);
        }
    }

    /// <summary>
    /// 展示内容的整理
    /// </summary>
    public static class ContentExtends
    {
        /// <summary>
        /// 按规则生成处理项：去掉空项，书签为空的项依次编号为 content_N
        /// </summary>
        public static List<content_> Create根据规则生成HandlItemClass(this List<content_> contents)
        {
            // Nulls are dropped first, so numbering follows positions in the filtered list. The
            // returned list is new, but it holds the same content_ objects, which are changed in
            // place. contents itself must not be null.
            List<content_> list = contents.Where(c => c != null).ToList();
            for (int i = 0; i < list.Count; i++)
            {
                if (string.IsNullOrEmpty(list[i].bookmark))
                {
                    // Example: [A with bookmark "k", null, B without one] gives [A, B], with
                    // B.bookmark set to "content_1".
                    list[i].bookmark = "content_" + i;
                }
            }
            return list;
        }
    }

    /// <summary>
    /// 目录检查的共用格式
    /// </summary>
    public static class LacalVariable
    {
        /// <summary>
        /// 当前检查的格式（目录要求）
        /// </summary>
        public static FormatInfo detailFormatInfo { get; set; } = new FormatInfo();
    }
}
