// Stand-in for Aspose.Words (a paid library not used here): Document loads and saves .docx through DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>文档基类</summary>
    public abstract class DocumentBase : CompositeNode
    {
        public StyleCollection Styles => ((Document)this).StyleSet;
        public Lists.ListCollection Lists => new Lists.ListCollection((Document)this);
    }

    /// <summary>Word 文档（.docx）</summary>
    public class Document : DocumentBase
    {
        internal WordprocessingDocument Package;
        MemoryStream stream;
        internal StyleCollection StyleSet;
        internal ListNumbering Numbering;
        internal int Version;
        List<Node> flat; int flatVersion = -1;
        Dictionary<Node, int> starts; int startsVersion = -1;
        internal PageMap Pages;

        public override NodeType NodeType => NodeType.Document;

        /// <summary>新建空白文档（一节一段）</summary>
        public Document()
        {
            stream = new MemoryStream();
            using (var p = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
            {
                var main = p.AddMainDocumentPart();
                main.Document = new W.Document(new W.Body(new W.Paragraph(), new W.SectionProperties()));
                main.AddNewPart<StyleDefinitionsPart>().Styles = new W.Styles();
            }
            Open();
        }

        /// <summary>打开 .docx 文件</summary>
        public Document(string fileName)
        {
            // Only .docx packages open here, because WordprocessingDocument.Open reads Open XML
            // alone; Aspose.Words also loads DOC, RTF and other formats through the same
            // constructor.
            stream = new MemoryStream();
            using (var f = File.OpenRead(fileName)) f.CopyTo(stream);
            OriginalFileName = fileName;
            Open();
        }

        void Open()
        {
            Doc = this;
            stream.Position = 0;
            Package = WordprocessingDocument.Open(stream, true);
            var main = Package.MainDocumentPart;
            foreach (var root in new OpenXmlPartRootElement[] { main.Document }
                .Concat(main.HeaderParts.Select(h => (OpenXmlPartRootElement)h.Header))
                .Concat(main.FooterParts.Select(f => (OpenXmlPartRootElement)f.Footer)))
                NodeTreeBuilder.SplitRuns(root);
            StyleSet = new StyleCollection(this);
            Numbering = new ListNumbering(this);
            NodeTreeBuilder.Build(this);
            Changed();
        }

        /// <summary>打开时的文件名</summary>
        public string OriginalFileName { get; private set; }

        public SectionCollection Sections => new SectionCollection(this);
        public Section FirstSection => Sections.Count > 0 ? Sections[0] : null;

        /// <summary>
        /// FontSettings is an empty class in this stub, so nothing set on it changes any output,
        /// unlike Aspose.Words, where it picks the font sources used for layout and rendering.
        /// </summary>
        public FontSettings FontSettings { get; set; } = new FontSettings();

        /// <summary>页数（按分页符、段前分页、分节符与 w:lastRenderedPageBreak 估算，见 Layout.cs）</summary>
        public int PageCount => GetPages().Count;

        /// <summary>重新计算分页</summary>
        public void UpdatePageLayout() { Pages = null; }

        /// <summary>段落所在页码（从 1 起）</summary>
        public int GetPageByParagraph(Node paragraph) => GetPages().PageOf(paragraph);

        /// <summary>段落是否为标题（有大纲级别）</summary>
        public bool HasTitle(Paragraph paragraph) => paragraph != null && paragraph.ParagraphFormat.OutlineLevel != OutlineLevel.BodyText;

        /// <summary>保存为 .docx</summary>
        public void Save(string fileName)
        {
            // A .docx package is always written, whatever the file name's extension, unlike
            // Aspose.Words, which chooses the output format, such as PDF or DOC, from that
            // extension.
            Package.Save();
            using (var copy = Package.Clone(fileName)) { }
        }

        public override string GetText() => string.Concat(Children.Select(c => c.GetText()));

        internal void Changed() { Version++; Pages = null; selections.Clear(); }

        readonly Dictionary<(CompositeNode, NodeType, bool), List<Node>> selections = new Dictionary<(CompositeNode, NodeType, bool), List<Node>>();

        /// <summary>GetChildNodes 的结果，在树改动前复用</summary>
        internal List<Node> Select(CompositeNode owner, NodeType type, bool deep, Func<List<Node>> compute)
        {
            var key = (owner, type, deep);
            if (!selections.TryGetValue(key, out var list)) selections[key] = list = compute();
            return list;
        }

        internal PageMap GetPages() => Pages ?? (Pages = new PageMap(this));

        /// <summary>node 及其后代，按文档顺序</summary>
        internal IEnumerable<Node> Flatten(Node node)
        {
            yield return node;
            if (node is CompositeNode c) foreach (var d in c.Descendants()) yield return d;
        }

        /// <summary>全文档节点的文档顺序列表</summary>
        internal List<Node> AllNodes()
        {
            if (flat == null || flatVersion != Version) { flat = Descendants().ToList(); flatVersion = Version; }
            return flat;
        }

        /// <summary>节点文本在 GetText() 中的起点</summary>
        internal int TextStart(Node node)
        {
            if (starts == null || startsVersion != Version)
            {
                starts = new Dictionary<Node, int>();
                int pos = 0;
                Walk(this, ref pos);
                startsVersion = Version;
            }
            return starts.TryGetValue(node, out var s) ? s : 0;
        }

        void Walk(Node n, ref int pos)
        {
            starts[n] = pos;
            if (n is CompositeNode c && !(n is Paragraph) && !(n is Tables.Cell) && !(n is Tables.Row))
                foreach (var ch in c.Children) Walk(ch, ref pos);
            else
            {
                if (n is CompositeNode cc) { int p = pos; foreach (var ch in cc.Children) Walk(ch, ref p); }
                pos += n.GetText().Length;
            }
        }
    }

    /// <summary>字体设置</summary>
    public class FontSettings { }

    /// <summary>警告回调</summary>
    public interface IWarningCallback { void Warning(WarningInfo info); }

    /// <summary>警告信息</summary>
    public class WarningInfo { }

    /// <summary>页码样式</summary>
    public enum NumberStyle { Arabic, UppercaseRoman, LowercaseRoman, UppercaseLetter, LowercaseLetter, None }

    /// <summary>文档生成器：移到节点处，Font 为该处文字的格式</summary>
    public class DocumentBuilder
    {
        readonly Document doc;
        Node current;
        public DocumentBuilder(Document doc) { this.doc = doc; }

        public void MoveTo(Node node) { current = node; }

        /// <summary>当前位置的字体（在 Run 上则为该 Run 的字体）</summary>
        public Font Font => current is Run r ? r.Font : current is Paragraph p ? p.ParagraphBreakFont : new Font(new List<Run>(), doc);
    }
}
