/*
 * Sends one document-level check through the inherited formatSetting routine, using mode 0 from
 * Check and mode 1 from Optimize. Either path then advances progress for progressId by one step.
 * The config string differs by path: Check passes the one it receives, while Optimize reads the
 * checkItem of format's TocSetting, or passes null when format is null. GetFieldTOCInfo stands
 * apart from both. It collects the names of bookmarks that sit inside table-of-contents fields
 * across all section bodies and joins them with commas, returning an empty string when there are
 * none or on error.
 */
#region

using System;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;

#endregion

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    ///     图表目录正文字体检测
    /// </summary>
    [CheckMethod("Doc", "Doc", "", GlobalContext.CheckType.NONE, false)]
    public class TilteContentA0165CheckClass : CheckBase
    {
        private string SaveInfoStr;

        /// <summary>
        ///     执行检查方法
        /// </summary>
        /// <returns></returns>
        public override CheckMsg Check(string config
            , Document doc
            , object checkItem
            , FormatInfo format
            , LayoutCollector layoutCollector
            , int progressId)
        {
            // Mode 0 marks this as the check call; Optimize reaches the same routine with mode 1.
            var result = formatSetting(config, doc, checkItem, format, layoutCollector, 0, progressId);

            // Progress advances only once formatSetting has returned without throwing.
            io_Progress.DoneAStep(progressId, 1);

            return result;
        }


        /// <summary>
        ///     获取目录信息（Toc超链接的书签）
        /// </summary>
        /// <param name="doc">文档</param>
        /// <returns></returns>
        public string GetFieldTOCInfo(Document doc)
        {
            try
            {
                var infoStr = "";
                // Only the set's size limits collection; the string receives every appended name,
                // including repeats.
                var hsNames = new HashSet<string>();

                //遍历所有Section的所有子节点
                foreach (Section sec in doc.Sections)
                foreach (Paragraph para in sec.Body.Paragraphs)
                    //当前段落属于TOC域
                    if (para.GetText().Contains("TOC HYPERLINK") || para.GetText().Contains("TOC \\h"))
                        foreach (FieldStart fieldStart in para.GetChildNodes(NodeType.FieldStart, false))
                            if (fieldStart.FieldType == FieldType.FieldToc)
                            {
                                //找到两个域起始节点之间的所有子节点内容
                                var startNode = fieldStart;
                                // Searching for the end node begins at the sibling after the TOC
                                // field start and never leaves this paragraph.
                                var endNode = fieldStart.NextSibling;
                                var flag = 0;
                                while (endNode != null)
                                {
                                    if (endNode.NodeType == NodeType.FieldStart)
                                    {
                                        flag++;
                                        // flag becomes 1 at the first field start met, so only
                                        // that one can end the scan, and only when it is a
                                        // hyperlink field. Otherwise the scan runs to the
                                        // paragraph's end. Example: Run, FieldStart(hyperlink)
                                        // ends at the hyperlink start, whereas FieldStart(Ref),
                                        // FieldStart(hyperlink) runs on until endNode is null.
                                        if (((FieldStart)endNode).FieldType == FieldType.FieldHyperlink && flag <= 1)
                                            break;
                                    }

                                    endNode = endNode.NextSibling;
                                }

                                // endNode itself is excluded from the visited range; when it is
                                // null every remaining sibling is visited.
                                for (var node = startNode.NextSibling; node != endNode; node = node.NextSibling)
                                    if (node.NodeType == NodeType.BookmarkStart)
                                    {
                                        var book = (BookmarkStart)node;
                                        if (book != null)
                                        {
                                            // Testing the count before adding lets up to 11
                                            // distinct names in; once 11 are held, further names
                                            // are dropped, while an already-seen name can still be
                                            // appended before that point.
                                            if (hsNames.Count <= 10)
                                            {
                                                hsNames.Add(book.Name);
                                                infoStr = infoStr + ", " + book.Name;
                                            }
                                        }
                                    }
                            }

                // The first two characters are the leading ", ", so ", x, y" is returned as "x,
                // y".
                if (!string.IsNullOrEmpty(infoStr))
                    return infoStr.Substring(2);

                return "";
            }
            catch (Exception)
            {
                // ignored
            }

            // Only a caught exception reaches here, yielding the same empty string as a document
            // without matching bookmarks.
            return "";
        }

        /// <summary>
        ///     执行优化方法
        /// </summary>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc
            , object checkItem
            , FormatInfo format
            , LayoutCollector layoutCollector
            , int progressId)
        {
            // default(FormatInfo) is null for this reference type, so newFormat is null exactly
            // when format is null.
            var newFormat = format != null ? format : default(FormatInfo);

            // The null-conditional yields a null config when format is null, and formatSetting
            // gets the original format object together with mode 1.
            var result = formatSetting(newFormat?.TocSetting.checkItem, doc, checkItem, format, layoutCollector, 1,
                progressId);

            io_Progress.DoneAStep(progressId, 1);

            return result;
        }


        public override object GetCheckDetail(FormatInfo format)
        {
            // Each call returns a fresh empty object regardless of format.
            return new object();
        }
    }
}
