/*
 * Static helpers for format checks over an Aspose.Words document. They decide whether a document
 * type or a piece of text needs checking, place paragraphs relative to catalogs, tables inside
 * shapes and pages, and reopen source or template files. None of the static helpers keeps state
 * between calls, so their call order does not matter. FontFixEngine is the one stateful part: it
 * holds the document given to its constructor, and FormatTitie changes heading runs in that
 * document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// Run 的字体脚本（用于比较段落中混用的字体）
    /// </summary>
    public class RunScriptAttr
    {
        /// <summary>
        /// Filled from Font.NameOther by GetAllParagraphOwnerRunAttr, one instance per run.
        /// </summary>
        public string Script { get; set; }
    }

    /// <summary>
    /// 文档类型与目录区域的判断
    /// </summary>
    public static class DocHelper
    {
        /// <summary>
        /// 目录结束标记：目录域的域结束符
        /// </summary>
        public const string CatalogEndMark = "\u0015";

        /// <summary>
        /// 文档类型路径是否为要求的类型之一（要求以“;”分隔；为空时不限）
        /// </summary>
        public static bool CheckIsSpecifiedDocType(string docTypePath, string requireDocTypes)
        {
            // A blank requirement means no restriction, so any path passes, even a null one; that
            // is why this test comes first.
            if (string.IsNullOrWhiteSpace(requireDocTypes))
            {
                return true;
            }
            // Once a requirement is set, a missing path can match nothing.
            if (string.IsNullOrEmpty(docTypePath))
            {
                return false;
            }
            // Entries split on both the ASCII and the full-width semicolon, and each trimmed entry
            // is a substring test, not an exact match: requirement "A;B" accepts path "x/B/y". An
            // entry of only spaces trims to an empty string, which every non-empty path contains.
            return requireDocTypes.Split(new[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(t => docTypePath.Contains(t.Trim()));
        }

        /// <summary>
        /// Run 所在段落中各 Run 的其他字体（NameOther）
        /// </summary>
        public static List<RunScriptAttr> GetAllParagraphOwnerRunAttr(Run run)
        {
            List<RunScriptAttr> list = new List<RunScriptAttr>();
            // Only a run whose direct parent is a paragraph is handled; a null run, or one nested
            // under another node, gives an empty list.
            Paragraph paragraph = run == null ? null : run.ParentNode as Paragraph;
            if (paragraph == null)
            {
                return list;
            }
            // The given run is itself among the entries, which come one per run in paragraph
            // order.
            foreach (Run item in paragraph.Runs)
            {
                list.Add(new RunScriptAttr { Script = item.Font.NameOther });
            }
            return list;
        }

        /// <summary>
        /// 目录区域中段落之后、按“区域->样式;...”找到的第一个目录样式段落及其格式：
        /// FormatInfoKey 为该样式的知识库格式，FormatInfoValue 为其首个 Run 的字体格式，ErrorPointInfo 为两段之间的文字（以“||”分隔）。
        /// 找不到时 Key 为空。
        /// </summary>
        public static KeyValuePair<Node, Dictionary<string, object>> GetTwoRunsBetweenCatalog(string styleMap, Paragraph paragraph, Document doc, int index)
        {
            HashSet<string> styles = new HashSet<string>();
            // Each ';'-separated pair contributes the trimmed text after its first "->", and pairs
            // without an arrow are ignored. For "a->TOC 1;b->TOC 2" the target set is {"TOC 1",
            // "TOC 2"}. A null map gives an empty set, so no paragraph can match.
            foreach (string pair in (styleMap ?? "").Split(';'))
            {
                int arrow = pair.IndexOf("->", StringComparison.Ordinal);
                if (arrow >= 0)
                {
                    styles.Add(pair.Substring(arrow + 2).Trim());
                }
            }
            List<string> between = new List<string>();
            // Walks only the later siblings under the same parent, so the search stops at the end
            // of that body or cell; a null start paragraph skips the loop.
            for (Node node = paragraph == null ? null : paragraph.NextSibling; node != null; node = node.NextSibling)
            {
                Paragraph next = node as Paragraph;
                if (next == null)
                {
                    // Non-paragraph siblings such as tables are passed over and add no text to the
                    // collected gap.
                    continue;
                }
                if (!styles.Contains(next.ParagraphFormat.StyleName))
                {
                    // Paragraphs of any other style form the text lying between the two catalog
                    // entries, collected in order until a target-style paragraph appears.
                    between.Add(next.ToString(SaveFormat.Text).Trim());
                    continue;
                }
                FormatInfo formatInfo;
                // The style name keys the knowledge formats; a style not found there still counts
                // as a match, with an empty FormatInfo.
                if (!FormatInfo.KnowledgeFormats.TryGetValue(next.ParagraphFormat.StyleName, out formatInfo))
                {
                    formatInfo = new FormatInfo();
                }
                Dictionary<string, object> fontFormat = new Dictionary<string, object>();
                Run first = next.FirstRun;
                // A paragraph without runs yields an empty font dictionary. Otherwise only the
                // first run's name, size, bold and italic are read, as a string, a double and two
                // bools.
                if (first != null)
                {
                    fontFormat["FontFormat.FontName"] = first.Font.Name;
                    fontFormat["FontFormat.FontSize"] = first.Font.Size;
                    fontFormat["FontFormat.Bold"] = first.Font.Bold;
                    fontFormat["FontFormat.Italic"] = first.Font.Italic;
                }
                return new KeyValuePair<Node, Dictionary<string, object>>(next, new Dictionary<string, object>
                {
                    { "FormatInfoKey", formatInfo },
                    { "FormatInfoValue", fontFormat },
                    { "ErrorPointInfo", string.Join("||", between.Where(t => t.Length > 0)) }
                });
            }
            // With no match, both Key and Value are null.
            return default(KeyValuePair<Node, Dictionary<string, object>>);
        }
    }

    /// <summary>
    /// 格式检查中的节点判断
    /// </summary>
    public static class FormatCheck
    {
        /// <summary>
        /// 节点所在页码
        /// </summary>
        public static int GetNodePageNumber(Aspose.Words.Layout.LayoutCollector layoutCollector, Node node)
        {
            // A null node has page 0.
            if (node == null)
            {
                return 0;
            }
            // With a layout collector, the start page comes from it; without one, the page comes
            // from the document's GetPageByParagraph extension.
            return layoutCollector != null ? layoutCollector.GetStartPageIndex(node) : node.Document.GetPageByParagraph(node);
        }

        /// <summary>
        /// 段落是否在形状（文本框）里的表格中
        /// </summary>
        public static bool ParagraphInShapeTable(Paragraph paragraph)
        {
            bool inTable = false;
            // Climbs from the paragraph's parent, and a Table met before the first Shape makes the
            // answer true. Paragraph -> Cell -> Row -> Table -> Shape gives true. A shape placed
            // in a table cell, with no table inside the shape, gives false because the Shape is
            // met first.
            for (Node node = paragraph == null ? null : paragraph.ParentNode; node != null; node = node.ParentNode)
            {
                if (node.NodeType == NodeType.Table)
                {
                    inTable = true;
                }
                else if (node.NodeType == NodeType.Shape)
                {
                    return inTable;
                }
            }
            // Reaching the root without any Shape gives false, even for an ordinary table
            // paragraph.
            return false;
        }

        /// <summary>
        /// 文字是否要检查：含中文字符；allowNonChinese 时任何非空文字都要检查
        /// </summary>
        public static bool CharacterFit(string text, bool allowNonChinese)
        {
            // Blank or whitespace text never needs checking, whatever allowNonChinese says.
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            if (allowNonChinese)
            {
                return true;
            }
            // Only the CJK Unified Ideographs block U+4E00–U+9FFF counts: "ABC" is false, "A中" is
            // true, and full-width punctuation alone is false.
            return text.Any(c => c >= '\u4e00' && c <= '\u9fff');
        }
    }

    /// <summary>
    /// 按模板还原文档样式
    /// </summary>
    public static class SecondReplace
    {
        /// <summary>
        /// 模板文件名
        /// </summary>
        public const string TemplateFileName = "Template.docx";

        /// <summary>
        /// 读取目录（或文件）中的模板文档
        /// </summary>
        public static Document ReadTemplateStyleName(string path)
        {
            // A directory path gets the fixed template name appended; any other path is taken as
            // the file itself.
            string file = System.IO.Directory.Exists(path) ? System.IO.Path.Combine(path, TemplateFileName) : path;
            return new Document(file);
        }

        /// <summary>
        /// 还原：重新打开文档的原文件，得到未改动的副本
        /// </summary>
        public static Document Reduction(Document doc)
        {
            // Loads the file from disk again, so edits made only to the in-memory doc are absent
            // from the result.
            return new Document(doc.OriginalFileName);
        }
    }

    /// <summary>
    /// 标题字体整理
    /// </summary>
    public class FontFixEngine
    {
        /// <summary>
        /// The document whose heading runs FormatTitie rewrites in place.
        /// </summary>
        private readonly Document doc;

        public FontFixEngine(Document doc)
        {
            this.doc = doc;
        }

        /// <summary>
        /// 各级标题段落中 Run 的斜体改为其标题样式的设置
        /// </summary>
        public void FormatTitie()
        {
            // The deep search visits every paragraph in the node tree, including those in tables
            // and shapes.
            foreach (Paragraph paragraph in doc.GetChildNodes(NodeType.Paragraph, true).OfType<Paragraph>())
            {
                StyleIdentifier style = paragraph.ParagraphFormat.StyleIdentifier;
                // Heading1 through Heading9 form one contiguous StyleIdentifier range, so a single
                // range test picks all nine levels; other paragraphs are left alone.
                if (style < StyleIdentifier.Heading1 || style > StyleIdentifier.Heading9)
                {
                    continue;
                }
                // The style is looked up by name; when the collection gives null, the paragraph is
                // skipped.
                Style titleStyle = doc.Styles[paragraph.ParagraphFormat.StyleName];
                if (titleStyle == null)
                {
                    continue;
                }
                foreach (Run run in paragraph.Runs)
                {
                    // Only italic is copied from the style. A heading run set italic by hand loses
                    // it when its style is not italic, and all other font settings stay as they
                    // were.
                    run.Font.Italic = titleStyle.Font.Italic;
                }
            }
        }
    }
}
