/*
 * Routes a check through the inherited formatSetting routine, passing mode 0 from Check and mode 1
 * from Optimize and recording one progress step for progressId after each. When no FormatInfo is
 * supplied, both entry points fall back to the shared entry that BeginThread.checkFormatInfos
 * holds under CheckType.CheckDotColumn. Check also replaces the public rtnErrorMsgLst with a new
 * list, but only when a format was supplied. GetFieldTOCInfo works on a single paragraph: it
 * returns a comma-separated list of the non-empty run texts found in document-part content
 * controls placed inside a table-of-contents field.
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
    public class TilteContentB0143CheckClass : CheckBase
    {
        /// <summary>
        /// Set to a fresh empty list by Check only when a non-null format is passed; otherwise it
        /// keeps its previous list, or null if never set.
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

                // The third test, Contains("TOC"), also covers the first two, so any paragraph
                // whose text includes TOC is searched. The field starts come from direct children
                // only, because GetChildNodes is called with isDeep false.
                var para = paragraph;
                /*当前段落属于TOC域*/
                if (para.GetText().Contains("TOC HYPERLINK") || para.GetText().Contains("TOC \\h") ||
                    para.GetText().Contains("TOC"))
                    foreach (FieldStart fs in para.GetChildNodes(NodeType.FieldStart, false))
                        if (fs.FieldType == FieldType.FieldToc)
                        {
                            var startNode = fs as Node;
                            // The end node is searched for among the following siblings of the TOC
                            // field start within this paragraph.
                            var endNode = fs.NextSibling;

                            /*有TOC,需要用域判断才能结束*/
                            var flag = 0;
                            while (endNode != null)
                            {
                                if (endNode.NodeType == NodeType.FieldStart)
                                {
                                    flag += 1;
                                    // flag counts field starts met, so only the first one can end
                                    // the scan, and only if it is a hyperlink. Example: Run,
                                    // FieldStart(hyperlink) stops there, while
                                    // FieldStart(PageRef), FieldStart(hyperlink) scans to the
                                    // paragraph's end, leaving endNode null.
                                    if (((FieldStart)endNode).FieldType == FieldType.FieldHyperlink &&
                                        (flag <= 1))
                                        break;
                                }

                                endNode = endNode.NextSibling;
                            }

                            // The range excludes endNode; with endNode null it runs through the
                            // last sibling.
                            for (var node = startNode.NextSibling; node != endNode;
                                    node = node.NextSibling)
                                if (node.NodeType == NodeType.StructuredDocumentTag)
                                {
                                    var sdt = node as StructuredDocumentTag;
                                    // Only content controls of type DocPartObj are read; other
                                    // tags in the range are passed over.
                                    if ((sdt != null) && (sdt.SdtType == SdtType.DocPartObj))
                                    {
                                        // The deep search collects runs at any nesting depth
                                        // inside the tag, for example within its paragraphs, in
                                        // document order.
                                        var infoNodes = sdt.GetChildNodes(NodeType.Run, true);
                                        foreach (Node infoNode in infoNodes)
                                            if (infoNode != null)
                                            {
                                                var info = infoNode as Run;
                                                // Runs with empty text are skipped. The cap is
                                                // tested before adding, so up to 11 distinct texts
                                                // enter the set, and a text already seen is still
                                                // appended again.
                                                if ((info != null) && (hsNames.Count <= 10 && !string.IsNullOrEmpty(info.Text)))
                                                {
                                                    hsNames.Add(info.Text);
                                                    infoStr += ", " + info.Text;
                                                }
                                            }
                                    }
                                }
                        }

                // Example: runs "1" and "Intro" build ", 1, Intro", trimmed to "1, Intro"; an
                // empty result is returned unchanged.
                if (infoStr != "")
                    infoStr = infoStr.Substring(2);
                return infoStr;
            }
            catch (Exception)
            {
                // Any exception during the walk returns an empty string, the same value as a
                // paragraph with nothing collected.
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
            // A null format is replaced by the shared CheckDotColumn FormatInfo, so formatSetting
            // receives that shared object from this path; the list reset happens only in the other
            // branch.
            var para = format == null;
            if (para)
                format = BeginThread.checkFormatInfos[GlobalContext.CheckType.CheckDotColumn];
            else
                rtnErrorMsgLst = new List<DocErrorPoint>();
            // The caller's config string is passed unchanged with mode 0.
            var result = formatSetting(config, doc, checkItem, format, layoutCollector, 0, progressId);

            // The progress step is recorded only after formatSetting returns normally.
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
            // The same fallback as in Check; rtnErrorMsgLst is not touched on this path.
            var newFormat = format != null ? format : BeginThread.checkFormatInfos[GlobalContext.CheckType.CheckDotColumn];

            // TocSetting is read from newFormat without a null check, so the fallback must supply
            // a populated entry. Its checkItem becomes the config string, and newFormat is passed
            // along with mode 1.
            var result = formatSetting(newFormat.TocSetting.checkItem, doc, checkItem, newFormat, layoutCollector, 1,
                progressId);

            io_Progress.DoneAStep(progressId, 1);

            return result;
        }


        public override object GetCheckDetail(FormatInfo format)
        {
            // A fresh empty object is returned on every call; format is not consulted.
            return new object();
        }
    }
}
