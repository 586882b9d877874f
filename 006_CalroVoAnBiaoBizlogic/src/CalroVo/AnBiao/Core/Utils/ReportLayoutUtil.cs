/*
 * Collects every Run under a paragraph, searching all descendants rather than only direct
 * children. A null paragraph gives an empty list instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;

namespace CalroVo.AnBiao.Core.Utils
{
    /// <summary>
    /// 版面相关的节点读取
    /// </summary>
    public static class ReportLayoutUtil
    {
        /// <summary>
        /// 段落中（含域结果、超链接内）的全部 Run，按文档顺序
        /// </summary>
        public static List<Run> GetRuns(Paragraph para)
        {
            if (para == null)
            {
                return new List<Run>();
            }
            return para.GetChildNodes(NodeType.Run, true).OfType<Run>().ToList();
        }
    }
}
