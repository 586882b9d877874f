/*
 * Returns the page a paragraph starts on: it uses the layout collector's start page when one is
 * given, falls back to WordHelper's document-based lookup otherwise, and gives 0 for a null
 * paragraph.
 */
using Aspose.Words;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Utils
{
    /// <summary>
    /// 版面位置
    /// </summary>
    public static class LayoutUtils
    {
        /// <summary>
        /// 段落所在页码（从 1 起）；没有排版器时按文档分页计算
        /// </summary>
        public static int GetParagraphPageIndex(Paragraph paragraph, LayoutCollector layoutCollector)
        {
            if (paragraph == null)
            {
                return 0;
            }
            if (layoutCollector != null)
            {
                return layoutCollector.GetStartPageIndex(paragraph);
            }
            return WordHelper.GetParagraphPageIndex(paragraph);
        }
    }
}
