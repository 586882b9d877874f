/*
 * Runs one document-level check through the inherited formatSetting routine: Check calls it with
 * mode 0 and Optimize with mode 1. Either call then records one progress step for progressId.
 * Check passes its config string through unchanged. Optimize instead passes the checkItem from
 * format's TocSetting, or null when format is null. GetFieldTOCInfo is a standalone helper that
 * walks the body paragraphs of every section and returns a comma-separated list of bookmark names
 * found inside table-of-contents fields, or an empty string.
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
    ///     目录正文字体检测
    /// </summary>
    [CheckMethod("Doc", "Doc", "", GlobalContext.CheckType.NONE, false)]
    public class TilteContentA0164CheckClass : CheckBase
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
            // Mode 0 is the only difference from the Optimize call apart from where the config
            // string comes from, so both entry points share one implementation.
            var result = formatSetting(config, doc, checkItem, format, layoutCollector, 0, progressId);

            // The step is counted only after formatSetting returns; if it throws, no step is
            // recorded for progressId.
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
                // The set tracks distinct bookmark names for the size cap, while infoStr gets ", "
                // plus a name for every append.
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
                                // The scan for the end node starts at the sibling right after the
                                // TOC field start and stays within the same paragraph.
                                var endNode = fieldStart.NextSibling;
                                var flag = 0;
                                while (endNode != null)
                                {
                                    if (endNode.NodeType == NodeType.FieldStart)
                                    {
                                        flag++;
                                        // Because flag counts every field start met, only the
                                        // first one can stop the scan, and only if it is a
                                        // hyperlink field. Example: Run, FieldStart(hyperlink)
                                        // stops at that start, but FieldStart(PageRef), Run,
                                        // FieldStart(hyperlink) scans on until endNode is null.
                                        if (((FieldStart)endNode).FieldType == FieldType.FieldHyperlink && flag <= 1)
                                            break;
                                    }

                                    endNode = endNode.NextSibling;
                                }

                                // Nodes from just after the TOC start up to, but not including,
                                // endNode are visited; with endNode null, the loop covers the rest
                                // of the paragraph.
                                for (var node = startNode.NextSibling; node != endNode; node = node.NextSibling)
                                    if (node.NodeType == NodeType.BookmarkStart)
                                    {
                                        var book = (BookmarkStart)node;
                                        if (book != null)
                                        {
                                            // The cap is tested before adding, so up to 11
                                            // distinct names enter the set; a repeated name does
                                            // not grow the set but is still appended, so
                                            // duplicates can appear in the result.
                                            if (hsNames.Count <= 10)
                                            {
                                                hsNames.Add(book.Name);
                                                infoStr += ", " + book.Name;
                                            }
                                        }
                                    }
                            }

                // Substring(2) drops the leading separator, so ", a, b" becomes "a, b".
                if (!string.IsNullOrEmpty(infoStr))
                    return infoStr.Substring(2);

                return "";
            }
            catch (Exception)
            {
                // ignored
            }

            // Reached only after a caught exception, so any failure reads the same as finding no
            // bookmarks.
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
            // FormatInfo is a reference type, since the null-conditional below is applied to it,
            // so default(FormatInfo) is null and newFormat is null exactly when format is.
            var newFormat = format != null ? format : default(FormatInfo);

            // With a null format the config argument becomes null instead of throwing;
            // formatSetting still receives the original format, not newFormat.
            var result = formatSetting(newFormat?.TocSetting.checkItem, doc, checkItem, format, layoutCollector, 1,
                progressId);

            io_Progress.DoneAStep(progressId, 1);

            return result;
        }


        public override object GetCheckDetail(FormatInfo format)
        {
            // A new empty object is returned on every call; format is not read.
            return new object();
        }
    }
}
