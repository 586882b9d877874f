/*
 * Validates an outline tree built by the caller and returns each problem found as an OutlineError.
 * A recursive walk first asks each node's Type whether each child's Type may sit under it, and
 * records an InvalidHierarchy error against the parent for each child that may not. A second walk
 * gathers the integer values of all Types in the tree. Any level above the smallest one whose next
 * lower level is absent gives an OrphanedLevel error tied to the root. Hierarchy errors come
 * first, in depth-first order, then orphan errors in ascending level order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using CalroVo.AnBiao.Core.OrderModel;


using Aspose.Words;
using Aspose.Words.Lists;
using Newtonsoft.Json;
using Paragraph = Aspose.Words.Paragraph;
using ParagraphFormat = Aspose.Words.ParagraphFormat;
using System.IO.Compression;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CalroVo.AnBiao.Core;
    using CalroVo.AnBiao.Core.OrderModel;

    public class WordOutlineValidator
    {
        // 接收一个已手动创建的大纲根节点
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<OutlineError> ValidateOutline(OutlineNode root)
        {
            var errors = new List<OutlineError>();

            // 步骤1：验证结构层次
            ValidateHierarchyStructure(root, errors);

            // 步骤2：检查孤立层级
            var levels = new HashSet<int>();
            CollectLevels(root, levels);
            if (levels.Count > 0)
            {
                // Gaps are measured from the smallest level present, not from a fixed first level.
                // With levels {1, 2, 4, 5} only 4 is reported, since 3 is missing; with {2, 3}
                // nothing is reported.
                int topLevel = levels.Min();
                foreach (var level in levels.OrderBy(x => x))
                {
                    if (level > topLevel && !levels.Contains(level - 1))
                    {
                        errors.Add(new OutlineError(
                            OutlineErrorType.OrphanedLevel,
                            $"孤立层级：出现{level}层级，但缺少{level - 1}层级",
                            root));
                    }
                }
            }

            return errors;
        }

        /// <summary>
        /// 验证节点间的父子层级关系是否合法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateHierarchyStructure(OutlineNode node, List<OutlineError> errors)
        {
            // Children is enumerated with no null test, so the root and every node reached here
            // need a non-null collection; an empty one ends the recursion.
            foreach (var child in node.Children)
            {
                if (node.Type.IsValidChild(child.Type))
                {
                    continue;
                }
                errors.Add(new OutlineError(
                    OutlineErrorType.InvalidHierarchy,
                    $"非法层次结构：'{node.Type}'下不能直接包含'{child.Type}'，检查{(int)child.Type}或{(int)child.Type - 1}层级是否设置错误",
                    node));
            }

            // Recursion starts only after all of this node's children are checked, so a parent's
            // errors precede those of its descendants.
            foreach (var child in node.Children)
            {
                ValidateHierarchyStructure(child, errors);  // 递归验证子节点
            }
        }

        /// <summary>
        /// 收集大纲中出现的所有层级
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CollectLevels(OutlineNode node, HashSet<int> levels)
        {
            if (node == null)
                return;

            // The root's own Type is included, so it can be the smallest level from which gaps are
            // measured.
            levels.Add((int)node.Type);

            if (node.Children == null)
                return;

            foreach (var child in node.Children)
            {
                CollectLevels(child, levels);  // 递归收集子节点
            }
        }
    }

}
