/*
 * Represents one heading of a parsed outline as a tree node. It holds the heading's numbering
 * text, title and level, links to its parent and children, and the Aspose document, layout
 * collector and paragraph it came from, so later checks can find it again.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Core.OrderModel
{
    public class OutlineNode
    {
        string numberWithCharact;
        string number;
        string title;
        int level;
        /// <summary>
        /// Null until a caller assigns a list, because nothing here creates one.
        /// </summary>
        List<OutlineNode> children;
        OutlineNode parent;
        /// <summary>
        /// Starts at 0 until a caller sets it.
        /// </summary>
        int indexInParent = 0;
        bool isNumMatch = false;
        string fullTitle;
        Document doc;
        /// <summary>
        /// An Aspose LayoutCollector can report the page a node is laid out on.
        /// </summary>
        LayoutCollector lc;
        Paragraph para;

        public string NumberWithCharact { get => numberWithCharact; set => numberWithCharact = value; }
        public string Number { get => number; set => number = value; }
        public string Title { get => title; set => title = value; }
        public int Level { get => level; set => level = value; }
        public List<OutlineNode> Children { get => children; set => children=value; }
        public OutlineNode Parent { get => parent; set => parent = value; }
        public int IndexInParent { get => indexInParent; set => indexInParent = value; }
        public bool IsNumMatch { get => isNumMatch; set => isNumMatch = value; }
        public string FullTitle { get => fullTitle; set => fullTitle= value;  }
        public Document Doc { get => doc; set => doc = value; }
        public LayoutCollector Lc { get => lc; set => lc = value; }
        public Paragraph Para { get => para; set => para = value; }

        
    }
}
