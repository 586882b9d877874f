// Stand-in for Aspose.Words (a paid library not used here): styles from styles.xml, with their basedOn chains and document defaults.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>内置样式标识</summary>
    public enum StyleIdentifier
    {
        Normal = 0, Heading1, Heading2, Heading3, Heading4, Heading5, Heading6, Heading7, Heading8, Heading9,
        Toc1 = 19, Toc2, Toc3, Toc4, Toc5, Toc6, Toc7, Toc8, Toc9, User = 4094
    }

    /// <summary>样式</summary>
    public class Style
    {
        internal readonly W.Style El;
        readonly Document doc;
        internal Style(W.Style el, Document doc) { El = el; this.doc = doc; }

        /// <summary>显示名（内置样式如 "heading 1" 显示为 "Heading 1"）</summary>
        public string Name => StyleCollection.DisplayName(El.StyleName?.Val?.Value ?? El.StyleId?.Value);
        internal string StyleId => El.StyleId?.Value;

        public StyleIdentifier StyleIdentifier => StyleCollection.Identifier(El.StyleName?.Val?.Value);

        /// <summary>样式的字体（样式链，然后文档默认值）</summary>
        public Font Font => new Font(create => create ? (El.StyleRunProperties ?? El.AppendChild(new W.StyleRunProperties())) : El.StyleRunProperties,
            () => doc.StyleSet.Chain(StyleId).Select(s => (OpenXmlElement)s.StyleRunProperties).Append(doc.StyleSet.DefaultRunProperties), doc);

        /// <summary>样式的段落格式</summary>
        public ParagraphFormat ParagraphFormat => new ParagraphFormat(create => create ? (El.StyleParagraphProperties ?? El.AppendChild(new W.StyleParagraphProperties())) : El.StyleParagraphProperties,
            () => doc.StyleSet.Chain(StyleId).Select(s => (OpenXmlElement)s.StyleParagraphProperties).Append(doc.StyleSet.DefaultParagraphProperties), doc);

        public OutlineLevel OutlineLevel => ParagraphFormat.OutlineLevel;
    }

    /// <summary>文档的样式集合</summary>
    public class StyleCollection : IEnumerable<Style>
    {
        readonly Document doc;
        readonly Dictionary<string, Style> byId = new Dictionary<string, Style>();
        readonly List<Style> all = new List<Style>();
        internal OpenXmlElement DefaultRunProperties, DefaultParagraphProperties;
        internal string DefaultParagraphStyleId;
        readonly FontScheme fontScheme;

        // 中文 Word 界面里内置样式的名字
        static readonly Dictionary<string, string> chineseNames = new Dictionary<string, string>
        {
            { "正文", "normal" }, { "标题", "title" }, { "页眉", "header" }, { "页脚", "footer" }
        };

        internal StyleCollection(Document doc)
        {
            this.doc = doc;
            var main = doc.Package.MainDocumentPart;
            var styles = main.StyleDefinitionsPart?.Styles;
            if (styles != null)
            {
                foreach (var s in styles.Elements<W.Style>())
                {
                    var st = new Style(s, doc);
                    all.Add(st);
                    if (s.StyleId?.Value != null) byId[s.StyleId.Value] = st;
                    if (s.Type?.Value == W.StyleValues.Paragraph && s.Default?.Value == true) DefaultParagraphStyleId = s.StyleId?.Value;
                }
                DefaultRunProperties = styles.DocDefaults?.RunPropertiesDefault?.RunPropertiesBaseStyle;
                DefaultParagraphProperties = styles.DocDefaults?.ParagraphPropertiesDefault?.ParagraphPropertiesBaseStyle;
            }
            fontScheme = main.ThemePart?.Theme?.ThemeElements?.FontScheme;
        }

        /// <summary>按名字取样式（也认 styleId、别名和中文界面名）</summary>
        public Style this[string name]
        {
            get
            {
                if (name == null) return null;
                var n = name.Trim();
                if (chineseNames.TryGetValue(n, out var en)) n = en;
                else if (n.StartsWith("标题 ") || n.StartsWith("标题")) n = "heading " + n.Substring(2).Trim();
                else if (n.StartsWith("目录 ") || n.StartsWith("目录")) n = "toc " + n.Substring(2).Trim();
                // Unlike Aspose.Words, whose lookup by name or alias is case-sensitive and creates
                // a missing built-in style named in English, this stub gives null for any style
                // not in styles.xml. It also ignores case on names, tries the given text as a
                // style id, and maps Chinese UI names first, so "标题 1" becomes "heading 1" and
                // "目录2" becomes "toc 2".
                return all.FirstOrDefault(s => string.Equals(s.El.StyleName?.Val?.Value, n, StringComparison.OrdinalIgnoreCase))
                    ?? all.FirstOrDefault(s => string.Equals(s.StyleId, name, StringComparison.OrdinalIgnoreCase))
                    ?? all.FirstOrDefault(s => (s.El.Aliases?.Val?.Value ?? "").Split(',').Any(a => a.Trim() == name.Trim()));
            }
        }

        public IEnumerator<Style> GetEnumerator() => all.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => all.GetEnumerator();

        internal Style ById(string id) => id != null && byId.TryGetValue(id, out var s) ? s : null;

        /// <summary>样式本身及其 basedOn 链</summary>
        internal IEnumerable<W.Style> Chain(string styleId)
        {
            var seen = new HashSet<string>();
            var s = ById(styleId);
            while (s != null && seen.Add(s.StyleId ?? ""))
            {
                yield return s.El;
                s = ById(s.El.BasedOn?.Val?.Value);
            }
        }

        /// <summary>主题字体（minorHAnsi、majorEastAsia 等）的字体名</summary>
        internal string ThemeFont(string theme)
        {
            if (fontScheme == null || theme == null) return null;
            var f = theme.StartsWith("major") ? (OpenXmlCompositeElement)fontScheme.MajorFont : fontScheme.MinorFont;
            if (f == null) return null;
            if (theme.EndsWith("EastAsia"))
            {
                var ea = f.GetFirstChild<EastAsianFont>()?.Typeface?.Value;
                if (!string.IsNullOrEmpty(ea)) return ea;
                return f.Elements<SupplementalFont>().FirstOrDefault(x => x.Script == "Hans")?.Typeface?.Value;
            }
            if (theme.EndsWith("Bidi")) return f.GetFirstChild<ComplexScriptFont>()?.Typeface?.Value;
            return f.GetFirstChild<LatinFont>()?.Typeface?.Value;
        }

        internal static string DisplayName(string name)
        {
            if (string.IsNullOrEmpty(name) || !char.IsLower(name[0])) return name;
            if (name.StartsWith("toc ")) return "TOC " + name.Substring(4);
            return string.Join(" ", name.Split(' ').Select(w => w.Length > 0 ? char.ToUpper(w[0]) + w.Substring(1) : w));
        }

        internal static StyleIdentifier Identifier(string name)
        {
            name = (name ?? "").ToLowerInvariant();
            if (name == "normal") return StyleIdentifier.Normal;
            if (name.Length == 9 && name.StartsWith("heading ") && char.IsDigit(name[8]) && name[8] != '0') return StyleIdentifier.Heading1 + (name[8] - '1');
            if (name.Length == 5 && name.StartsWith("toc ") && char.IsDigit(name[4]) && name[4] != '0') return StyleIdentifier.Toc1 + (name[4] - '1');
            return StyleIdentifier.User;
        }
    }
}
