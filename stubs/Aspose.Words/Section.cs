// Stand-in for Aspose.Words (a paid library not used here): sections, bodies, headers and footers, tables, content controls, revisions.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public enum HeaderFooterType { HeaderEven, HeaderPrimary, FooterEven, FooterPrimary, HeaderFirst, FooterFirst }

    /// <summary>节（El 为其 w:sectPr）</summary>
    public class Section : CompositeNode
    {
        internal Section(W.SectionProperties el, Document doc) { El = el; Doc = doc; }
        public override NodeType NodeType => NodeType.Section;
        public Body Body => Children.OfType<Body>().FirstOrDefault();
        public HeaderFooterCollection HeadersFooters => new HeaderFooterCollection(this);
    }

    /// <summary>文字流（正文、页眉页脚）</summary>
    public abstract class Story : CompositeNode
    {
        public ParagraphCollection Paragraphs => new ParagraphCollection(this);
    }

    /// <summary>节的正文（El 为 w:body，子节点为其中属于本节的块）</summary>
    public class Body : Story
    {
        internal Body(Document doc) { Doc = doc; }
        public override NodeType NodeType => NodeType.Body;
    }

    /// <summary>页眉或页脚</summary>
    public class HeaderFooter : Story
    {
        internal HeaderFooter(OpenXmlPartRootElement el, HeaderFooterType type, Document doc) { El = el; Doc = doc; HeaderFooterType = type; }
        public override NodeType NodeType => NodeType.HeaderFooter;
        internal HeaderFooterType HeaderFooterType { get; }
    }

    /// <summary>节的页眉页脚集合</summary>
    public class HeaderFooterCollection : NodeCollection<HeaderFooter>
    {
        internal HeaderFooterCollection(Section s) : base(s, NodeType.HeaderFooter) { }
        public HeaderFooter this[HeaderFooterType type] => this.FirstOrDefault(h => h.HeaderFooterType == type);
    }

    /// <summary>修订</summary>
    public class Revision
    {
        internal Revision(Node node, string kind) { ParentNode = node; RevisionKind = kind; }
        /// <summary>
        /// This stub's Revision holds only an internal node and a kind string ("format" for
        /// property changes), while Aspose.Words' Revision exposes ParentNode publicly along with
        /// RevisionType, Author, DateTime, Accept and Reject.
        /// </summary>
        internal Node ParentNode { get; }
        internal string RevisionKind { get; }
    }

    /// <summary>修订集合：w:ins、w:del 中的文字，以及 rPrChange、pPrChange 格式修订</summary>
    public class RevisionCollection : IEnumerable<Revision>
    {
        readonly List<Revision> list = new List<Revision>();
        internal RevisionCollection(IEnumerable<Node> nodes)
        {
            foreach (var n in nodes)
            {
                if (n is Inline i && i.RevisionKind != null && i.El != null)
                    list.Add(new Revision(n, i.RevisionKind));
                var change = n is Run r ? (OpenXmlElement)r.El?.GetFirstChild<W.RunProperties>()?.GetFirstChild<W.RunPropertiesChange>()
                    : n is Paragraph p ? (OpenXmlElement)p.PPr?.GetFirstChild<W.ParagraphPropertiesChange>() ?? p.PPr?.ParagraphMarkRunProperties?.GetFirstChild<W.Inserted>() ?? (OpenXmlElement)p.PPr?.ParagraphMarkRunProperties?.GetFirstChild<W.Deleted>() : null;
                if (change != null) list.Add(new Revision(n, "format"));
            }
        }
        /// <summary>
        /// This collection can only be enumerated, unlike Aspose.Words' RevisionCollection, which
        /// also has Count, an indexer, AcceptAll and RejectAll.
        /// </summary>
        public IEnumerator<Revision> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}

namespace Aspose.Words.Tables
{
    /// <summary>表格</summary>
    public class Table : CompositeNode
    {
        internal Table(W.Table el, Document doc) { El = el; Doc = doc; }
        public override NodeType NodeType => NodeType.Table;
        public RowCollection Rows => new RowCollection(this);
    }

    /// <summary>表格行</summary>
    public class Row : CompositeNode
    {
        internal Row(W.TableRow el, Document doc) { El = el; Doc = doc; }
        public override NodeType NodeType => NodeType.Row;
        public CellCollection Cells => new CellCollection(this);
        public override string GetText() => base.GetText() + "\a";
    }

    /// <summary>单元格</summary>
    public class Cell : CompositeNode
    {
        internal Cell(W.TableCell el, Document doc) { El = el; Doc = doc; }
        public override NodeType NodeType => NodeType.Cell;
        public ParagraphCollection Paragraphs => new ParagraphCollection(this);

        /// <summary>单元格文字：末段的段落标记为单元格结束符 \a</summary>
        public override string GetText()
        {
            var t = base.GetText();
            return t.EndsWith("\r") ? t.Substring(0, t.Length - 1) + "\a" : t + "\a";
        }
    }

    public class RowCollection : NodeCollection<Row> { internal RowCollection(CompositeNode o) : base(o, NodeType.Row) { } }
    public class CellCollection : NodeCollection<Cell> { internal CellCollection(CompositeNode o) : base(o, NodeType.Cell) { } }
}

namespace Aspose.Words.Markup
{
    public enum SdtType { None, RichText, PlainText, DocPartObj, Toc, DropDownList, ComboBox, Date, Picture, Checkbox, Group }

    /// <summary>内容控件（块级或行内）</summary>
    public class StructuredDocumentTag : CompositeNode
    {
        internal StructuredDocumentTag(OpenXmlCompositeElement el, Document doc) { El = el; Doc = doc; }
        public override NodeType NodeType => NodeType.StructuredDocumentTag;
        OpenXmlElement Pr => El.GetFirstChild<W.SdtProperties>();

        /// <summary>控件类型；文档部件库为 "Table of Contents" 的 docPartObj 是目录（Toc）</summary>
        public SdtType SdtType
        {
            get
            {
                var pr = Pr;
                if (pr == null) return SdtType.RichText;
                if (pr.GetFirstChild<W.SdtContentDocPartObject>() != null)
                    return SdtType.DocPartObj;
                if (pr.GetFirstChild<W.SdtContentText>() != null) return SdtType.PlainText;
                if (pr.GetFirstChild<W.SdtContentDropDownList>() != null) return SdtType.DropDownList;
                if (pr.GetFirstChild<W.SdtContentComboBox>() != null) return SdtType.ComboBox;
                if (pr.GetFirstChild<W.SdtContentDate>() != null) return SdtType.Date;
                if (pr.GetFirstChild<W.SdtContentPicture>() != null) return SdtType.Picture;
                if (pr.GetFirstChild<W.SdtContentGroup>() != null) return SdtType.Group;
                if (pr.Elements().Any(e => e.LocalName == "checkbox")) return SdtType.Checkbox;
                return SdtType.RichText;
            }
        }

        /// <summary>文档部件库名，如 "Table of Contents"</summary>
        public string BuildingBlockGallery => Pr?.GetFirstChild<W.SdtContentDocPartObject>()?.DocPartGallery?.Val?.Value
            ?? Pr?.GetFirstChild<W.SdtContentDocPartList>()?.DocPartGallery?.Val?.Value ?? "";
    }
}
