/*
 * Splits a paragraph into approximate lines by walking its direct child nodes and starting a new
 * line after each run whose text ends in a manual line break. LineBox picks the paragraph and
 * whether only the first line is wanted. GetLines produces Line objects that hold each line's
 * starting character position and its nodes. LoadRuns must be called before lineRuns holds
 * anything.
 */
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;

namespace CalroVo.AnBiao.Core.Utils
{
    /// <summary>
    /// 段落按行的划分。没有排版引擎，行以段落中的手动换行符（软回车）为界，
    /// 是实际排版行的近似。
    /// </summary>
    public static class LineNumUtil
    {
        /// <summary>
        /// 取行的范围：一个段落，或段落中的 Run
        /// </summary>
        public class LineBox
        {
            public Paragraph Paragraph { get; set; }
            /// <summary>
            /// 是否按 Run 取行（此时只取第一行）
            /// </summary>
            public bool RunLevel { get; set; }
        }

        /// <summary>
        /// 一行：起始字符位置与行中的节点
        /// </summary>
        public class Line
        {
            /// <summary>
            /// 行首在文档中的字符位置
            /// </summary>
            public int lineStart { get; set; }

            /// <summary>
            /// 行中的节点（LoadRuns 之后可用）
            /// </summary>
            public List<Node> lineRuns { get; set; } = new List<Node>();

            /// <summary>
            /// GetLines fills this list. lineRuns stays empty until LoadRuns copies it into a new
            /// list, and later changes to either list do not affect the other.
            /// </summary>
            internal List<Node> Nodes = new List<Node>();

            /// <summary>
            /// 载入行中的节点
            /// </summary>
            public void LoadRuns()
            {
                lineRuns = new List<Node>(Nodes);
            }
        }

        /// <summary>
        /// 以段落为范围
        /// </summary>
        public static LineBox GetParagraphBox(Paragraph para)
        {
            return new LineBox { Paragraph = para, RunLevel = false };
        }

        /// <summary>
        /// 以段落中的 Run 为范围
        /// </summary>
        public static LineBox GetRunBox(Paragraph para)
        {
            return new LineBox { Paragraph = para, RunLevel = true };
        }

        /// <summary>
        /// 取范围内的各行；block 为 false 时整段作为一行
        /// </summary>
        public static List<Line> GetLines(LineBox box, Document doc, bool block = true)
        {
            List<Line> lines = new List<Line>();
            if (box == null || box.Paragraph == null)
            {
                return lines;
            }
            // Positions count characters from the paragraph's range start and grow by each node's
            // text length, so lineStart is an offset in the document text, not a line count.
            int position = box.Paragraph.Range.Start;
            Line line = new Line { lineStart = position };
            lines.Add(line);
            foreach (Node node in box.Paragraph.GetChildNodes(NodeType.Any, false))
            {
                line.Nodes.Add(node);
                string text = node.GetText();
                position += text.Length;
                // Only a run whose text ends with the break starts a new line; a break in the
                // middle of a run, or in a non-run node, does not. Example: with start 100, a run
                // "ab" plus a break followed by a run "cd" gives lines starting at 100 and 103.
                if (block && node is Run && text.EndsWith(ControlChar.LineBreak))
                {
                    line = new Line { lineStart = position };
                    lines.Add(line);
                }
            }
            // A break at the very end of the paragraph would leave an empty trailing line, so that
            // line is dropped. At least one line always remains for a non-null paragraph.
            if (lines.Count > 1 && lines.Last().Nodes.Count == 0)
            {
                lines.RemoveAt(lines.Count - 1);
            }
            if (box.RunLevel)
            {
                return lines.Take(1).ToList();
            }
            return lines;
        }
    }
}
