/*
 * Collects the paragraphs of a document in document order, searching every depth, so paragraphs
 * inside tables and shapes are included. A null document yields an empty list rather than null.
 */
using System.Collections.Generic;
using System.Linq;
using Aspose.Words;

namespace CalroVo.AnBiao.Utils
{
    /// <summary>
    /// 检查用的段落集合
    /// </summary>
    public static class checkbase
    {
        /// <summary>
        /// 文档中全部段落（含表格、文本框中的），按文档顺序
        /// </summary>
        public static List<Paragraph> GetAllParagraphs(Document doc)
        {
            if (doc == null)
            {
                return new List<Paragraph>();
            }
            // The deep GetChildNodes call searches all descendants, not only the body's direct
            // children.
            return doc.GetChildNodes(NodeType.Paragraph, true).OfType<Paragraph>().ToList();
        }
    }
}
