// Stand-in for Aspose.Words (a paid library not used here): lists from numbering.xml and the list labels Word shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>段落的列表格式</summary>
    public class ListFormat
    {
        readonly Paragraph para;
        internal ListFormat(Paragraph para) { this.para = para; }

        /// <summary>直接格式或段落样式链上的 numPr</summary>
        internal (int numId, int ilvl) NumPr
        {
            get
            {
                int? num = null, lvl = null;
                var sources = new OpenXmlElement[] { para.PPr }.Concat(para.Doc.StyleSet.Chain(para.StyleId).Select(s => s.StyleParagraphProperties));
                foreach (var np in sources.Where(s => s != null).Select(s => s.GetFirstChild<W.NumberingProperties>()).Where(n => n != null))
                {
                    num = num ?? np.NumberingId?.Val?.Value;
                    lvl = lvl ?? np.NumberingLevelReference?.Val?.Value;
                }
                if (num == null) return (0, 0);
                if (lvl == null) lvl = para.Doc.Numbering.LevelOfStyle(num.Value, para.StyleId) ?? 0;
                return (num.Value, lvl.Value);
            }
        }

        public bool IsListItem => NumPr.numId != 0 && para.Doc.Numbering.Abstract(NumPr.numId) != null;
        public int ListId => NumPr.numId;
        /// <summary>
        /// ListId and ListLevelNumber are read-only here. In Aspose.Words, ListLevelNumber and List
        /// can also be set to move a paragraph within a list or into one.
        /// </summary>
        public int ListLevelNumber => NumPr.ilvl;
        public Lists.List List => IsListItem ? new Lists.List(para.Doc, ListId) : null;
        public Lists.ListLevel ListLevel => IsListItem ? new Lists.ListLevel(para.Doc, Level) : null;
        internal W.Level Level => IsListItem ? para.Doc.Numbering.Level(NumPr.numId, NumPr.ilvl) : null;

        /// <summary>列表编号文字</summary>
        public string ListString => IsListItem ? para.ListLabel.LabelString : null;
    }

    /// <summary>段落的列表编号</summary>
    public class ListLabel
    {
        readonly Paragraph para;
        internal ListLabel(Paragraph para) { this.para = para; }

        /// <summary>Word 显示的编号文字，如 "1.2"、"第一章"、"（三）"</summary>
        public string LabelString => para.Doc.Numbering.Label(para);

        /// <summary>编号的字体：列表级别的 rPr，然后段落标记的字体</summary>
        public Font Font => new Font(create => null, () =>
        {
            var lvl = para.ListFormat.Level;
            return new OpenXmlElement[] { lvl?.NumberingSymbolRunProperties, para.PPr?.ParagraphMarkRunProperties }
                .Concat(para.Doc.StyleSet.Chain(para.StyleId).Select(s => s.StyleRunProperties)).Append(para.Doc.StyleSet.DefaultRunProperties);
        }, para.Doc);
    }

    /// <summary>numbering.xml 与全文编号的计算</summary>
    internal class ListNumbering
    {
        readonly Document doc;
        readonly W.Numbering numbering;
        Dictionary<Paragraph, string> labels; int version = -1;

        internal ListNumbering(Document doc)
        {
            this.doc = doc;
            numbering = doc.Package.MainDocumentPart.NumberingDefinitionsPart?.Numbering;
        }

        internal W.NumberingInstance Num(int numId) => numbering?.Elements<W.NumberingInstance>().FirstOrDefault(n => n.NumberID?.Value == numId);

        internal W.AbstractNum Abstract(int numId)
        {
            var id = Num(numId)?.AbstractNumId?.Val?.Value;
            var a = numbering?.Elements<W.AbstractNum>().FirstOrDefault(x => x.AbstractNumberId?.Value == id);
            // numStyleLink：级别定义在被链接的样式所指的列表中
            var link = a?.NumberingStyleLink?.Val?.Value;
            if (link != null)
            {
                var np = doc.StyleSet.ById(link)?.El.StyleParagraphProperties?.NumberingProperties?.NumberingId?.Val?.Value;
                if (np != null && np != numId) return Abstract(np.Value);
            }
            return a;
        }

        internal W.Level Level(int numId, int ilvl)
        {
            var ov = Num(numId)?.Elements<W.LevelOverride>().FirstOrDefault(o => o.LevelIndex?.Value == ilvl)?.Level;
            return ov ?? Abstract(numId)?.Elements<W.Level>().FirstOrDefault(l => l.LevelIndex?.Value == ilvl);
        }

        /// <summary>样式经 pStyle 链接到的级别</summary>
        internal int? LevelOfStyle(int numId, string styleId)
            => Abstract(numId)?.Elements<W.Level>().FirstOrDefault(l => l.ParagraphStyleIdInLevel?.Val?.Value == styleId)?.LevelIndex?.Value;

        int Start(int numId, int ilvl)
        {
            var ov = Num(numId)?.Elements<W.LevelOverride>().FirstOrDefault(o => o.LevelIndex?.Value == ilvl)?.StartOverrideNumberingValue?.Val?.Value;
            return ov ?? Level(numId, ilvl)?.StartNumberingValue?.Val?.Value ?? 0;
        }

        internal string Label(Paragraph para)
        {
            // Labels are recomputed whenever the document's Version has changed, with no call
            // needed. Aspose.Words gives current labels only after Document.UpdateListLabels has
            // been called.
            if (labels == null || version != doc.Version) Compute();
            return labels.TryGetValue(para, out var s) ? s : "";
        }

        /// <summary>按文档顺序给正文中的每个列表段落计数</summary>
        void Compute()
        {
            labels = new Dictionary<Paragraph, string>();
            version = doc.Version;
            // 引用同一抽象列表的各个列表接着编号；某列表的起始值覆盖在它第一次出现时重新起编
            var counters = new Dictionary<object, int[]>();
            var seenNums = new HashSet<int>();
            foreach (var p in doc.AllNodes().OfType<Paragraph>())
            {
                var lf = p.ListFormat;
                if (!lf.IsListItem) continue;
                var (numId, ilvl) = lf.NumPr;
                if (ilvl < 0 || ilvl > 8) continue;
                object key = (object)Abstract(numId) ?? numId;
                if (!counters.TryGetValue(key, out var c))
                {
                    counters[key] = c = new int[9];
                    for (int i = 0; i < 9; i++) c[i] = Start(numId, i) - 1;
                }
                else if (!seenNums.Contains(numId))
                {
                    foreach (var ov in Num(numId)?.Elements<W.LevelOverride>() ?? Enumerable.Empty<W.LevelOverride>())
                        if (ov.StartOverrideNumberingValue != null && ov.LevelIndex?.Value is int i && i >= 0 && i < 9) c[i] = Start(numId, i) - 1;
                }
                seenNums.Add(numId);
                c[ilvl]++;
                for (int i = ilvl + 1; i < 9; i++)
                {
                    var restart = Level(numId, i)?.LevelRestart?.Val?.Value;
                    if (restart == null || restart > ilvl) c[i] = Start(numId, i) - 1;
                }
                var lvl = Level(numId, ilvl);
                var fmt = lvl?.NumberingFormat?.Val?.HasValue == true ? lvl.NumberingFormat.Val.InnerText : "decimal";
                var text = lvl?.LevelText?.Val?.Value ?? "";
                if (fmt == "bullet") { labels[p] = text; continue; }
                bool legal = lvl?.IsLegalNumberingStyle != null;
                var sb = new StringBuilder();
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] == '%' && i + 1 < text.Length && char.IsDigit(text[i + 1]))
                    {
                        int l = text[i + 1] - '1';
                        var lf2 = Level(numId, l);
                        var f2 = lf2?.NumberingFormat?.Val?.HasValue == true ? lf2.NumberingFormat.Val.InnerText : "decimal";
                        sb.Append(Format(Math.Max(c[Math.Max(0, l)], 0), legal && l < ilvl ? "decimal" : f2));
                        i++;
                    }
                    else sb.Append(text[i]);
                }
                labels[p] = sb.ToString();
            }
        }

        static readonly string cn = "〇一二三四五六七八九";

        /// <summary>按编号格式写出数字</summary>
        internal static string Format(int n, string fmt)
        {
            switch (fmt)
            {
                case "none": return "";
                case "decimalZero": return n < 10 ? "0" + n : n.ToString();
                case "upperRoman": return Roman(n);
                case "lowerRoman": return Roman(n).ToLowerInvariant();
                case "upperLetter": return Letter(n);
                case "lowerLetter": return Letter(n).ToLowerInvariant();
                case "chineseCounting": case "chineseCountingThousand": case "taiwaneseCounting": case "japaneseCounting": return Chinese(n, "一二三四五六七八九", "十百千");
                case "chineseLegalSimplified": return Chinese(n, "壹贰叁肆伍陆柒捌玖", "拾佰仟");
                case "ideographTraditional": return n >= 1 && n <= 10 ? "甲乙丙丁戊己庚辛壬癸"[n - 1].ToString() : n.ToString();
                case "ideographDigital": case "taiwaneseDigital": return string.Concat(n.ToString().Select(d => cn[d - '0']));
                case "decimalEnclosedCircle": case "decimalEnclosedCircleChinese": return n >= 1 && n <= 20 ? ((char)(0x2460 + n - 1)).ToString() : n.ToString();
                case "decimalEnclosedParen": return n >= 1 && n <= 20 ? ((char)(0x2474 + n - 1)).ToString() : "(" + n + ")";
                case "decimalEnclosedFullstop": return n >= 1 && n <= 20 ? ((char)(0x2488 + n - 1)).ToString() : n + ".";
                case "decimalFullWidth": case "decimalFullWidth2": return string.Concat(n.ToString().Select(d => (char)(d - '0' + 0xFF10)));
                default: return n.ToString();
            }
        }

        static string Roman(int n)
        {
            if (n <= 0) return n.ToString();
            var v = new[] { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            var s = new[] { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            var sb = new StringBuilder();
            for (int i = 0; i < v.Length; i++) while (n >= v[i]) { sb.Append(s[i]); n -= v[i]; }
            return sb.ToString();
        }

        static string Letter(int n) => n <= 0 ? n.ToString() : new string((char)('A' + (n - 1) % 26), (n - 1) / 26 + 1);

        /// <summary>中文计数：1 一，10 十，11 十一，20 二十，105 一百零五</summary>
        static string Chinese(int n, string digits, string units)
        {
            if (n <= 0) return "〇";
            if (n >= 10000) return n.ToString();
            var sb = new StringBuilder();
            int[] pow = { 1000, 100, 10, 1 };
            bool zero = false;
            for (int i = 0; i < 4; i++)
            {
                int d = n / pow[i] % 10;
                if (d == 0) { if (sb.Length > 0) zero = true; continue; }
                if (zero) { sb.Append('零'); zero = false; }
                if (!(pow[i] == 10 && d == 1 && sb.Length == 0 && units[0] == '十')) sb.Append(digits[d - 1]);
                if (i < 3) sb.Append(units[2 - i]);
            }
            return sb.ToString();
        }
    }
}

namespace Aspose.Words.Lists
{
    public enum ListLevelAlignment { Left, Center, Right }

    /// <summary>列表（numbering.xml 中的一个 num）</summary>
    public class List
    {
        readonly Document doc;
        internal List(Document doc, int id) { this.doc = doc; ListId = id; }
        public int ListId { get; }

        /// <summary>列表名：abstractNum 的 w:name，或其链接的样式名</summary>
        public string Name
        {
            get
            {
                var a = doc.Numbering.Abstract(ListId);
                var link = a?.StyleLink?.Val?.Value ?? a?.NumberingStyleLink?.Val?.Value;
                return a?.AbstractNumDefinitionName?.Val?.Value ?? doc.StyleSet.ById(link)?.Name ?? "";
            }
        }
    }

    /// <summary>文档的列表集合</summary>
    public class ListCollection
    {
        readonly Document doc;
        internal ListCollection(Document doc) { this.doc = doc; }
        /// <summary>
        /// Lookup by id is all this collection offers. Aspose.Words' ListCollection can also be
        /// counted, indexed, enumerated and added to.
        /// </summary>
        public List GetListByListId(int listId) => doc.Numbering.Abstract(listId) == null ? null : new List(doc, listId);
    }

    /// <summary>列表级别</summary>
    public class ListLevel
    {
        readonly Document doc;
        readonly W.Level el;
        internal ListLevel(Document doc, W.Level el) { this.doc = doc; this.el = el; }

        /// <summary>
        /// Alignment and ParagraphStyle are the only level properties here. Aspose.Words' ListLevel
        /// also exposes the number style, the number format, the start value and the font.
        /// </summary>
        public ListLevelAlignment Alignment
        {
            get
            {
                var v = el?.LevelJustification?.Val?.HasValue == true ? el.LevelJustification.Val.InnerText : "left";
                return v == "center" ? ListLevelAlignment.Center : v == "right" || v == "end" ? ListLevelAlignment.Right : ListLevelAlignment.Left;
            }
            set
            {
                if (el == null) return;
                var jc = el.LevelJustification ?? (el.LevelJustification = new W.LevelJustification());
                jc.Val = value == ListLevelAlignment.Center ? W.LevelJustificationValues.Center : value == ListLevelAlignment.Right ? W.LevelJustificationValues.Right : W.LevelJustificationValues.Left;
            }
        }

        /// <summary>级别链接的段落样式</summary>
        public Style ParagraphStyle => doc.StyleSet.ById(el?.ParagraphStyleIdInLevel?.Val?.Value);
    }
}
