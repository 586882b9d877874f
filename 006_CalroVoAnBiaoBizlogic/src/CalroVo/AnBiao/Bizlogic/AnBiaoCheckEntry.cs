/*
 * Runs document format checks. ExecuteOperator parses the JSON input, loads the document and turns
 * the template nodes into a setting object. For each setting property with a value and a matching
 * rule class, it creates that rule by reflection and runs it over the node kinds named by the
 * rule's CheckMethodAttribute, which GetNodes and Container select. ToFindings turns each CheckMsg
 * into error points, and AddFindings reads the message, page and position from them and drops
 * repeats through one shared seen set. The result holds the finding count, the page count and the
 * findings as JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Helper;
using CalroVo.AnBiao.Core.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Serilog;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 暗标检查入口（007 的 AssemblyDynamicLoader.InvokeMethod_Dic 从 DLL\RuleDll\ 加载并调用 ExecuteOperator）：
    /// 读入暗标文档，按格式模板逐个执行检查点，返回错误个数、页数与错误明细
    /// </summary>
    public class AnBiaoCheckEntry
    {
        /// <summary>
        /// 依赖（Aspose.Words 替身、OpenXml、Serilog 等）与本库同在 DLL\RuleDll\：Mono 不在 LoadFrom 的目录里找依赖，由此处补上
        /// </summary>
        static AnBiaoCheckEntry()
        {
            // A static constructor runs once per application domain before the type is first used,
            // so the resolve handler is added only once.
            string dir = System.IO.Path.GetDirectoryName(typeof(AnBiaoCheckEntry).Assembly.Location);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                // e.Name is a full assembly name, and AssemblyName.Name keeps only the simple
                // name. A request is therefore looked up as <simple name>.dll in this assembly's
                // directory.
                string path = System.IO.Path.Combine(dir, new AssemblyName(e.Name).Name + ".dll");
                // Returning null leaves resolution to other handlers or to the normal load
                // failure.
                return System.IO.File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
        }

        /// <summary>
        /// 执行暗标检查
        /// </summary>
        /// <param name="json">{"FilePath":"暗标文档路径","FormatInfoNew":{"anbiaoformat":{"sites":[{"nodes":[...]}]}}}</param>
        /// <returns>ErrCnt：错误个数，PageCount：页数，Findings：错误明细（Rule、Message、Page 的 JSON 数组）</returns>
        public Dictionary<string, string> ExecuteOperator(string json)
        {
            JObject param = JObject.Parse(json);
            string filePath = (string)param["FilePath"];
            // If FormatInfoNew is missing, the indexer gives null and calling ToObject on it
            // throws NullReferenceException.
            FormatInfoNew template = param["FormatInfoNew"].ToObject<FormatInfoNew>();

            Document doc = new Document(filePath);
            // One collector maps nodes to pages. The paragraph list, every rule and AddFindings
            // all share it.
            LayoutCollector collector = new LayoutCollector(doc);
            string fileName = System.IO.Path.GetFileName(filePath);

            // 模板节点 -> 007 的检查设置：属性名即检查点类名（去掉 CheckClass），有值的检查点才检查
            CalroVo.Bizlogic.QingBiaoModel.FormatInfo setting = new CalroVo.Bizlogic.QingBiaoModel.FormatInfo();
            // A null anbiaoformat or sites list is treated as an empty list instead of throwing.
            foreach (var site in template.anbiaoformat?.sites ?? new List<CalroVo.Bizlogic.QingBiaoModel.Sites>())
            {
                foreach (var node in site.nodes)
                {
                    CalroVo.Bizlogic.QingBiaoHelper.ABCheckPointEnum.InitFormatInfo(node, ref setting);
                }
            }

            // 正文各段落（含大纲级别为正文文本的）及其起始页
            List<OutlineLevelParagraph> outlineParagraphs = GetNodes(doc, "Paragraph").Cast<Paragraph>()
                .Select(p => new OutlineLevelParagraph { ParentParagraph = p, StartPage = collector.GetStartPageIndex(p) }).ToList();

            List<Dictionary<string, object>> findings = new List<Dictionary<string, object>>();
            // One set serves all rules. Its key includes the rule name, so two rules reporting the
            // same message are both kept.
            HashSet<object> seen = new HashSet<object>();
            // Every public property of setting is a candidate. Property X selects
            // CalroVo.AnBiao.Bizlogic.CheckPoint.XCheckClass in AssemblyWrap.CheckAssembly.
            foreach (PropertyInfo property in setting.GetType().GetProperties())
            {
                // Non-string properties give null here and are skipped below.
                string value = property.GetValue(setting, null) as string;
                Type ruleType = AssemblyWrap.CheckAssembly.GetType("CalroVo.AnBiao.Bizlogic.CheckPoint." + property.Name + "CheckClass");
                if (string.IsNullOrEmpty(value) || ruleType == null)
                {
                    continue;
                }
                // 模板指定了适用文档的检查点，只检查这些文档
                var forDoc = setting.checkPointForDocNameLst.FirstOrDefault(d => d.className == property.Name);
                // Matching uses the bare file name with extension, from Path.GetFileName, and is
                // exact.
                if (forDoc != null && !forDoc.docNameGroup.Contains(fileName))
                {
                    continue;
                }
                CheckMethodAttribute attribute = ruleType.GetCustomAttribute<CheckMethodAttribute>();
                // CreateInstance needs a public parameterless constructor, and the cast needs the
                // class to derive from CheckBase.
                CheckBase rule = (CheckBase)Activator.CreateInstance(ruleType);
                // Splits on 单位. For example, "12单位pt" gives value "12" and value_Unit "12pt";
                // without that word, both are the whole string.
                string[] parts = value.Split(new[] { "单位" }, StringSplitOptions.None);
                FormatInfo formatInfo = new FormatInfo
                {
                    CheckName = property.Name,
                    value = parts[0],
                    value_Unit = string.Join("", parts),
                    FileName = fileName,
                    FileFullPath = filePath,
                    curFileType = FileType.DOCX,
                    PageCount = doc.PageCount,
                    OutlineLvFormatInfoList = outlineParagraphs
                };
                // 上一个检查点出错时留下的待提交错误点不算到这个检查点上
                ErrorMsg.Clear();
                // With no attribute or no RunType, the rule runs once on the whole document.
                // Otherwise each ;-separated kind runs in turn, as in "Paragraph;Table".
                foreach (string runType in (attribute == null || attribute.RunType == null ? "Doc" : attribute.RunType).Split(';'))
                {
                    foreach (object target in GetNodes(doc, runType))
                    {
                        try
                        {
                            // Each node gets its own Check call. An exception on one node is
                            // logged and the loop moves on, so one bad node does not stop the
                            // rule.
                            AddFindings(property.Name, ToFindings(rule.Check("", doc, target, formatInfo, collector, 0)), doc, collector, findings, seen);
                        }
                        catch (Exception ex)
                        {
                            Log.Logger.Warning(ex, "检查点{Rule}执行出错", property.Name);
                        }
                    }
                }
                // 记在检查点实例上的错误点（setCheckLogInfo、rtnErrorMsgLst）
                List<DocErrorPoint> kept = new List<DocErrorPoint>(rule.CheckLogInfos);
                // Only public fields whose type is exactly List<DocErrorPoint> are read, and a
                // null field adds nothing.
                foreach (FieldInfo field in ruleType.GetFields().Where(f => f.FieldType == typeof(List<DocErrorPoint>)))
                {
                    kept.AddRange((field.GetValue(rule) as List<DocErrorPoint>) ?? new List<DocErrorPoint>());
                }
                // Points already recorded from Check results are dropped here by the seen set.
                AddFindings(property.Name, kept.Cast<object>(), doc, collector, findings, seen);
            }

            // ErrCnt counts findings after duplicates are dropped, not raw error points.
            return new Dictionary<string, string>
            {
                { "ErrCnt", findings.Count.ToString() },
                { "PageCount", doc.PageCount.ToString() },
                { "Findings", JsonConvert.SerializeObject(findings) }
            };
        }

        /// <summary>
        /// 检查点特性所说的节点：Doc、Section、Paragraph（正文段落）、Table、Run、TableRun、ShapeRun、StructuredDocumentTag
        /// </summary>
        private static IEnumerable<object> GetNodes(Document doc, string runType)
        {
            // Trim allows spaces around kinds, as in "Doc; Table". An unknown kind yields no
            // nodes, so that part of the rule does nothing.
            switch (runType.Trim())
            {
                case "Doc":
                    return new object[] { doc };
                case "Section":
                    return doc.Sections.Cast<object>();
                case "Table":
                    return doc.GetChildNodes(NodeType.Table, true).Cast<object>();
                case "StructuredDocumentTag":
                    return doc.GetChildNodes(NodeType.StructuredDocumentTag, true).Cast<object>();
                case "Paragraph":
                    // Paragraphs inside tables, shapes, headers or footers are left out, so only
                    // body paragraphs are checked.
                    return doc.GetChildNodes(NodeType.Paragraph, true).Where(n => Container(n) == null).Cast<object>();
                case "Run":
                    return doc.GetChildNodes(NodeType.Run, true).Where(n => Container(n) == null).Cast<object>();
                case "TableRun":
                    // Container returns the nearest enclosing table, shape or header/footer. A run
                    // in a table inside a shape therefore counts as TableRun, not ShapeRun.
                    return doc.GetChildNodes(NodeType.Run, true).Where(n => Container(n) is Table).Cast<object>();
                case "ShapeRun":
                    return doc.GetChildNodes(NodeType.Run, true).Where(n => Container(n) is Shape).Cast<object>();
                default:
                    return new object[0];
            }
        }

        /// <summary>
        /// 节点所在的表格、形状或页眉页脚（正文中的节点为 null）
        /// </summary>
        private static Node Container(Node node)
        {
            // The walk goes up to the root and the first match wins, so the nesting order decides
            // the result.
            for (Node parent = node.ParentNode; parent != null; parent = parent.ParentNode)
            {
                if (parent is Table || parent is Shape || parent is HeaderFooter)
                {
                    return parent;
                }
            }
            return null;
        }

        /// <summary>
        /// 检查结果中的错误：错误点（checkDetail、detail、rtnErrorMsgLst、objArr、errormsgLogList、m_listErrorPoints），没有错误点而结果为不通过或需确认时为结果本身
        /// </summary>
        private static IEnumerable<object> ToFindings(CheckMsg msg)
        {
            // A null result adds no finding.
            if (msg == null)
            {
                return new object[0];
            }
            List<object> points = new List<object>();
            // These five members may hold one point, a list or something else. Strings are
            // excluded because a string is itself IEnumerable of chars.
            foreach (object detail in new[] { msg.checkDetail, msg.detail, msg.rtnErrorMsgLst, msg.objArr, msg.errormsgLogList })
            {
                if (detail is DocErrorPoint)
                {
                    points.Add(detail);
                }
                else if (detail is IEnumerable list && !(detail is string))
                {
                    points.AddRange(list.OfType<DocErrorPoint>());
                }
            }
            // ErrorPoint items sit beside DocErrorPoint items in the list, and AddFindings tells
            // them apart by type.
            points.AddRange(msg.m_listErrorPoints ?? new List<ErrorPoint>());
            // Failure means Result is false and not Canceled, or TheReason is anything but 正确.
            // Result true with TheReason 正确 gives no finding.
            bool failed = (msg.Result is bool && !(bool)msg.Result && !msg.Canceled) || msg.TheReason != CheckMsg.TheReasonEnum.正确;
            if (points.Count == 0 && failed)
            {
                // The CheckMsg itself becomes the finding only when no more specific point was
                // found.
                points.Add(msg);
            }
            return points;
        }

        /// <summary>
        /// 记下错误（检查点、信息、页码）：不同节点上的错误点各记一个，同一错误点（同一检查点、节点、位置、信息）只记一次
        /// </summary>
        private static void AddFindings(string rule, IEnumerable<object> points, Document doc, LayoutCollector collector, List<Dictionary<string, object>> findings, HashSet<object> seen)
        {
            foreach (object point in points)
            {
                string message;
                int page = 0;
                string position = "";
                Node node = null;
                DocErrorPoint error = point as DocErrorPoint;
                CheckMsg msg = point as CheckMsg;
                if (error != null)
                {
                    // The first non-null message member wins. If all are null, message stays null
                    // and the finding shows the rule name instead.
                    message = error.errorMessage ?? error.ErrorMessage ?? error.Description ?? error.ErrMsg ?? error.ErrorMsg ?? error.ErrorPointReason ?? error.ErrorDescribe ?? error.text;
                    // The fallbacks below run only while node is still null.
                    node = (Node)error.Paragraph ?? error.StartNode ?? error.SourceRun;
                    int index;
                    // Position is tried as an index over every paragraph in the document,
                    // including those in tables and headers. A value that is out of range or not
                    // numeric leaves node null.
                    if (node == null && int.TryParse(error.Position, out index) && index >= 0 && index < doc.GetChildNodes(NodeType.Paragraph, true).Count)
                    {
                        node = doc.GetChildNodes(NodeType.Paragraph, true)[index];
                    }
                    // paragraphIndex here indexes the first section body's child nodes, which also
                    // include tables.
                    if (node == null && error.errorPosition != null && error.errorPosition.paragraphIndex >= 0 && error.errorPosition.paragraphIndex < doc.FirstSection.Body.ChildNodes.Count)
                    {
                        node = doc.FirstSection.Body.ChildNodes[error.errorPosition.paragraphIndex];
                    }
                    // Page order is PageNum, then pageIndex, then the node's start page, else 0.
                    // For example, PageNum 0 with pageIndex 3 gives 3.
                    page = error.PageNum > 0 ? error.PageNum : error.pageIndex > 0 ? error.pageIndex : node != null ? collector.GetStartPageIndex(node) : 0;
                    // For example, Position "5", errorPosition (2,1) and ParagraphIndex 0 give
                    // "5|2,1|0".
                    position = error.Position + "|" + (error.errorPosition == null ? "" : error.errorPosition.paragraphIndex + "," + error.errorPosition.runIndex) + "|" + error.ParagraphIndex;
                }
                else if (msg != null)
                {
                    // CheckMsg findings keep page 0, an empty position and a null node, so within
                    // one rule they differ only by message.
                    message = msg.msg ?? msg.Message ?? msg.ErrorMessage ?? (msg.Result as string) ?? (msg.detail as string);
                }
                else
                {
                    // The remaining case is m_listErrorPoints items, which are the only ErrorPoint
                    // objects either caller passes.
                    message = ((ErrorPoint)point).strErrorPoint;
                }
                // Anonymous-type instances are equal when all five members are equal, so Add
                // returns false for a repeat and it is skipped.
                if (seen.Add(new { rule, message, page, position, node }))
                {
                    // Message falls back to the rule name, so the JSON never holds a null Message.
                    findings.Add(new Dictionary<string, object> { { "Rule", rule }, { "Message", message ?? rule }, { "Page", page } });
                }
            }
        }
    }
}
