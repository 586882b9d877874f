/*
 * Holds one entry of a heading outline tree: its number with and without surrounding characters,
 * title, full title, level, parent and children, and position among its siblings. It also keeps
 * the Aspose document, layout collector and paragraph it was read from. Every property is a plain
 * get/set over its backing field, so callers keep the tree links consistent themselves.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 系统在生成目录（TOC）时，会自动忽略掉空的段落，不会为空的段落生成目录条目。
    /// </summary>
    public class OutlineNode
    {
        string _numberWithCharact = "";
        public string NumberWithCharact { get => _numberWithCharact; set => _numberWithCharact = value; }

        string _number = "";
        public string Number { get => _number; set => _number = value; }

        string _title = "";
        public string Title { get => _title; set => _title = value; }

        int _level = 0;
        public int Level { get => _level; set => _level = value; }

        /// <summary>
        /// Children starts as null, because nothing here creates the list, so a caller must assign
        /// one before adding child nodes.
        /// </summary>
        List<OutlineNode> _children;
        public List<OutlineNode> Children { get => _children; set => _children = value; }

        OutlineNode _pr;
        /// <summary>
        /// Setting Parent only stores the reference; it does not add this node to the parent's
        /// Children or change IndexInParent.
        /// </summary>
        public OutlineNode Parent { get => _pr; set => _pr = value; }

        int _indexInParent = 0;
        public int IndexInParent { get => _indexInParent; set => _indexInParent = value; }

        string _procedureName = "";
        public string ProcedureName { get => _procedureName; set => _procedureName = value; }

        string _tender = "";
        public string Tender { get => _tender; set => _tender = value; }

        string _fullTitle = "";
        public string FullTitle { get => _fullTitle; set => _fullTitle = value; }

        Document _doc;
        public Document Doc { get => _doc; set => _doc = value; }

        LayoutCollector _lc;
        public LayoutCollector Lc { get => _lc; set => _lc = value; }

        private Paragraph _p;
        public Paragraph Para { get => _p; set => _p = value; }
    }
}
