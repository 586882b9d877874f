// Stand-in for Aspose.Words (a paid library not used here): page layout.
// APPROXIMATE: no package lays out pages. Page numbers are counted from the document itself: when Word
// saved w:lastRenderedPageBreak marks (its own last layout), each mark starts a page; otherwise explicit
// page breaks (w:br type="page"), page-break-before and section breaks that start a new page do.
// Page numbers start at 1. Nothing is invented for line geometry: there are no lines here, so the line
// calls yield no lines and the position calls throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Linq;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>版面中的一个矩形（磅）</summary>
    public class XYRect
    {
        public float Left, Top, Right, Bottom;
        public int m_nLineIndex, m_nPageIndex;
    }

    /// <summary>每个正文节点的起始页（近似）</summary>
    internal class PageMap
    {
        readonly Dictionary<Node, int> start = new Dictionary<Node, int>();
        internal int Count { get; }

        internal PageMap(Document doc)
        {
            bool rendered = doc.Package.MainDocumentPart.Document.Body.Descendants<W.LastRenderedPageBreak>().Any();
            int page = 1;
            bool pending = false, any = false;
            Section prevSection = null;
            foreach (var sec in doc.Sections)
            {
                if (!rendered && prevSection != null)
                {
                    var t = ((W.SectionProperties)sec.El).GetFirstChild<W.SectionType>()?.Val?.Value;
                    if (t == null || t != W.SectionMarkValues.Continuous) pending = true;
                }
                start[sec] = page + (pending ? 1 : 0);
                if (sec.Body == null) continue;
                start[sec.Body] = start[sec];
                foreach (var n in sec.Body.Descendants())
                {
                    if (!rendered && n is Paragraph p && any && p.ParagraphFormat.PageBreakBefore && !(p.Parent is Tables.Cell)) pending = true;
                    if (rendered && n is Run r && r.El != null && r.El.ChildElements.FirstOrDefault(c => !(c is W.RunProperties)) is W.LastRenderedPageBreak && any) { page++; pending = false; }
                    if (pending) { page++; pending = false; }
                    start[n] = page;
                    if (n is Run run)
                    {
                        any = true;
                        if (rendered) { if (HasInnerBreak(run)) page++; }
                        else if (run.Text.IndexOf('\f') >= 0) pending = true;
                    }
                    else if (n is Paragraph || n is Drawing.Shape) any = true;
                }
                prevSection = sec;
            }
            // 起始页取其第一个后代的页
            foreach (var c in doc.Descendants().OfType<CompositeNode>().Reverse())
            {
                var first = c.Children.FirstOrDefault(ch => start.ContainsKey(ch));
                if (first != null) start[c] = start[first];
            }
            Count = page;
        }

        /// <summary>w:lastRenderedPageBreak 不在 Run 开头时，其后的内容在下一页</summary>
        static bool HasInnerBreak(Run run) => run.El != null && run.El.ChildElements.Skip(1).Any(c => c is W.LastRenderedPageBreak && c.PreviousSibling() != null && !(c.PreviousSibling() is W.RunProperties));

        internal bool InBody(Node node) => start.ContainsKey(node);

        /// <summary>节点的起始页；页眉页脚中的节点取其节的第一页</summary>
        internal int PageOf(Node node)
        {
            if (node == null) return 0;
            if (start.TryGetValue(node, out var p)) return p;
            var s = node.Parent;
            while (s != null && !(s is Section)) s = s.Parent;
            return s != null && start.TryGetValue(s, out p) ? p : 0;
        }
    }
}

namespace Aspose.Words.Layout
{
    public enum LayoutEntityType { Page, Column, Row, Cell, Line, Span, Paragraph }

    /// <summary>版面中的一行</summary>
    public class LayoutLine
    {
        public int PageIndex { get; set; }
        public ParagraphAlignment? ParagraphAlignment { get; set; }
    }

    /// <summary>版面实体：Tag 为它对应的文档节点</summary>
    public class LayoutEntity
    {
        public Node Tag { get; internal set; }
    }

    /// <summary>一页的内容（近似：起始页为该页的段落）</summary>
    public class LayoutPage
    {
        readonly List<LayoutEntity> paragraphs;
        internal LayoutPage(List<LayoutEntity> paragraphs) { this.paragraphs = paragraphs; }

        public IEnumerable<LayoutEntity> FindChildNodes(LayoutEntityType type, bool isDeep)
            => type == LayoutEntityType.Paragraph ? paragraphs : Enumerable.Empty<LayoutEntity>();

        public void ClearCache() { }
    }

    /// <summary>节点与页的对应（近似，见文件开头）</summary>
    public class LayoutCollector
    {
        /// <summary>
        /// Nothing is laid out, either here or later. GetStartPageIndex reads PageMap, which counts
        /// pages only from breaks saved in the document. Text that Aspose.Words would flow onto a
        /// new page without any break therefore keeps the earlier page number here.
        /// </summary>
        public LayoutCollector(Document doc) { Document = doc; }
        internal Document Document;

        /// <summary>节点起始页（从 1 起）</summary>
        public int GetStartPageIndex(Node node) => Document.GetPages().PageOf(node);

        public void Clear() { Document.UpdatePageLayout(); }

        /// <summary>第 pageNumber 页（从 1 起）上开始的段落</summary>
        public LayoutPage GetContents(Document doc, int pageNumber)
        {
            var pages = doc.GetPages();
            return new LayoutPage(doc.AllNodes().OfType<Paragraph>().Where(p => pages.InBody(p) && pages.PageOf(p) == pageNumber)
                .Select(p => new LayoutEntity { Tag = p }).ToList());
        }

        // 以下为行与坐标：这里没有排版，不给出行，也不编造坐标。

        /// <summary>Run 所占各行的行号：没有排版，没有行</summary>
        public IEnumerable<int> GetRunRectStartLineIndex(Run run) => Enumerable.Empty<int>();

        /// <summary>Run 所占各行的矩形：没有排版，没有行</summary>
        public IEnumerable<XYRect> GetLineRectByRun(Run run) => Enumerable.Empty<XYRect>();

        public LayoutLine GetLineStructItemByIndex(int lineIndex) => throw new ArgumentOutOfRangeException(nameof(lineIndex), "没有排版，没有第 " + lineIndex + " 行");
        public LayoutLine GetLineInfoByIndex(int lineIndex) => throw new ArgumentOutOfRangeException(nameof(lineIndex), "没有排版，没有第 " + lineIndex + " 行");
        public XYRect GetRectOfRun(Run run) => throw NoLayout();
        public float GetStartX(Run run) => throw NoLayout();
        public float GetStartXfromRight(Run run) => throw NoLayout();
        public float GetWidthOfRun(Run run) => throw NoLayout();

        /// <summary>Run 在全文 Run 序列中的序号</summary>
        public int GetRunIndex(Run run) => Document.AllNodes().OfType<Run>().ToList().IndexOf(run);

        /// <summary>序号为 index 的 Run；没有时为 null</summary>
        public Run GetRun(int index)
        {
            var runs = Document.AllNodes().OfType<Run>().ToList();
            return index >= 0 && index < runs.Count ? runs[index] : null;
        }

        /// <summary>Run 是否加粗（按解析后的格式）</summary>
        public bool IsBold(Run run) => run != null && run.Font.Bold;

        static NotSupportedException NoLayout() => new NotSupportedException("Aspose.Words 替身没有排版：无法给出坐标");
    }
}
