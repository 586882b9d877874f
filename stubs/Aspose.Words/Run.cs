// Stand-in for Aspose.Words (a paid library not used here): runs, bookmarks and character formatting
// resolved as Word does (direct formatting, character style chain, paragraph style chain, document defaults).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>下划线类型</summary>
    public enum Underline { None, Single, Words, Double, Dotted, DotsHeavy, Thick, Dash, DashHeavy, DashLong, DashLongHeavy, DotDash, DotDashHeavy, DotDotDash, DotDotDashHeavy, Wavy, WavyHeavy, WavyDouble }

    /// <summary>边框线型</summary>
    public enum LineStyle { None, Single, Double, Dot, Dash, Other }

    /// <summary>行内节点</summary>
    public abstract class Inline : Node
    {
        public Font Font => new Font(create => El == null ? null : create ? OxUtil.Ensure<W.RunProperties>((OpenXmlCompositeElement)El) : El.GetFirstChild<W.RunProperties>(),
            () => RunChain(El?.GetFirstChild<W.RunProperties>()), Doc);

        internal IEnumerable<OpenXmlElement> RunChain(OpenXmlElement direct)
        {
            var styles = Doc.StyleSet;
            yield return direct;
            foreach (var s in styles.Chain(direct?.GetFirstChild<W.RunStyle>()?.Val?.Value)) yield return s.StyleRunProperties;
            var para = GetParentParagraph();
            if (para != null) foreach (var s in styles.Chain(para.StyleId)) yield return s.StyleRunProperties;
            yield return styles.DefaultRunProperties;
        }

        /// <summary>所在的修订（w:ins / w:del 之内）</summary>
        internal string RevisionKind;
    }

    /// <summary>文字块</summary>
    public class Run : Inline
    {
        internal string Virtual;   // 域虚节点的文本（超链接、简单域的域代码）

        public Run(DocumentBase doc, string text = "")
        {
            Doc = (Document)doc;
            El = new W.Run();
            Text = text;
        }
        internal Run(W.Run el, Document doc) { El = el; Doc = doc; }
        internal Run(string virtualText, Document doc) { Virtual = virtualText; Doc = doc; }

        public override NodeType NodeType => NodeType.Run;

        /// <summary>文字（制表符 \t，换行 \v，分页 \f，分栏 \x0e）</summary>
        public string Text
        {
            get
            {
                if (El == null) return Virtual ?? "";
                var sb = new StringBuilder();
                foreach (var c in El.ChildElements)
                {
                    switch (c)
                    {
                        case W.Text t: sb.Append(t.Text); break;
                        case W.DeletedText d: sb.Append(d.Text); break;
                        case W.FieldCode f: sb.Append(f.Text); break;
                        case W.DeletedFieldCode df: sb.Append(df.Text); break;
                        case W.TabChar _: case W.PositionalTab _: sb.Append('\t'); break;
                        case W.Break b: sb.Append(b.Type?.Value == W.BreakValues.Page ? '\f' : b.Type?.Value == W.BreakValues.Column ? '\x0e' : '\v'); break;
                        case W.CarriageReturn _: sb.Append('\v'); break;
                        case W.NoBreakHyphen _: sb.Append('\x1e'); break;
                        case W.SoftHyphen _: sb.Append('\x1f'); break;
                        case W.SymbolChar s when s.Char?.Value != null:
                            if (int.TryParse(s.Char.Value, NumberStyles.HexNumber, null, out var code)) sb.Append((char)(code >= 0xF000 ? code - 0xF000 : code));
                            break;
                    }
                }
                return sb.ToString();
            }
            set
            {
                if (El == null) { Virtual = value; return; }
                bool deleted = El.Elements<W.DeletedText>().Any();
                foreach (var c in El.ChildElements.Where(c => !(c is W.RunProperties) && !(c is W.LastRenderedPageBreak)).ToList()) c.Remove();
                var sb = new StringBuilder();
                void Flush() { if (sb.Length > 0) { El.AppendChild(deleted ? (OpenXmlElement)new W.DeletedText(sb.ToString()) { Space = SpaceProcessingModeValues.Preserve } : new W.Text(sb.ToString()) { Space = SpaceProcessingModeValues.Preserve }); sb.Clear(); } }
                foreach (var ch in value ?? "")
                {
                    if (ch == '\t') { Flush(); El.AppendChild(new W.TabChar()); }
                    else if (ch == '\v') { Flush(); El.AppendChild(new W.Break()); }
                    else if (ch == '\f') { Flush(); El.AppendChild(new W.Break { Type = W.BreakValues.Page }); }
                    else sb.Append(ch);
                }
                Flush();
                Doc?.Changed();
            }
        }

        public override string GetText() => Text;

        /// <summary>去掉首尾空白的文字</summary>
        public string TrimText() => Text.Trim();
    }

    /// <summary>书签开始</summary>
    public class BookmarkStart : Node
    {
        internal BookmarkStart(W.BookmarkStart el, Document doc) { El = el; Doc = doc; }
        public override NodeType NodeType => NodeType.BookmarkStart;
        public string Name => ((W.BookmarkStart)El).Name?.Value;
    }

    /// <summary>字符边框（w:bdr）；写入直接格式</summary>
    public class Border
    {
        readonly Font font;
        internal Border(Font font) { this.font = font; }
        W.Border El => font.Find<W.Border>();

        public LineStyle LineStyle
        {
            get
            {
                var v = El?.Val?.Value;
                if (v == null || v == W.BorderValues.None || v == W.BorderValues.Nil) return LineStyle.None;
                if (v == W.BorderValues.Single) return LineStyle.Single;
                if (v == W.BorderValues.Double) return LineStyle.Double;
                if (v == W.BorderValues.Dotted) return LineStyle.Dot;
                if (v == W.BorderValues.Dashed) return LineStyle.Dash;
                return LineStyle.Other;
            }
            set
            {
                var v = value == LineStyle.None ? W.BorderValues.None : value == LineStyle.Double ? W.BorderValues.Double
                    : value == LineStyle.Dot ? W.BorderValues.Dotted : value == LineStyle.Dash ? W.BorderValues.Dashed : W.BorderValues.Single;
                var old = El;
                font.Set(() => new W.Border { Val = v, Size = old?.Size?.Value, Color = old?.Color?.Value, Space = old?.Space?.Value });
            }
        }

        /// <summary>线宽（磅）</summary>
        public double Width
        {
            get => (El?.Size?.Value ?? 0) / 8.0;
            set
            {
                var old = El;
                font.Set(() => new W.Border { Val = old?.Val?.Value ?? W.BorderValues.None, Size = (uint)Math.Round(value * 8), Color = old?.Color?.Value, Space = old?.Space?.Value });
            }
        }
    }

    /// <summary>
    /// 字符格式。读：沿 chain（直接格式、字符样式链、段落样式链、文档默认值）取第一个有值者；
    /// 写：写到直接格式上。Range.Font 读第一个 Run、写全部 Run。
    /// </summary>
    public class Font
    {
        readonly Func<bool, OpenXmlElement> direct;
        readonly Func<IEnumerable<OpenXmlElement>> chain;
        readonly List<Font> all;
        readonly Document doc;

        internal Font(Func<bool, OpenXmlElement> direct, Func<IEnumerable<OpenXmlElement>> chain, Document doc)
        {
            this.direct = direct; this.chain = chain; this.doc = doc;
        }

        internal Font(List<Run> runs, Document doc)
        {
            this.doc = doc;
            all = runs.Select(r => r.Font).ToList();
            direct = _ => null;
            chain = () => all.Count > 0 ? all[0].chain() : new OpenXmlElement[0];
        }

        IEnumerable<OpenXmlElement> Chain => chain().Where(e => e != null);

        internal T Find<T>() where T : OpenXmlElement => Chain.Select(e => e.GetFirstChild<T>()).FirstOrDefault(x => x != null);

        internal void Set<T>(Func<T> make) where T : OpenXmlElement
        {
            if (all != null) { foreach (var f in all) f.Set(make); return; }
            var rPr = direct(true) as OpenXmlCompositeElement;
            if (rPr == null) return;
            rPr.GetFirstChild<T>()?.Remove();
            var n = make();
            if (n != null) OxUtil.Add(rPr, n);
        }

        static bool On(W.OnOffType t) => t != null && (t.Val == null || t.Val.Value);

        string FontName(Func<W.RunFonts, string> name, Func<W.RunFonts, string> theme)
        {
            foreach (var e in Chain)
            {
                var f = e.GetFirstChild<W.RunFonts>();
                if (f == null) continue;
                var th = theme(f);
                if (th != null) { var n = doc.StyleSet.ThemeFont(th); if (n != null) return n; }
                var v = name(f);
                if (v != null) return v;
            }
            return "Times New Roman";
        }

        void SetFontName(Action<W.RunFonts> set)
        {
            if (all != null) { foreach (var f in all) f.SetFontName(set); return; }
            var rPr = direct(true) as OpenXmlCompositeElement;
            if (rPr == null) return;
            var rf = rPr.GetFirstChild<W.RunFonts>();
            if (rf == null) OxUtil.Add(rPr, rf = new W.RunFonts());
            set(rf);
        }

        /// <summary>西文字体名</summary>
        public string Name
        {
            get => NameAscii;
            // Setting Name here writes the ascii, hAnsi and cs fonts but leaves eastAsia alone.
            // Aspose.Words also sets NameFarEast when Name is set. NameAscii below has no setter
            // in this stub, unlike Aspose.Words.
            set => SetFontName(f => { f.Ascii = f.HighAnsi = f.ComplexScript = value; f.AsciiTheme = null; f.HighAnsiTheme = null; f.ComplexScriptTheme = null; });
        }
        public string NameAscii => FontName(f => f.Ascii?.Value, f => f.AsciiTheme?.HasValue == true ? f.AsciiTheme.InnerText : null);
        public string NameFarEast
        {
            get => FontName(f => f.EastAsia?.Value, f => f.EastAsiaTheme?.HasValue == true ? f.EastAsiaTheme.InnerText : null);
            set => SetFontName(f => { f.EastAsia = value; f.EastAsiaTheme = null; });
        }
        public string NameOther
        {
            get => FontName(f => f.HighAnsi?.Value, f => f.HighAnsiTheme?.HasValue == true ? f.HighAnsiTheme.InnerText : null);
            set => SetFontName(f => { f.HighAnsi = value; f.HighAnsiTheme = null; });
        }
        public string FarEastName => NameFarEast;
        public string FarEastFontName => NameFarEast;
        public string AsciiFontName => NameAscii;

        /// <summary>字号（磅）</summary>
        public double Size
        {
            get { var v = Find<W.FontSize>()?.Val?.Value; return v != null && double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d / 2 : 10; }
            set => Set(() => new W.FontSize { Val = ((int)Math.Round(value * 2)).ToString(CultureInfo.InvariantCulture) });
        }

        public bool Bold { get => On(Find<W.Bold>()); set => Set(() => new W.Bold { Val = value }); }
        public bool Italic { get => On(Find<W.Italic>()); set => Set(() => new W.Italic { Val = value }); }
        /// <summary>
        /// StrikeThrough can only be read in this stub, while Aspose.Words also lets it be set.
        /// </summary>
        public bool StrikeThrough => On(Find<W.Strike>());
        public bool Shadow { get => On(Find<W.Shadow>()); set => Set(() => new W.Shadow { Val = value }); }
        /// <summary>不检查拼写语法（w:noProof）</summary>
        public bool NoProofing { get => On(Find<W.NoProof>()); set => Set(() => new W.NoProof { Val = value }); }

        /// <summary>
        /// Underline can only be read in this stub, while Aspose.Words also lets it be set. Values
        /// that do not parse as a member of the enum give Single.
        /// </summary>
        public Underline Underline
        {
            get
            {
                var u = Find<W.Underline>()?.Val;
                if (u == null || !u.HasValue) return Underline.None;
                var s = u.InnerText;
                if (s == "dottedHeavy") return Underline.DotsHeavy;
                return Enum.TryParse<Underline>(s, true, out var r) ? r : Underline.Single;
            }
        }

        /// <summary>字体颜色；auto 为 Color.Empty</summary>
        public Color Color
        {
            get
            {
                var v = Find<W.Color>()?.Val?.Value;
                return v != null && v != "auto" && int.TryParse(v, NumberStyles.HexNumber, null, out var rgb) ? Color.FromArgb(255, Color.FromArgb(rgb)) : Color.Empty;
            }
            set => Set(() => new W.Color { Val = value.IsEmpty ? "auto" : $"{value.R:X2}{value.G:X2}{value.B:X2}" });
        }

        public Border Border => new Border(this);
    }

    /// <summary>OpenXml 小工具</summary>
    internal static class OxUtil
    {
        /// <summary>按架构顺序加入子元素</summary>
        internal static void Add(OpenXmlCompositeElement parent, OpenXmlElement child)
        {
            if (!parent.AddChild(child, false)) parent.AppendChild(child);
        }

        internal static T Ensure<T>(OpenXmlCompositeElement parent) where T : OpenXmlElement, new()
        {
            var c = parent.GetFirstChild<T>();
            if (c == null) { c = new T(); if (parent is W.Run) parent.PrependChild(c); else Add(parent, c); }
            return c;
        }
    }
}
