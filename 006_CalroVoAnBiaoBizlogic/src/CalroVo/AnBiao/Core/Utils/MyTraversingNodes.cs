/*
 * Walks a document depth-first in document order and calls an action on every node except the
 * Document root. A Skip predicate in the option prunes a node together with its whole subtree. A
 * null option or null predicate visits everything.
 */
using System;
using Aspose.Words;

namespace CalroVo.AnBiao.Core.Utils
{
    /// <summary>
    /// 文档节点遍历
    /// </summary>
    public static class MyTraversingNodes
    {
        /// <summary>
        /// 遍历选项：跳过条件（为空时遍历全部节点）
        /// </summary>
        public class TraversingOption
        {
            /// <summary>
            /// 返回 true 的节点连同其子节点都不遍历
            /// </summary>
            public Func<Node, bool> Skip { get; }

            public TraversingOption(Func<Node, bool> skip)
            {
                Skip = skip;
            }
        }

        /// <summary>
        /// 按文档顺序（先根）遍历全部节点，对每个节点执行 action
        /// </summary>
        public static void Traverse(Document doc, TraversingOption option, Action<Node> action)
        {
            if (doc == null || action == null)
            {
                return;
            }
            Visit(doc, option, action);
        }

        private static void Visit(Node node, TraversingOption option, Action<Node> action)
        {
            // Skip is tested before the action, so a skipped node never reaches the action. If
            // Skip returns true for the Document itself, nothing is visited.
            if (option != null && option.Skip != null && option.Skip(node))
            {
                return;
            }
            if (!(node is Document))
            {
                action(node);
            }
            CompositeNode composite = node as CompositeNode;
            if (composite == null)
            {
                return;
            }
            foreach (Node child in composite.GetChildNodes(NodeType.Any, false))
            {
                Visit(child, option, action);
            }
        }
    }
}
