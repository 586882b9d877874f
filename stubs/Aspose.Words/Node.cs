// Stand-in for Aspose.Words (a paid library not used here): the node tree over DocumentFormat.OpenXml.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;

namespace Aspose.Words
{
    /// <summary>节点类型</summary>
    public enum NodeType
    {
        Any, Document, Section, Body, HeaderFooter, Table, Row, Cell, Paragraph, BookmarkStart,
        Run, FieldStart, FieldSeparator, FieldEnd, Shape, StructuredDocumentTag
    }

    /// <summary>保存格式</summary>
    public enum SaveFormat { Text }

    /// <summary>文档树的节点；El 是它在 OpenXml 中的元素（字段的虚节点为 null）</summary>
    public abstract class Node
    {
        internal OpenXmlElement El;
        internal Document Doc;
        internal CompositeNode Parent;

        public abstract NodeType NodeType { get; }
        public CompositeNode ParentNode => Parent;
        public Document Document => Doc;

        public Node NextSibling
        {
            get
            {
                if (Parent == null) return null;
                var i = Parent.Children.IndexOf(this);
                return i >= 0 && i + 1 < Parent.Children.Count ? Parent.Children[i + 1] : null;
            }
        }

        public Node PreviousSibling
        {
            get
            {
                if (Parent == null) return null;
                var i = Parent.Children.IndexOf(this);
                return i > 0 ? Parent.Children[i - 1] : null;
            }
        }

        /// <summary>含 Word 控制字符的文本（段落 \r，单元格 \a，域 \x13 \x14 \x15，分页 \f，换行 \v）</summary>
        public virtual string GetText() => "";

        public Range Range => new Range(this);

        /// <summary>包含本节点的段落（本节点是段落时为其自身）</summary>
        public Paragraph GetParentParagraph()
        {
            Node n = this;
            while (n != null && !(n is Paragraph)) n = n.Parent;
            return (Paragraph)n;
        }

        /// <summary>按保存格式取文本：Text 去掉域代码与控制字符，段落以 \r\n 结尾</summary>
        public string ToString(SaveFormat saveFormat)
        {
            // Only plain text can be produced, since SaveFormat here has only Text. Aspose.Words'
            // SaveFormat also covers Docx, Html, Pdf and other formats that ToString can render.
            var sb = new StringBuilder();
            int depth = 0; var codeDepth = new Stack<bool>();
            foreach (var n in Doc.Flatten(this))
            {
                switch (n)
                {
                    case Fields.FieldStart _: codeDepth.Push(true); break;
                    case Fields.FieldSeparator _: if (codeDepth.Count > 0) { codeDepth.Pop(); codeDepth.Push(false); } break;
                    case Fields.FieldEnd _: if (codeDepth.Count > 0) codeDepth.Pop(); break;
                    case Run r: if (!codeDepth.Contains(true)) sb.Append(r.Text.Replace('\v', '\n').Replace("\f", "").Replace("\a", "")); break;
                    case Paragraph _: if (depth++ > 0) sb.Append("\r\n"); break;
                }
            }
            if (depth > 0) sb.Append("\r\n");
            return sb.ToString();
        }
    }

    /// <summary>有子节点的节点</summary>
    public abstract class CompositeNode : Node
    {
        internal readonly List<Node> Children = new List<Node>();

        internal void Add(Node n) { n.Parent = this; n.Doc = Doc; Children.Add(n); }

        public NodeCollection ChildNodes => new NodeCollection(this, NodeType.Any, false);

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep) => new NodeCollection(this, nodeType, isDeep);

        public Node GetChild(NodeType nodeType, int index, bool isDeep)
        {
            var list = GetChildNodes(nodeType, isDeep);
            if (index < 0) index += list.Count;
            return index >= 0 && index < list.Count ? list[index] : null;
        }

        public int IndexOf(Node child) => Children.IndexOf(child);

        public override string GetText() => string.Concat(Children.Select(c => c.GetText()));

        internal IEnumerable<Node> Descendants()
        {
            foreach (var c in Children)
            {
                yield return c;
                if (c is CompositeNode cn) foreach (var d in cn.Descendants()) yield return d;
            }
        }

        /// <summary>
        /// This is internal and returns nothing. Aspose.Words exposes RemoveChild publicly and
        /// returns the removed node, so callers outside this assembly can only remove nodes through
        /// NodeCollectionBase.Clear.
        /// </summary>
        internal void RemoveChild(Node n)
        {
            if (!Children.Remove(n)) return;
            n.El?.Remove();
            n.Parent = null;
            Doc?.Changed();
        }
    }

    /// <summary>节点集合的公共部分（活的视图：每次按当前树计算）</summary>
    public abstract class NodeCollectionBase : IEnumerable
    {
        internal readonly CompositeNode Owner;
        readonly NodeType type;
        readonly bool deep;
        List<Node> cache; int version = -1;

        internal NodeCollectionBase(CompositeNode owner, NodeType type, bool deep)
        {
            Owner = owner; this.type = type; this.deep = deep;
        }

        internal List<Node> Items
        {
            get
            {
                if (Owner == null) return new List<Node>();
                int v = Owner.Doc?.Version ?? 0;
                if (cache == null || v != version)
                {
                    cache = Owner.Doc != null ? Owner.Doc.Select(Owner, type, deep, Compute) : Compute();
                    version = v;
                }
                return cache;
            }
        }

        List<Node> Compute() => (deep ? Owner.Descendants() : Owner.Children)
            .Where(n => type == NodeType.Any || n.NodeType == type).ToList();

        public int Count => Items.Count;
        public int IndexOf(Node node) => Items.IndexOf(node);

        /// <summary>第 index 个节点（负数从末尾数起），超出集合时为 null</summary>
        protected Node At(int index)
        {
            if (index < 0) index += Items.Count;
            return index >= 0 && index < Items.Count ? Items[index] : null;
        }

        /// <summary>移除集合中的全部节点</summary>
        public void Clear()
        {
            foreach (var n in Items.ToList()) n.Parent?.RemoveChild(n);
        }

        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>节点集合</summary>
    public class NodeCollection : NodeCollectionBase, IEnumerable<Node>
    {
        internal NodeCollection(CompositeNode owner, NodeType type, bool deep) : base(owner, type, deep) { }
        public Node this[int index] => At(index);
        public IEnumerator<Node> GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>某一类节点的集合</summary>
    public class NodeCollection<T> : NodeCollectionBase, IEnumerable<T> where T : Node
    {
        internal NodeCollection(CompositeNode owner, NodeType type, bool deep = false) : base(owner, type, deep) { }
        public T this[int index] => (T)At(index);
        public T[] ToArray() => Items.Cast<T>().ToArray();
        public IEnumerator<T> GetEnumerator() => Items.Cast<T>().GetEnumerator();
    }

    public class ParagraphCollection : NodeCollection<Paragraph> { internal ParagraphCollection(CompositeNode o) : base(o, NodeType.Paragraph) { } }
    public class RunCollection : NodeCollection<Run> { internal RunCollection(CompositeNode o) : base(o, NodeType.Run) { } }
    public class SectionCollection : NodeCollection<Section> { internal SectionCollection(CompositeNode o) : base(o, NodeType.Section) { } }

    /// <summary>节点所覆盖的文档范围</summary>
    public class Range
    {
        readonly Node node;
        internal Range(Node node) { this.node = node; }

        public string Text => node.GetText();
        public string GetText() => node.GetText();

        /// <summary>在整篇文档文本（GetText）中的起止位置</summary>
        public int Start => node.Doc.TextStart(node);
        public int End => Start + node.GetText().Length;

        /// <summary>范围内的全部域</summary>
        public Fields.FieldCollection Fields => new Fields.FieldCollection(Nodes().OfType<Fields.FieldStart>());

        /// <summary>范围内的修订</summary>
        public RevisionCollection Revisions => new RevisionCollection(Nodes());

        /// <summary>范围内所有文字的字体：读第一个 Run，写全部 Run</summary>
        public Font Font => new Font(Nodes().OfType<Run>().ToList(), node.Doc);

        IEnumerable<Node> Nodes() => node is CompositeNode c ? new[] { node }.Concat(c.Descendants()) : new[] { node };
    }

    /// <summary>GetText 中的控制字符</summary>
    public static class ControlChar
    {
        /// <summary>
        /// Only the line break is defined here. Aspose.Words' ControlChar also holds the paragraph,
        /// cell, page break and field characters that GetText writes.
        /// </summary>
        public const string LineBreak = "\v";
    }

    /// <summary>访问者返回的动作</summary>
    public enum VisitorAction { Continue }

    /// <summary>文档访问者</summary>
    public abstract class DocumentVisitor
    {
        /// <summary>
        /// Only this visit method exists here, and VisitorAction has only Continue. Aspose.Words'
        /// DocumentVisitor has a Visit method for each kind of node, and its VisitorAction also
        /// offers SkipThisNode and Stop.
        /// </summary>
        public virtual VisitorAction VisitFieldStart(Fields.FieldStart fieldStart) => VisitorAction.Continue;
    }
}
