// Stand-in for Aspose.Words (a paid library not used here): paragraphs and paragraph formatting
// resolved as Word does (direct formatting, list level, paragraph style chain, document defaults).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public enum ParagraphAlignment { Left, Center, Right, Justify, Distributed }
    public enum LineSpacingRule { AtLeast, Exactly, Multiple }
    public enum OutlineLevel { Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8, Level9, BodyText }

    /// <summary>段落</summary>
    public class Paragraph : CompositeNode
    {
        internal Paragraph(W.Paragraph el, Document doc) { El = el; Doc = doc; }

        public override NodeType NodeType => NodeType.Paragraph;
        internal W.ParagraphProperties PPr => ((W.Paragraph)El).ParagraphProperties;

        /// <summary>段落样式 id（未指定时为默认段落样式）</summary>
        internal string StyleId => PPr?.ParagraphStyleId?.Val?.Value ?? Doc.StyleSet.DefaultParagraphStyleId;

        public override string GetText() => base.GetText() + "\r";

        public RunCollection Runs => new RunCollection(this);
        public int RunCount => Runs.Count;
        public Run FirstRun => Runs.Count > 0 ? Runs[0] : null;
        public Run GetFirstRun() => FirstRun;
        public Section ParentSection { get { var p = Parent; while (p != null && !(p is Section)) p = p.Parent; return (Section)p; } }

        public ParagraphFormat ParagraphFormat => new ParagraphFormat(
            create => create ? OxUtil.Ensure<W.ParagraphProperties>((W.Paragraph)El) : PPr, Chain, Doc);

        IEnumerable<OpenXmlElement> Chain()
        {
            yield return PPr;
            yield return ListFormat.Level?.PreviousParagraphProperties;
            foreach (var s in Doc.StyleSet.Chain(StyleId)) yield return s.StyleParagraphProperties;
            yield return Doc.StyleSet.DefaultParagraphProperties;
        }

        /// <summary>段落标记的字体</summary>
        public Font ParagraphBreakFont => new Font(
            create => create ? OxUtil.Ensure<W.ParagraphMarkRunProperties>(OxUtil.Ensure<W.ParagraphProperties>((W.Paragraph)El)) : PPr?.ParagraphMarkRunProperties,
            () => new OpenXmlElement[] { PPr?.ParagraphMarkRunProperties }.Concat(Doc.StyleSet.Chain(StyleId).Select(s => s.StyleRunProperties)).Append(Doc.StyleSet.DefaultRunProperties), Doc);

        public ListFormat ListFormat => new ListFormat(this);
        public bool IsListItem => ListFormat.IsListItem;
        public ListLabel ListLabel => new ListLabel(this);

        public ParagraphAlignment Alignment { get => ParagraphFormat.Alignment; set => ParagraphFormat.Alignment = value; }
        public double LineSpacing => ParagraphFormat.LineSpacing;

        /// <summary>w14:paraId</summary>
        public string ParagraphId => ((W.Paragraph)El).ParagraphId?.Value;

        /// <summary>去掉末尾空白（含段落标记）的文字</summary>
        public string GetTextWithoutTrailingSpaces() => GetText().TrimEnd();

        /// <summary>段落开头的文字（至多 10 个字符）</summary>
        public string GetFirstWords(int count = 10)
        {
            var t = ToString(SaveFormat.Text).Trim();
            return t.Length > count ? t.Substring(0, count) : t;
        }

        /// <summary>去掉修订中已删除文字后的段落文字</summary>
        public string RemoveTrackingText() => string.Concat(Descendants().OfType<Run>().Where(r => r.RevisionKind != "del").Select(r => r.Text));

        /// <summary>是否处于列表级别之中</summary>
        public bool IsWhithinListLevel() => ListFormat.IsListItem;

        /// <summary>段落文字是否含中文；没有文字时为 null</summary>
        public bool? HasChy()
        {
            var t = ToString(SaveFormat.Text);
            if (string.IsNullOrWhiteSpace(t)) return null;
            return t.Any(c => c >= 0x4E00 && c <= 0x9FFF || c >= 0x3400 && c <= 0x4DBF || c >= 0xF900 && c <= 0xFAFF);
        }

        /// <summary>段落中是否有带下划线的文字</summary>
        public bool HasUnderLineFont() => Runs.Any(r => r.Text.Trim().Length > 0 && r.Font.Underline != Underline.None);

        /// <summary>段落是否含 OLE 对象</summary>
        public bool HasOleObject(Document doc) => Descendants().OfType<Drawing.Shape>().Any(s => s.OleFormat != null);
    }

    /// <summary>
    /// 段落格式。读：直接格式、列表级别、段落样式链、文档默认值中第一个有值者；写：写到直接格式。
    /// 长度单位为磅（twip / 20）；字符单位为 1/100 字符的 OpenXml 值 / 100。
    /// </summary>
    public class ParagraphFormat
    {
        readonly Func<bool, OpenXmlElement> direct;
        readonly Func<IEnumerable<OpenXmlElement>> chain;
        readonly Document doc;

        internal ParagraphFormat(Func<bool, OpenXmlElement> direct, Func<IEnumerable<OpenXmlElement>> chain, Document doc)
        {
            this.direct = direct; this.chain = chain; this.doc = doc;
        }

        IEnumerable<OpenXmlElement> Chain => chain().Where(e => e != null);

        /// <summary>取第一个给出该属性的 T 元素的值</summary>
        V Get<T, V>(Func<T, V> pick, V dflt) where T : OpenXmlElement where V : class
            => Chain.Select(e => e.GetFirstChild<T>()).Where(t => t != null).Select(pick).FirstOrDefault(v => v != null) ?? dflt;

        T Own<T>() where T : OpenXmlElement, new() => OxUtil.Ensure<T>((OpenXmlCompositeElement)direct(true));

        static double Tw(string v) => v != null && double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d / 20 : 0;
        static string ToTw(double pt) => ((int)Math.Round(pt * 20)).ToString(CultureInfo.InvariantCulture);
        static bool On(W.OnOffType t) => t != null && (t.Val == null || t.Val.Value);

        public ParagraphAlignment Alignment
        {
            get
            {
                var jc = Get<W.Justification, string>(j => j.Val?.HasValue == true ? j.Val.InnerText : null, "left");
                switch (jc)
                {
                    case "center": return ParagraphAlignment.Center;
                    case "right": case "end": return ParagraphAlignment.Right;
                    case "both": return ParagraphAlignment.Justify;
                    case "distribute": return ParagraphAlignment.Distributed;
                    default: return ParagraphAlignment.Left;
                }
            }
            set
            {
                var v = value == ParagraphAlignment.Center ? W.JustificationValues.Center : value == ParagraphAlignment.Right ? W.JustificationValues.Right
                    : value == ParagraphAlignment.Justify ? W.JustificationValues.Both : value == ParagraphAlignment.Distributed ? W.JustificationValues.Distribute : W.JustificationValues.Left;
                Own<W.Justification>().Val = v;
            }
        }

        // 缩进：每个属性各自沿链查找
        string Ind(Func<W.Indentation, string> pick) => Get<W.Indentation, string>(pick, null);

        public double LeftIndent
        {
            get => Tw(Ind(i => i.Left?.Value ?? i.Start?.Value));
            set { var i = Own<W.Indentation>(); i.Left = ToTw(value); i.Start = null; i.LeftChars = null; i.StartCharacters = null; }
        }
        public double RightIndent
        {
            get => Tw(Ind(i => i.Right?.Value ?? i.End?.Value));
            set { var i = Own<W.Indentation>(); i.Right = ToTw(value); i.End = null; i.RightChars = null; i.EndCharacters = null; }
        }
        /// <summary>首行缩进（悬挂为负）</summary>
        public double FirstLineIndent
        {
            get { var v = Ind(i => i.FirstLine?.Value ?? (i.Hanging?.Value != null ? "-" + i.Hanging.Value : null)); return Tw(v); }
            set
            {
                var i = Own<W.Indentation>();
                i.FirstLineChars = null; i.HangingChars = null;
                if (value >= 0) { i.FirstLine = ToTw(value); i.Hanging = null; } else { i.Hanging = ToTw(-value); i.FirstLine = null; }
            }
        }

        /// <summary>右缩进（厘米），对称缩进时即外侧缩进；右缩进检查以厘米比较与优化它</summary>
        public double MirrorIndents { get => RightIndent / 72 * 2.54; set => RightIndent = value / 2.54 * 72; }

        /// <summary>右缩进（字符），即 CharacterUnitRightIndent；右缩进检查以字符比较与优化它</summary>
        public double MinCharsWithGrid { get => CharacterUnitRightIndent; set => CharacterUnitRightIndent = value; }

        /// <summary>
        /// MirrorIndents and MinCharsWithGrid above are numbers in this stub: the right indent in
        /// centimetres and in characters. Aspose.Words has MirrorIndents as a flag for mirrored
        /// indents.
        /// </summary>
        static double Ch(int? v) => (v ?? 0) / 100.0;
        int? IndChars(Func<W.Indentation, int?> pick) => Chain.Select(e => e.GetFirstChild<W.Indentation>()).Where(t => t != null).Select(pick).FirstOrDefault(v => v != null);

        public double CharacterUnitLeftIndent
        {
            get => Ch(IndChars(i => i.LeftChars?.Value ?? i.StartCharacters?.Value));
            set => SetLeftChars(value);
        }
        public double CharacterUnitRightIndent
        {
            get => Ch(IndChars(i => i.RightChars?.Value ?? i.EndCharacters?.Value));
            set { var i = Own<W.Indentation>(); i.RightChars = (int)Math.Round(value * 100); i.EndCharacters = null; }
        }
        public double CharacterUnitFirstLineIndent
        {
            get => Ch(IndChars(i => i.FirstLineChars?.Value ?? -i.HangingChars?.Value));
            set
            {
                var i = Own<W.Indentation>();
                if (value >= 0) { i.FirstLineChars = (int)Math.Round(value * 100); i.HangingChars = null; }
                else { i.HangingChars = (int)Math.Round(-value * 100); i.FirstLineChars = null; }
            }
        }

        /// <summary>
        /// 以字符为单位的左缩进（w:ind 的 leftChars / 100）。OpenXml 只有这一种字符单位，
        /// FarEastCharsPerLine、CharsPerLine、LeftCharsWithUnit 都读写它；设为负数即取消字符单位。
        /// </summary>
        public double FarEastCharsPerLine { get => CharacterUnitLeftIndent; set => SetLeftChars(value); }
        public double CharsPerLine { get => CharacterUnitLeftIndent; set => SetLeftChars(value); }
        public double LeftCharsWithUnit { get => CharacterUnitLeftIndent; set => SetLeftChars(value); }

        void SetLeftChars(double value)
        {
            var i = Own<W.Indentation>();
            i.LeftChars = value < 0 ? null : (Int32Value)(int)Math.Round(value * 100);
            i.StartCharacters = null;
        }

        string Sp(Func<W.SpacingBetweenLines, string> pick) => Get<W.SpacingBetweenLines, string>(pick, null);

        /// <summary>行距（磅；多倍行距时 12 为单倍）</summary>
        public double LineSpacing
        {
            get { var v = Sp(s => s.Line?.Value); return v == null ? 12 : Tw(v); }
            set => Own<W.SpacingBetweenLines>().Line = ToTw(value);
        }

        public LineSpacingRule LineSpacingRule
        {
            get
            {
                var r = Sp(s => s.LineRule?.HasValue == true ? s.LineRule.InnerText : null);
                return r == "exact" ? LineSpacingRule.Exactly : r == "atLeast" ? LineSpacingRule.AtLeast : LineSpacingRule.Multiple;
            }
            set => Own<W.SpacingBetweenLines>().LineRule = value == LineSpacingRule.Exactly ? W.LineSpacingRuleValues.Exact
                : value == LineSpacingRule.AtLeast ? W.LineSpacingRuleValues.AtLeast : W.LineSpacingRuleValues.Auto;
        }

        public double SpaceBefore
        {
            get => Tw(Sp(s => s.Before?.Value));
            set { var s = Own<W.SpacingBetweenLines>(); s.Before = ToTw(value); s.BeforeLines = null; s.BeforeAutoSpacing = null; }
        }
        public double SpaceAfter
        {
            get => Tw(Sp(s => s.After?.Value));
            set { var s = Own<W.SpacingBetweenLines>(); s.After = ToTw(value); s.AfterLines = null; s.AfterAutoSpacing = null; }
        }

        public OutlineLevel OutlineLevel
        {
            get
            {
                var v = Chain.Select(e => e.GetFirstChild<W.OutlineLevel>()?.Val?.Value).FirstOrDefault(x => x != null);
                return v == null || v < 0 || v > 8 ? OutlineLevel.BodyText : (OutlineLevel)v.Value;
            }
            set => Own<W.OutlineLevel>().Val = value == OutlineLevel.BodyText ? 9 : (int)value;
        }

        public bool PageBreakBefore
        {
            get => Chain.Select(e => e.GetFirstChild<W.PageBreakBefore>()).Where(x => x != null).Select(On).FirstOrDefault();
            set => Own<W.PageBreakBefore>().Val = value;
        }

        /// <summary>
        /// In this stub KeepTogether can only be read, while Aspose.Words also lets it be set. If
        /// no element in the chain holds w:keepLines, it gives false.
        /// </summary>
        public bool KeepTogether => Chain.Select(e => e.GetFirstChild<W.KeepLines>()).Where(x => x != null).Select(On).FirstOrDefault();

        W.Style OwnStyle()
        {
            var id = direct(false)?.GetFirstChild<W.ParagraphStyleId>()?.Val?.Value;
            if (id == null && direct(false) is W.ParagraphProperties) id = doc.StyleSet.DefaultParagraphStyleId;
            return doc.StyleSet.ById(id)?.El ?? (direct(false)?.Parent as W.Style);
        }

        /// <summary>段落样式的显示名</summary>
        public string StyleName { get { var s = OwnStyle(); return s == null ? "Normal" : StyleCollection.DisplayName(s.StyleName?.Val?.Value ?? s.StyleId?.Value); } }

        /// <summary>
        /// In this stub StyleName above and StyleIdentifier can only be read, while Aspose.Words
        /// lets a paragraph's style be set through either of them.
        /// </summary>
        public StyleIdentifier StyleIdentifier => StyleCollection.Identifier(OwnStyle()?.StyleName?.Val?.Value ?? "Normal");
    }
}
