using Aspose.Words;

namespace CalroVo.AnBiao.Bizlogic.Util
{
    /// <summary>
    /// 书签范围判断
    /// </summary>
    public static class BookMarkUtil
    {
        /// <summary>
        /// Run 是否在给定名称的书签范围内；书签名为空时视为整篇文档
        /// </summary>
        public static bool IsInBookmark(Run run, string bookmarkName)
        {
            if (string.IsNullOrEmpty(bookmarkName))
            {
                return true;
            }
            if (run == null || run.Document == null)
            {
                return false;
            }
            Bookmark bookmark = run.Document.Range.Bookmarks[bookmarkName];
            if (bookmark == null)
            {
                return false;
            }
            int start = bookmark.BookmarkStart.Range.Start;
            int end = bookmark.BookmarkEnd.Range.Start;
            int position = run.Range.Start;
            return position >= start && position < end;
        }
    }
}
