/*
 * Feeds a check to the inherited formatSetting routine: Check supplies mode 0 and Optimize
 * supplies mode 1, and each records one progress step for progressId afterwards. Without a
 * FormatInfo argument, both fall back to the shared FormatInfo stored in
 * BeginThread.checkFormatInfos under CheckType.CheckDotColumn. Check gives rtnErrorMsgLst a new
 * empty list only when a format is passed. GetFieldTOCInfo examines one paragraph and returns the
 * non-empty texts of runs found in document-part content controls inside its table-of-contents
 * fields, joined with commas.
 */
#region

using System;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using Aspose.Words.Markup;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;

#endregion

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    ///     目录正文字体检测
    /// </summary>
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc", "", GlobalContext.CheckType.NONE, false)]
    public class TilteContentB0144CheckClass : CheckBase
    {
        /// <summary>
        /// Check assigns a new empty list here only when format is non-null; a null format leaves
        /// the earlier list, or null, in place.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;
        private string SaveInfoStr;

        /// <summary>
        ///     判断目录的题注是都合法
        /// </summary>
        /// <param name="config">配置项</param>
        /// <param name="checkItem">检查项</param>
        /// <param name="layout">布局</param>
        /// <param name="formatInfo">保存格式信息内容</param>
        /// <returns></returns>
        public CheckMsg JudgeCatalogContent(string config
            , string checkItem
            , LayoutCollector layout
            , FormatInfo formatInfo
            , Document doc
            , Paragraph paragraph)
        {
            var checkMsg = new CheckMsg
            {
                Result = false,
                ErrorCode = ConstantData.EC0100,
                ErrorCodeDetail = ConstantData.EC0100,
                ErrorMessage = "正在开发",
                ReferencePoint = "正在开发",
                ReferencePointOrder = "正在开发",
                Info = "正在开发"
            };
            return checkMsg;
        }


        /// <summary>
        ///     遍历获取所有TOC域
        /// </summary>
        /// <param name="paragraph">段落</param>
        /// <returns></returns>
        public string GetFieldTOCInfo(Paragraph paragraph)
        {
            try
            {
                var infoStr = "";
                var hsNames = new HashSet<string>();

                // Because the third test, Contains("TOC"), includes the other two, every paragraph
                // whose text contains TOC is searched. Only direct-child field starts are
                // examined, since isDeep is false.
                var para = paragraph;
                /*当前段落属于TOC域*/
                if (para.GetText().Contains("TOC HYPERLINK") || para.GetText().Contains("TOC \\h") ||
                    para.GetText().Contains("TOC"))
                    foreach (FieldStart fs in para.GetChildNodes(NodeType.FieldStart, false))
                        if (fs.FieldType == FieldType.FieldToc)
                        {
                            var startNode = fs as Node;
                            // Forward search, limited to this paragraph's siblings, for the node
                            // that closes the range after the TOC field start.
                            var endNode = fs.NextSibling;

                            /*有TOC,需要用域判断才能结束*/
                            var flag = 0;
                            while (endNode != null)
                            {
                                if (endNode.NodeType == NodeType.FieldStart)
                                {
                                    flag += 1;
                                    // Only the first field start met can end the scan, because
                                    // flag exceeds 1 afterwards, and it does so only when it is a
                                    // hyperlink field. Example: Run, FieldStart(hyperlink) stops
                                    // at that start; FieldStart(Seq), FieldStart(hyperlink)
                                    // continues until endNode is null.
                                    if (((FieldStart)endNode).FieldType == FieldType.FieldHyperlink &&
                                        (flag <= 1))
                                        break;
                                }

                                endNode = endNode.NextSibling;
                            }

                            // Siblings are visited up to but excluding endNode, or to the last
                            // sibling when endNode is null.
                            for (var node = startNode.NextSibling; node != endNode;
                                    node = node.NextSibling)
                                if (node.NodeType == NodeType.StructuredDocumentTag)
                                {
                                    var sdt = node as StructuredDocumentTag;
                                    // Tags whose SdtType is not DocPartObj are ignored.
                                    if ((sdt != null) && (sdt.SdtType == SdtType.DocPartObj))
                                    {
                                        // Runs are gathered at every depth inside the tag, in
                                        // document order.
                                        var infoNodes = sdt.GetChildNodes(NodeType.Run, true);
                                        foreach (Node infoNode in infoNodes)
                                            if (infoNode != null)
                                            {
                                                var info = infoNode as Run;
                                                // Empty run texts are skipped. Because the cap is
                                                // checked first, at most 11 distinct texts reach the
                                                // set, though repeats are appended to infoStr again.
                                                if ((info != null) && (hsNames.Count <= 10 && !string.IsNullOrEmpty(info.Text)))
                                                {
                                                    hsNames.Add(info.Text);
                                                    infoStr += ", " + info.Text;
                                                }
                                            }
                                    }
                                }
                        }

                // Example: runs "2" and "Scope" build ", 2, Scope", which becomes "2, Scope"; with
                // nothing found the empty string is returned as is.
                if (infoStr != "")
                    infoStr = infoStr.Substring(2);
                return infoStr;
            }
            catch (Exception)
            {
                // A caught exception gives the same empty string as a paragraph with no collected
                // text.
                return "";
            }
        }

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
            // When format is null, the shared CheckDotColumn FormatInfo takes its place and
            // rtnErrorMsgLst is left unchanged. Otherwise the list is reset before the check runs.
            var like = format == null;
            if (like)
                format = BeginThread.checkFormatInfos[GlobalContext.CheckType.CheckDotColumn];
            else
                rtnErrorMsgLst = new List<DocErrorPoint>();
            // The config string arrives unchanged, with mode 0.
            var result = formatSetting(config, doc, checkItem, format, layoutCollector, 0, progressId);

            // The step is counted only once formatSetting returns without throwing.
            io_Progress.DoneAStep(progressId, 1);

            return result;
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
            // Falls back the same way as Check but never resets rtnErrorMsgLst.
            var newFormat = format != null ? format : BeginThread.checkFormatInfos[GlobalContext.CheckType.CheckDotColumn];

            // TocSetting is dereferenced directly, so the chosen FormatInfo must carry one. Its
            // checkItem serves as config, alongside newFormat and mode 1.
            var result = formatSetting(newFormat.TocSetting.checkItem, doc, checkItem, newFormat, layoutCollector, 1,
                progressId);

            io_Progress.DoneAStep(progressId, 1);

            return result;
        }


        public override object GetCheckDetail(FormatInfo format)
        {
            // Returns a new empty object without reading format.
            return new object();
        }
    }
}
