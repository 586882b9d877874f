/*
 * Tests whether a run lies at or after the start of a named bookmark.
 */
using Aspose.Words;

namespace CalroVo.AnBiao.Bizlogic.Util
{
    /// <summary>
    /// 书签范围判断
    /// </summary>
    public static class BookMarkUtil
    {
        /// <summary>
        /// Run 是否在给定名称的书签之后（书签开始处起）；书签名为空时视为整篇文档。
        /// 只按书签开始判断：书签结束位置不在节点树中。
        /// </summary>
        public static bool IsInBookmark(Run run, string bookmarkName)
        {
            // An empty or null name means no bookmark restriction, so every run passes, even a
            // null one.
            if (string.IsNullOrEmpty(bookmarkName))
            {
                return true;
            }
            if (run == null || run.Document == null)
            {
                return false;
            }
            // Names are compared with ordinal equality and the first matching start decides; a
            // name that is not found gives false.
            foreach (Node node in run.Document.GetChildNodes(NodeType.BookmarkStart, true))
            {
                BookmarkStart bookmarkStart = node as BookmarkStart;
                if (bookmarkStart != null && bookmarkStart.Name == bookmarkName)
                {
                    // Only start positions are compared, so a run past the bookmark's end still
                    // returns true.
                    return run.Range.Start >= bookmarkStart.Range.Start;
                }
            }
            return false;
        }
    }
}
