/*
 * Checks Word paragraphs and table-of-contents strings. A paragraph counts as part of a TOC if a
 * TOC field starts among its direct children, or if any enclosing content control is a DocPartObj
 * from the "Table of Contents" building block gallery. A TOC string counts as an attachment entry
 * when it contains 附件.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Markup;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Bizlogic.CheckPoint;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Utils;
using System;
using System.Linq;

namespace CalroVo.AnBiao.Bizlogic
{
    public class TitleContentUtil
    {
        public bool IaHaveFieldTOCInfo(Paragraph para)
        {
            // 检查当前段落是否直接包含目录域（TOC）
            foreach (var child in para.ChildNodes)
            {
                // Only the paragraph's direct child nodes are looked at here, not nodes nested
                // deeper.
                if (child is Aspose.Words.Fields.FieldStart fieldStart)
                {
                    if (fieldStart.FieldType == Aspose.Words.Fields.FieldType.FieldTOC)
                    {
                        return true;
                    }
                }
            }

            // 检查当前段落是否属于 SDT 的子节点（适用于现代格式）
            Node parent = para.ParentNode;
            // The walk climbs every ancestor up to the document root, so a TOC content control is
            // found at any nesting depth.
            while (parent != null)
            {
                if (parent.NodeType == NodeType.StructuredDocumentTag)
                {
                    var insideStructure = (StructuredDocumentTag)parent;
                    if (insideStructure.SdtType == SdtType.DocPartObj && insideStructure.BuildingBlockGallery == "Table of Contents")
                    {
                        return true; // 找到 SDT 且类型为 DocPartObj，且属于 TOC
                    }
                }
                parent = parent.ParentNode;
            }
            return false;
        }

        /// <summary>
        /// The result depends only on whether tocStr contains 附件; docStr and pattern do not affect
        /// it.
        /// </summary>
        public bool IsFuJianMatch(string tocStr, string docStr, string pattern)
        {
            var isMatch = false;
            if (tocStr.Contains("附件"))
            {
                isMatch = true;
            }
            return isMatch;
        }
    }
}
