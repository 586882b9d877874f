// Stand-in for Aspose.Words (a paid library not used here): fields (w:fldChar, w:fldSimple, w:hyperlink) with their codes and results.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;

namespace Aspose.Words.Fields
{
    public enum FieldType
    {
        /// <summary>
        /// The members here take consecutive values, so casting a FieldType to or from int gives
        /// other numbers than in Aspose.Words, whose values follow Word's own field type codes.
        /// </summary>
        FieldNone, FieldUnknown, FieldTOC, FieldToc = FieldTOC, FieldHyperlink, FieldPage, FieldNumPages, FieldSectionPages,
        FieldPageRef, FieldRef, FieldTC, FieldSeq, FieldStyleRef, FieldIf, FieldEmbed, FieldShape, FieldMergeField, FieldDate, FieldTime
    }

    /// <summary>域字符（开始、分隔、结束）；字段的虚节点（超链接、简单域）El 为 null</summary>
    public abstract class FieldChar : Inline
    {
        internal Field Field;
        public FieldType FieldType => Field?.Type ?? FieldType.FieldNone;
        public Field GetField() => Field;
    }

    public class FieldStart : FieldChar
    {
        public override NodeType NodeType => NodeType.FieldStart;
        public override string GetText() => "\x13";
    }

    public class FieldSeparator : FieldChar
    {
        public override NodeType NodeType => NodeType.FieldSeparator;
        public override string GetText() => "\x14";
    }

    public class FieldEnd : FieldChar
    {
        public override NodeType NodeType => NodeType.FieldEnd;
        public override string GetText() => "\x15";
    }

    /// <summary>域</summary>
    public class Field
    {
        internal FieldStart Start;
        internal FieldSeparator Separator;
        internal FieldEnd End;
        public FieldType Type { get; internal set; }

        /// <summary>域代码（开始与分隔之间的文字）</summary>
        public string GetFieldCode() => Text(Start, (Node)Separator ?? End, false);

        /// <summary>域结果（分隔与结束之间的文字，嵌套域只取结果）</summary>
        public string Result => Separator == null ? "" : Text(Separator, End, true);

        string Text(Node from, Node to, bool skipNestedCodes)
        {
            var all = from.Doc.AllNodes();
            int a = all.IndexOf(from), b = to == null ? all.Count : all.IndexOf(to);
            var sb = new StringBuilder();
            int code = 0;
            Paragraph para = from.GetParentParagraph();
            for (int i = a + 1; i < b && i >= 1; i++)
            {
                var n = all[i];
                if (n is Paragraph) { if (para != null) sb.Append('\r'); para = (Paragraph)n; continue; }
                if (n is FieldStart) { if (skipNestedCodes) code++; else sb.Append(n.GetText()); }
                else if (n is FieldSeparator) { if (skipNestedCodes && code > 0) code--; else sb.Append(n.GetText()); }
                else if (n is FieldEnd) { if (!skipNestedCodes) sb.Append(n.GetText()); }
                else if (n is Run r && code == 0) sb.Append(r.Text);
            }
            return sb.ToString();
        }

        /// <summary>由域代码的第一个词定类型</summary>
        internal static FieldType TypeOf(string code)
        {
            // A field code whose first word is not listed below, such as AUTHOR or FILENAME, comes
            // out as FieldUnknown here, whereas Aspose.Words has a FieldType member of its own for
            // each.
            var w = (code ?? "").Trim().Split(' ', '\t').FirstOrDefault()?.ToUpperInvariant() ?? "";
            switch (w)
            {
                case "TOC": return FieldType.FieldTOC;
                case "HYPERLINK": return FieldType.FieldHyperlink;
                case "PAGE": return FieldType.FieldPage;
                case "NUMPAGES": return FieldType.FieldNumPages;
                case "SECTIONPAGES": return FieldType.FieldSectionPages;
                case "PAGEREF": return FieldType.FieldPageRef;
                case "REF": return FieldType.FieldRef;
                case "TC": return FieldType.FieldTC;
                case "SEQ": return FieldType.FieldSeq;
                case "STYLEREF": return FieldType.FieldStyleRef;
                case "IF": return FieldType.FieldIf;
                case "EMBED": return FieldType.FieldEmbed;
                case "SHAPE": return FieldType.FieldShape;
                case "MERGEFIELD": return FieldType.FieldMergeField;
                case "DATE": return FieldType.FieldDate;
                case "TIME": return FieldType.FieldTime;
                case "": return FieldType.FieldNone;
                default: return FieldType.FieldUnknown;
            }
        }

        /// <summary>给一篇文档的全部域字符配对，建立 Field</summary>
        internal static void Link(Document doc)
        {
            var stack = new Stack<Field>();
            foreach (var n in doc.AllNodes())
            {
                switch (n)
                {
                    case FieldStart s: stack.Push(new Field { Start = s }); break;
                    case FieldSeparator sep when stack.Count > 0 && stack.Peek().Separator == null: stack.Peek().Separator = sep; break;
                    case FieldEnd e when stack.Count > 0:
                        var g = stack.Pop(); g.End = e;
                        var f = Create(TypeOf(g.GetFieldCode()));
                        f.Start = g.Start; f.Separator = g.Separator; f.End = e; f.Type = TypeOf(g.GetFieldCode());
                        f.Start.Field = f; e.Field = f; if (f.Separator != null) f.Separator.Field = f;
                        break;
                }
            }
        }

        /// <summary>
        /// Only TOC fields get a subclass here. Aspose.Words also returns its typed field classes,
        /// such as FieldHyperlink, FieldRef and FieldPage, for the other types, so a cast to one of
        /// them fails on these fields.
        /// </summary>
        internal static Field Create(FieldType type) => type == FieldType.FieldTOC ? new FieldToc() : new Field();
    }

    /// <summary>目录域</summary>
    public class FieldToc : Field { }

    /// <summary>域集合</summary>
    public class FieldCollection : IEnumerable<Field>
    {
        readonly List<Field> list;
        internal FieldCollection(IEnumerable<FieldStart> starts) { list = starts.Select(s => s.Field).Where(f => f != null).ToList(); }
        public IEnumerator<Field> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}
