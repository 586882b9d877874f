/*
 * Data holders for heading analysis, grouped per file: each heading's text, numbering, level,
 * paragraph and page span. DocCheckContext keeps file data separately for each thread.
 * DocFormatHelper.Instance keeps one dictionary shared by all threads, keyed by file path.
 */
using System.Collections.Generic;
using Aspose.Words;

namespace CalroVo.AnBiao.Core.Common
{
    /// <summary>
    /// 一个标题：文字、编号、级别、所在段落与页码范围
    /// </summary>
    public class TitleFormatOC
    {
        public string text { get; set; }
        /// <summary>
        /// 编号文字
        /// </summary>
        public string OrderNumText { get; set; }
        public OutlineLevel outLineLevel { get; set; }
        public Paragraph ownerPara { get; set; }
        /// <summary>
        /// 段落在正文中的序号
        /// </summary>
        public int sourceParaIndex { get; set; }
        /// <summary>
        /// 是否为合并到上一行的标题
        /// </summary>
        public bool isMergeRow { get; set; }
        public int curStartPageNum { get; set; }
        public int curEndPageNum { get; set; }
    }

    /// <summary>
    /// 标题层级数据：标题与其父级编号
    /// </summary>
    public class TitleLevelData
    {
        public TitleFormatOC curTitleFormatOC { get; set; }
        /// <summary>
        /// 父级编号，如 "1.2"
        /// </summary>
        public string fatherIndex { get; set; }
    }

    /// <summary>
    /// 当前文件的检查数据
    /// </summary>
    public class FileCheckMsg
    {
        public string DocFilePath { get; set; }
        public List<TitleLevelData> TitleLevelDataList { get; set; } = new List<TitleLevelData>();
        public List<TitleFormatOC> TitleFormatList { get; set; } = new List<TitleFormatOC>();
    }

    /// <summary>
    /// 文档检查上下文（每个检查线程一个）
    /// </summary>
    public class DocCheckContext
    {
        /// <summary>
        /// ThreadStatic gives each thread its own copy of this field, starting as null in every
        /// thread.
        /// </summary>
        [System.ThreadStatic]
        private static DocCheckContext current;

        /// <summary>
        /// 当前线程的上下文
        /// </summary>
        public static DocCheckContext Current
        {
            // Creates a context on first read in a thread, so the getter never returns null.
            get { return current ?? (current = new DocCheckContext()); }
            // Assigning null makes the next read create a fresh context.
            set { current = value; }
        }

        /// <summary>
        /// 当前检查的文件
        /// </summary>
        public FileCheckMsg CurFileCheckMsg { get; set; } = new FileCheckMsg();
    }

    /// <summary>
    /// 各文档的标题层级数据（按文件路径）
    /// </summary>
    public class DocFormatHelper
    {
        /// <summary>
        /// A single instance for the whole program, not one per thread.
        /// </summary>
        public static DocFormatHelper Instance { get; } = new DocFormatHelper();

        /// <summary>
        /// The property always returns the same dictionary, but any caller can add or replace its
        /// entries.
        /// </summary>
        public Dictionary<string, List<TitleLevelData>> TitleLevelDataGlobeDicData { get; } = new Dictionary<string, List<TitleLevelData>>();
    }

    /// <summary>
    /// 页面上的矩形区域（磅）
    /// </summary>
    public class QBRectRange
    {
        /// <summary>
        /// 页码（从 1 起）
        /// </summary>
        public int Page { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; }
    }
}
