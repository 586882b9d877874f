/*
 * Provides helpers shared by check points. They cover paragraph filters that decide whether a node
 * takes part in a check, body-range and heading tools over the first section's direct paragraphs,
 * builders for results and logs, lookups on FormatInfo parameters and formats, colour comparisons,
 * page and region helpers, and display strings. Many one-line members only forward to WordHelper.
 * State on the instance builds up across calls: CheckTitle, setCheckLogInfo and WriteLog add to
 * CheckLogInfos, and nothing here clears it or ArrangeResults, so one instance keeps collecting
 * for as long as it is reused.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Utils;
using Serilog;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 检查点共用的辅助方法
    /// </summary>
    public partial class CheckBase
    {
        #region 状态
        /// <summary>
        /// 检查中记下的日志错误点（setCheckLogInfo、CheckTitle）
        /// </summary>
        public List<DocErrorPoint> CheckLogInfos { get; } = new List<DocErrorPoint>();

        /// <summary>
        /// 逐页处理（manArrangeDoc、InnermanArrangeDoc）得到的结果
        /// </summary>
        public List<CheckMsg> ArrangeResults { get; } = new List<CheckMsg>();

        /// <summary>
        /// 检查点名称
        /// </summary>
        public string CheckName { get; set; }

        /// <summary>
        /// 当前用户标识
        /// </summary>
        public string UID { get; set; }

        /// <summary>
        /// 日志连接（为空时只写 Serilog）
        /// </summary>
        public object con { get; set; }

        /// <summary>
        /// 页码编号
        /// </summary>
        public int pageCode { get; set; }

        /// <summary>
        /// 是否记下格式不符
        /// </summary>
        public bool beFormat { get; set; } = true;

        /// <summary>
        /// 最近一个错误点
        /// </summary>
        public DocErrorPoint errorPoint { get; set; }
        #endregion

        #region 段落判断
        /// <summary>
        /// 段落是否参与检查：有文字，不在表格首列、文本框中，不是目录段落
        /// </summary>
        public bool Check(Paragraph paragraph)
        {
            // A blank or whitespace-only paragraph is excluded first, so the table and text-box
            // tests run only on paragraphs with text.
            if (paragraph == null || paragraph.ToString(SaveFormat.Text).Trim().Length == 0)
            {
                return false;
            }
            // Only the first cell of a row is excluded. Paragraphs in later cells of the same row
            // still take part.
            if (IfParaInFirstCell(paragraph) || WordHelper.IsParaInTextBox(paragraph))
            {
                return false;
            }
            StyleIdentifier style = paragraph.ParagraphFormat.StyleIdentifier;
            // Table-of-contents entry styles are excluded. Every other style passes, headings
            // included.
            return style < StyleIdentifier.Toc1 || style > StyleIdentifier.Toc9;
        }

        /// <summary>
        /// 段落是否在表格某行的第一个单元格中
        /// </summary>
        public bool IfParaInFirstCell(Paragraph paragraph)
        {
            // Only a paragraph whose direct parent is a Cell counts. A paragraph nested deeper,
            // such as inside a shape within a cell, has a different parent and gives false.
            Cell cell = paragraph == null ? null : paragraph.ParentNode as Cell;
            if (cell == null)
            {
                return false;
            }
            Row row = cell.ParentNode as Row;
            // Compares by reference against the row's first cell.
            return row != null && row.Cells.Count > 0 && row.Cells[0] == cell;
        }

        /// <summary>
        /// 节点是否要检查：是段落、有文字，且所在页不在封面（第 1 页）之前；不检查时不改动错误列表
        /// </summary>
        public bool IsCheckParagraph(ref object node, ref LayoutCollector layoutCollector, ref int page, string mode, ref List<DocErrorPoint> errorPoints)
        {
            // A non-paragraph or blank node returns false before any ref argument is touched, so
            // errorPoints, layoutCollector and page stay exactly as they were passed in.
            Paragraph paragraph = node as Paragraph;
            if (paragraph == null || paragraph.ToString(SaveFormat.Text).Trim().Length == 0)
            {
                return false;
            }
            // Null ref arguments are replaced in place. The caller gets back a new error list and
            // a new LayoutCollector that it can reuse for later nodes.
            if (errorPoints == null)
            {
                errorPoints = new List<DocErrorPoint>();
            }
            if (layoutCollector == null)
            {
                layoutCollector = new LayoutCollector(paragraph.Document);
            }
            int start = layoutCollector.GetStartPageIndex(paragraph);
            // page is overwritten only when the start index is positive; a result of 0 leaves the
            // caller's page as it was.
            if (start > 0)
            {
                page = start;
            }
            // Any non-blank paragraph reaches this point and returns true, whatever its page.
            return true;
        }

        /// <summary>
        /// 下一个不是空段落的兄弟节点
        /// </summary>
        public Node GetNextSiblingWithoutNone(Paragraph paragraph)
        {
            // Walks the following siblings at the same level. A node that is not a paragraph, such
            // as a table, is returned at once.
            Node node = paragraph == null ? null : paragraph.NextSibling;
            while (node != null)
            {
                Paragraph next = node as Paragraph;
                // A paragraph counts as non-empty if it has text or holds any shape. That way a
                // paragraph holding only an inline picture is not skipped.
                if (next == null || next.ToString(SaveFormat.Text).Trim().Length > 0 || next.GetChildNodes(NodeType.Shape, true).Count > 0)
                {
                    return node;
                }
                node = node.NextSibling;
            }
            // Returns null when only empty paragraphs follow, or when paragraph is null or has no
            // next sibling.
            return null;
        }

        /// <summary>
        /// 节点之后、下一个同级或更高级标题之前的段落，加入 nodes 并返回
        /// </summary>
        public List<Paragraph> GetParagraphList(List<Node> nodes, Node node)
        {
            List<Paragraph> list = new List<Paragraph>();
            Paragraph title = node as Paragraph;
            // A node that is not a paragraph gets BodyText, which is numerically above every
            // heading level. In that case the walk below stops at the first heading of any level.
            OutlineLevel level = title == null ? OutlineLevel.BodyText : title.ParagraphFormat.OutlineLevel;
            for (Node next = node == null ? null : node.NextSibling; next != null; next = next.NextSibling)
            {
                Paragraph paragraph = next as Paragraph;
                // A later paragraph whose outline level is the same or higher, meaning a number
                // equal or smaller, ends the section. After a Level2 heading, a Level3 heading is
                // included, while a Level2 or Level1 heading stops the walk. Body text never stops
                // it.
                if (paragraph != null && paragraph.ParagraphFormat.OutlineLevel != OutlineLevel.BodyText
                    && paragraph.ParagraphFormat.OutlineLevel <= level)
                {
                    break;
                }
                // Every sibling before the stop, tables included, is appended to the caller's
                // nodes list. Only paragraphs go into the returned list.
                nodes.Add(next);
                if (paragraph != null)
                {
                    list.Add(paragraph);
                }
            }
            return list;
        }

        /// <summary>
        /// 节点前后相邻的是表格或图片（形状）时，按图表规则不检查
        /// </summary>
        public bool CheckOutlineLevelRules(Node node, object rules)
        {
            if (node == null)
            {
                return false;
            }
            // Only the immediate previous and next siblings are examined. Either one being a
            // Table, or a paragraph that contains any shape, returns true. A missing neighbour at
            // the start or end of the container fails both type tests and is skipped.
            foreach (Node sibling in new[] { node.PreviousSibling, node.NextSibling })
            {
                if (sibling is Table)
                {
                    return true;
                }
                Paragraph paragraph = sibling as Paragraph;
                if (paragraph != null && paragraph.GetChildNodes(NodeType.Shape, true).Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Run 是否在域代码中（域开始与域分隔符之间）
        /// </summary>
        public bool HasErrorRegion(Run run)
        {
            // Walks backwards over earlier siblings while tracking nesting. Each FieldEnd met
            // means a whole nested field lies behind the run, and its FieldStart is matched by
            // lowering depth again. Running past the first sibling gives false.
            int depth = 0;
            for (Node node = run == null ? null : run.PreviousSibling; node != null; node = node.PreviousSibling)
            {
                if (node.NodeType == NodeType.FieldEnd)
                {
                    depth++;
                }
                else if (node.NodeType == NodeType.FieldSeparator)
                {
                    // At depth 0, meeting a FieldSeparator first means the run is in a field's
                    // result, not its code. For example, with siblings [FieldStart, Run,
                    // FieldSeparator, Run], the last run gives false.
                    if (depth == 0)
                    {
                        return false;
                    }
                }
                else if (node.NodeType == NodeType.FieldStart)
                {
                    // At depth 0, meeting a FieldStart first means the run sits between start and
                    // separator, in the field code. For example, [FieldStart, Run] gives true for
                    // that Run.
                    if (depth == 0)
                    {
                        return true;
                    }
                    depth--;
                }
            }
            return false;
        }
        #endregion

        #region 正文范围
        /// <summary>
        /// 正文起始段落序号：第一个一级标题（没有时为 0）
        /// </summary>
        public int GetStart(Document doc, FormatInfo formatInfo)
        {
            // The result is an index into the first section's direct body paragraphs, not a
            // position across the whole document.
            ParagraphCollection paragraphs = doc.FirstSection.Body.Paragraphs;
            for (int i = 0; i < paragraphs.Count; i++)
            {
                if (paragraphs[i].ParagraphFormat.OutlineLevel == OutlineLevel.Level1)
                {
                    return i;
                }
            }
            // With no Level1 heading, the start is 0 and the whole body counts as main text.
            return 0;
        }

        /// <summary>
        /// 正文结束段落序号：最后一个段落之后
        /// </summary>
        public int GetEnd(Document doc, FormatInfo formatInfo)
        {
            // Exclusive end, equal to the paragraph count.
            return doc.FirstSection.Body.Paragraphs.Count;
        }

        /// <summary>
        /// 正文（GetStart~GetEnd 之间）中有文字的段落
        /// </summary>
        public List<Paragraph> GetBodyParagraphs(Document doc, FormatInfo formatInfo)
        {
            int start = GetStart(doc, formatInfo);
            int end = GetEnd(doc, formatInfo);
            ParagraphCollection paragraphs = doc.FirstSection.Body.Paragraphs;
            List<Paragraph> list = new List<Paragraph>();
            // The bound on paragraphs.Count keeps the loop in range even if GetEnd ever returns
            // more, and blank paragraphs are dropped. With 10 paragraphs and the first Level1
            // heading at index 3, indices 3 to 9 are taken, minus the blank ones.
            for (int i = start; i < end && i < paragraphs.Count; i++)
            {
                if (paragraphs[i].ToString(SaveFormat.Text).Trim().Length > 0)
                {
                    list.Add(paragraphs[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// 正文段落的首行缩进须在 BodyMinFirstLineIndent~BodyMaxFirstLineIndent 之间，否则记下错误点
        /// </summary>
        public void FirstLineIndentBodyTempMethod(FormatInfo formatInfo, List<DocErrorPoint> errorPoints, Paragraph paragraph, string taskName, Document doc)
        {
            double indent = paragraph.ParagraphFormat.FirstLineIndent;
            // Inclusive range test: an indent equal to either converted bound passes, and only
            // values outside the range add an error point.
            if (indent >= NumberUtils.CentiMeter2Pount(formatInfo.BodyMinFirstLineIndent) && indent <= NumberUtils.CentiMeter2Pount(formatInfo.BodyMaxFirstLineIndent))
            {
                return;
            }
            int pageIndex = WordHelper.GetParagraphPageIndex(paragraph);
            // The message gives the actual indent in points, while the expected value stored is
            // only the maximum bound.
            errorPoints.Add(new DocErrorPoint(taskName, "正文段落格式",
                WordHelper.GetParagraphContent(paragraph, formatInfo) + "首行缩进" + indent + "磅不符合规范",
                ReviewResultType.WrongParaIndent.ToString(), formatInfo.BodyMaxFirstLineIndent.ToString(), paragraph.GetText(), pageIndex,
                WordHelper.GetParagraphLocation(paragraph, formatInfo, pageIndex)));
        }

        /// <summary>
        /// Forwards unchanged to WordHelper, as do the other one-line members down to
        /// RemoveNotoneIndent. This lets derived checks call these helpers as instance methods.
        /// </summary>
        public bool IsTitle(Paragraph paragraph, FormatInfo formatInfo)
        {
            return WordHelper.IsTitle(paragraph, formatInfo);
        }

        public bool IsWenhaoListLevel1(Paragraph paragraph, FormatInfo formatInfo, int level)
        {
            return WordHelper.IsWenhaoListLevel1(paragraph, formatInfo, level);
        }

        public bool HasNumberList(Paragraph paragraph, int start, int end)
        {
            return WordHelper.HasNumberList(paragraph, start, end);
        }

        public bool IsParaInTextBox(Paragraph paragraph)
        {
            return WordHelper.IsParaInTextBox(paragraph);
        }

        public void IgnoreSpellingErrors(Paragraph paragraph, FormatInfo formatInfo)
        {
            WordHelper.IgnoreSpellingErrors(paragraph, formatInfo);
        }

        public void IgnoreSpellingErrorsOfRuns(Paragraph paragraph, FormatInfo formatInfo)
        {
            WordHelper.IgnoreSpellingErrorsOfRuns(paragraph, formatInfo);
        }

        /// <summary>
        /// 全文各段落标记不做校对
        /// </summary>
        public void IgnoreSpellingErrors(Document doc, FormatInfo formatInfo)
        {
            // The node search is deep, so it reaches every paragraph in the document, including
            // those in tables, headers, footers and shapes.
            foreach (Paragraph paragraph in doc.GetChildNodes(NodeType.Paragraph, true).OfType<Paragraph>())
            {
                WordHelper.IgnoreSpellingErrors(paragraph, formatInfo);
            }
        }

        /// <summary>
        /// 全文各 Run 不做校对
        /// </summary>
        public void IgnoreSpellingErrorsOfRuns(Document doc, FormatInfo formatInfo)
        {
            foreach (Paragraph paragraph in doc.GetChildNodes(NodeType.Paragraph, true).OfType<Paragraph>())
            {
                WordHelper.IgnoreSpellingErrorsOfRuns(paragraph, formatInfo);
            }
        }

        public void SetParagraphIndent(Paragraph paragraph, double firstLineIndent)
        {
            WordHelper.SetParagraphIndent(paragraph, firstLineIndent);
        }

        public void SetParagraphIndent(Paragraph paragraph, double min, double max)
        {
            WordHelper.SetParagraphIndent(paragraph, min, max);
        }

        public void SetParagraphLevel(Paragraph paragraph, double firstLineIndent)
        {
            WordHelper.SetParagraphLevel(paragraph, firstLineIndent);
        }

        public void RemoveNotoneIndent(Document doc)
        {
            WordHelper.RemoveNotoneIndent(doc);
        }

        /// <summary>
        /// 两个数在 0.01 以内视为相等
        /// </summary>
        public static bool AlmostEqual(double a, double b)
        {
            // Uses an absolute tolerance strictly below 0.01. For example, 10.5 and 10.505 match,
            // while 10.5 and 10.52 do not.
            return Math.Abs(a - b) < 0.01;
        }
        #endregion

        #region 标题
        /// <summary>
        /// 按模板中该级标题的字体要求检查标题段落（optimize 时改为要求的字体），不符时记入 CheckLogInfos
        /// </summary>
        public void CheckTitle(string rootPath, Document doc, FormatInfo formatInfo, Paragraph paragraph, int page, bool optimize)
        {
            if (paragraph == null || formatInfo == null)
            {
                return;
            }
            // Looks up the font required for the paragraph's outline level in formatInfo.fontInfo.
            // If there is no entry, there is nothing to check.
            Core.Utils.LevelFontInfo levelFont = Core.Utils.MyXmlUtil.LevelFontForeach(paragraph.ParagraphFormat.OutlineLevel, formatInfo.fontInfo);
            if (levelFont == null)
            {
                return;
            }
            foreach (Run run in paragraph.Runs)
            {
                Aspose.Words.Font font = run.Font;
                // An empty required name, or a required size of 0 or less, leaves that property
                // unchecked. For example, a required size of 0 means only NameFarEast is compared.
                bool nameOk = string.IsNullOrEmpty(levelFont.ChineseFontName) || font.NameFarEast == levelFont.ChineseFontName;
                bool sizeOk = levelFont.FontSize <= 0 || AlmostEqual(font.Size, levelFont.FontSize);
                if (nameOk && sizeOk)
                {
                    continue;
                }
                // In optimize mode only the failing properties are rewritten and nothing is
                // logged. Otherwise each mismatching run adds its own error point, so a heading
                // split into three wrong runs gives three entries.
                if (optimize)
                {
                    if (!nameOk)
                    {
                        font.NameFarEast = levelFont.ChineseFontName;
                    }
                    if (!sizeOk)
                    {
                        font.Size = levelFont.FontSize;
                    }
                    continue;
                }
                CheckLogInfos.Add(new DocErrorPoint(paragraph)
                {
                    SourceRun = run,
                    PageNum = page,
                    ErrorTitle = "标题字体",
                    ErrorMessage = string.Format("标题字体为{0} {1}磅，应为{2} {3}磅", font.NameFarEast, font.Size, levelFont.ChineseFontName, levelFont.FontSize),
                    ErrorSourceValue = font.NameFarEast + " " + font.Size,
                    DestionationValue = levelFont.ChineseFontName + " " + levelFont.FontSize,
                    CheckResult = GlobalContext.CheckResult.ERROR
                });
            }
        }

        /// <summary>
        /// 按标题样式（Heading N / 标题 N）设置段落的大纲级别
        /// </summary>
        public void SetOutlineLevel(Document doc, Paragraph paragraph)
        {
            StyleIdentifier style = paragraph.ParagraphFormat.StyleIdentifier;
            // Heading1 to Heading9 are consecutive, and OutlineLevel starts with Level1 as 0. So
            // Heading3 minus Heading1 gives 2, which is Level3. Styles that are not headings leave
            // the level unchanged.
            if (style >= StyleIdentifier.Heading1 && style <= StyleIdentifier.Heading9)
            {
                paragraph.ParagraphFormat.OutlineLevel = (OutlineLevel)(style - StyleIdentifier.Heading1);
            }
        }

        /// <summary>
        /// 除内置标题样式外，大纲级别为 outlineLevel 的段落样式名
        /// </summary>
        public List<string> GetOutlineLevelMoreTitleStyleNameLst(Document doc, bool exceptionBodyTextStyleNameBool, OutlineLevel outlineLevel)
        {
            // Reduces the four-argument overload to style names only, with the first-line-indent
            // filter turned off.
            return GetOutlineLevelMoreTitleStyleNameLst(doc, exceptionBodyTextStyleNameBool, false, outlineLevel).Select(k => k.Key).ToList();
        }

        /// <summary>
        /// 除内置标题样式外，大纲级别为 outlineLevel 的段落样式名与级别；
        /// exceptionBodyTextStyleNameBool 时不取名称含“正文”的样式，exceptionIndentLevelStyleNameBool 时不取有首行缩进的样式
        /// </summary>
        public List<KeyValuePair<string, OutlineLevel>> GetOutlineLevelMoreTitleStyleNameLst(Document doc, bool exceptionBodyTextStyleNameBool, bool exceptionIndentLevelStyleNameBool, OutlineLevel outlineLevel)
        {
            List<KeyValuePair<string, OutlineLevel>> list = new List<KeyValuePair<string, OutlineLevel>>();
            // A null document, or a request for BodyText, returns an empty list.
            if (doc == null || outlineLevel == OutlineLevel.BodyText)
            {
                return list;
            }
            foreach (Style style in doc.Styles)
            {
                // Built-in Heading 1–9 styles are skipped, so only other styles that carry the
                // requested outline level are returned. Each style adds at most one pair.
                if (style.StyleIdentifier >= StyleIdentifier.Heading1 && style.StyleIdentifier <= StyleIdentifier.Heading9)
                {
                    continue;
                }
                if (style.ParagraphFormat.OutlineLevel != outlineLevel)
                {
                    continue;
                }
                if (exceptionBodyTextStyleNameBool && style.Name.Contains("正文"))
                {
                    continue;
                }
                if (exceptionIndentLevelStyleNameBool && style.ParagraphFormat.FirstLineIndent > 0)
                {
                    continue;
                }
                list.Add(new KeyValuePair<string, OutlineLevel>(style.Name, outlineLevel));
            }
            return list;
        }
        #endregion

        #region 结果与日志
        /// <summary>
        /// 文档内各语言区域只提示一次：清空待提交的提示，startIndex 为封面（surplus 页）之后的第一个正文段落
        /// </summary>
        public void OnceAndOnlyOneMsg(Document doc, bool isThesis, int surplus, bool once, out int startIndex)
        {
            // ErrorMsg is emptied first, whatever follows.
            ErrorMsg.Clear();
            startIndex = 0;
            ParagraphCollection paragraphs = doc.FirstSection.Body.Paragraphs;
            for (int i = 0; i < paragraphs.Count; i++)
            {
                // The first direct body paragraph whose page number is greater than surplus sets
                // startIndex.
                if (doc.GetPageByParagraph(paragraphs[i]) > surplus)
                {
                    startIndex = i;
                    return;
                }
            }
            // If no paragraph lies past surplus pages, startIndex becomes the paragraph count,
            // which is an empty range.
            startIndex = paragraphs.Count;
        }

        /// <summary>
        /// 记下一条检查日志（错误点），并写日志
        /// </summary>
        public void setCheckLogInfo(string method, string message, Paragraph paragraph, FormatInfo formatInfo, Document doc, int pageNo, bool optimize)
        {
            // The message goes into both ErrorMessage and errorMessage. Document2DModel reads
            // errorMessage first.
            DocErrorPoint point = new DocErrorPoint(paragraph)
            {
                ErrorType = method,
                ErrorMessage = message,
                errorMessage = message,
                PageNum = pageNo,
                CheckResult = GlobalContext.CheckResult.ERROR
            };
            // Without a formatInfo, DocID and ErrorTitle keep their default values.
            if (formatInfo != null)
            {
                point.DocID = formatInfo.DocID;
                point.ErrorTitle = formatInfo.CheckName;
            }
            CheckLogInfos.Add(point);
            Log.Logger.Information("{Method}: {Message} (第{Page}页)", method, message, pageNo);
        }

        /// <summary>
        /// 当前执行的检查（类名）
        /// </summary>
        public string getExcuteMethod()
        {
            return GetType().Name;
        }

        /// <summary>
        /// 写一条检查日志：错误点记入 CheckLogInfos，文字写到 Serilog
        /// </summary>
        public void WriteLog(string taskId, Document doc, Paragraph paragraph, object connection, string fileName, DocErrorPoint error,
            string uid, string message, LogType logType, LogScope logScope, int pageCode)
        {
            // The Contains check stops the same error point from being added twice. The log line
            // is written even when error is null.
            if (error != null && !CheckLogInfos.Contains(error))
            {
                CheckLogInfos.Add(error);
            }
            Log.Logger.Information("[{Task}][{Type}][{Scope}] {File} {Uid}: {Message}", taskId, logType, logScope, fileName, uid, message);
        }

        /// <summary>
        /// 以 Run 与页码列表生成不符的结果
        /// </summary>
        public CheckMsg CretaeCheckMsg(Run run, FormatInfo formatInfo, LayoutCollector layoutCollector, List<int> pages, string errorAttribute, bool pass)
        {
            // The error point's paragraph is the Run's direct parent when that is a Paragraph. Its
            // page is the first entry of pages, or 0 when the list is null or empty.
            DocErrorPoint point = new DocErrorPoint(run == null ? null : run.ParentNode as Paragraph)
            {
                SourceRun = run,
                ErrorType = errorAttribute,
                ErrorMessage = errorAttribute,
                PageNum = pages != null && pages.Count > 0 ? pages[0] : 0
            };
            // The same point is stored as checkDetail and as the only item of rtnErrorMsgLst, and
            // the whole page list goes into ErrorPointLst.
            return new CheckMsg(pass)
            {
                ErrorPointLst = pages,
                msg = errorAttribute,
                checkDetail = point,
                rtnErrorMsgLst = new List<DocErrorPoint> { point }
            };
        }

        /// <summary>
        /// 错误点转为二维表：每行为 页码、文字、错误信息
        /// </summary>
        public List<List<string>> Document2DModel(List<DocErrorPoint> errorPoints)
        {
            List<List<string>> rows = new List<List<string>>();
            if (errorPoints == null)
            {
                return rows;
            }
            foreach (DocErrorPoint point in errorPoints)
            {
                // Each row has three cells: page, text and message. errorMessage is preferred, and
                // ErrorMessage is used when it is null. A null input gives an empty table.
                rows.Add(new List<string> { point.pageIndex.ToString(), point.text, point.errorMessage ?? point.ErrorMessage });
            }
            return rows;
        }

        /// <summary>
        /// 准备检查：按当前文档重新计算分页（limit 不为空时只在页数不超过它时计算）
        /// </summary>
        public void task(string code, Document doc, FormatInfo formatInfo, int? limit, LayoutCollector layoutCollector,
            bool optimize = false, bool updateFields = false, object proc = null)
        {
            if (doc == null)
            {
                return;
            }
            // With no limit, layout is always rebuilt. With a limit of 50, a 60-page document is
            // not laid out again.
            if (limit == null || doc.PageCount <= limit.Value)
            {
                doc.UpdatePageLayout();
            }
        }
        #endregion

        #region 参数
        /// <summary>
        /// 检查点的参数（按类名），没有时返回 null
        /// </summary>
        public Dictionary<string, string> GetParameter(Type type, FormatInfo formatInfo)
        {
            Dictionary<string, string> parameters;
            // Parameters are keyed by the check type's short class name. A null type, a null
            // formatInfo or a missing key gives null, not an empty dictionary.
            if (type == null || formatInfo == null || !formatInfo.CheckParameters.TryGetValue(type.Name, out parameters))
            {
                return null;
            }
            return parameters;
        }

        /// <summary>
        /// 知识库中该样式的格式，没有时为新的空格式
        /// </summary>
        public object GetKnowledgeFormatInfo(string styleFormat)
        {
            FormatInfo formatInfo;
            // A null or unknown style name gives a new empty FormatInfo, so the caller always gets
            // an object back.
            if (styleFormat != null && FormatInfo.KnowledgeFormats.TryGetValue(styleFormat, out formatInfo))
            {
                return formatInfo;
            }
            return new FormatInfo();
        }

        /// <summary>
        /// 按“分组.键”写入格式值
        /// </summary>
        public void SetChecFormatCodeInfo(FormatInfo formatInfo, Dictionary<string, object> values)
        {
            if (formatInfo == null || values == null)
            {
                return;
            }
            foreach (KeyValuePair<string, object> item in values)
            {
                // Keys are split at the first dot, so "TitleFormat.TitleSize" writes TitleSize in
                // group TitleFormat. A key with no dot, or one starting with a dot, goes to group
                // FontFormat under the whole key.
                int dot = item.Key.IndexOf('.');
                string group = dot > 0 ? item.Key.Substring(0, dot) : "FontFormat";
                string key = dot > 0 ? item.Key.Substring(dot + 1) : item.Key;
                Dictionary<string, string> groupValues;
                // A missing group is created and stored before writing, so later keys of the same
                // group reuse it.
                if (!formatInfo.CurrentFormat.TryGetValue(group, out groupValues))
                {
                    groupValues = new Dictionary<string, string>();
                    formatInfo.CurrentFormat[group] = groupValues;
                }
                // Values are stored as strings, with null kept as null. An existing key is
                // overwritten.
                groupValues[key] = item.Value == null ? null : item.Value.ToString();
            }
        }
        #endregion

        #region 颜色
        /// <summary>
        /// 颜色与十六进制 RGB（如 "000000"）是否相同；空颜色（自动）视为黑色
        /// </summary>
        public static bool isFontColorEqual(Color color, string hex)
        {
            // Alpha is masked off, so only RGB is compared, and an empty Color counts as 0
            // (black). For example, Color.Red gives 0xFF0000, which matches "FF0000" or "#FF0000".
            int rgb = color.IsEmpty ? 0 : color.ToArgb() & 0xFFFFFF;
            int target;
            // A null, empty or non-hex string fails to parse and returns false.
            if (!int.TryParse((hex ?? "").TrimStart('#'), System.Globalization.NumberStyles.HexNumber, null, out target))
            {
                return false;
            }
            return rgb == target;
        }

        /// <summary>
        /// 两个开关是否相同
        /// </summary>
        public static bool isFontColorEqual(bool actual, bool expected)
        {
            return actual == expected;
        }

        /// <summary>
        /// 文字颜色是否可见：不是全透明，也不是白色
        /// </summary>
        public static bool isTextVisable(Color color)
        {
            // An empty (automatic) colour counts as visible. Otherwise full transparency, or pure
            // white RGB with any alpha, counts as invisible, while near-white such as FEFEFE still
            // counts as visible.
            if (color.IsEmpty)
            {
                return true;
            }
            return color.A != 0 && (color.ToArgb() & 0xFFFFFF) != 0xFFFFFF;
        }
        #endregion

        #region 定位
        /// <summary>
        /// 段落的定位区域：只有页码（没有排版，得不到坐标）
        /// </summary>
        public XYRect GetDocXY(Paragraph paragraph, string label)
        {
            XYRect rect = new XYRect();
            if (paragraph != null && paragraph.Document != null)
            {
                // Subtracts 1 from the GetPageByParagraph result and clamps at 0. Coordinates keep
                // their defaults.
                rect.m_nPageIndex = Math.Max(paragraph.Document.GetPageByParagraph(paragraph) - 1, 0);
            }
            return rect;
        }

        /// <summary>
        /// 页面分类：首页、奇数页、偶数页
        /// </summary>
        public string GetStrByPageType(Document doc, int page)
        {
            // Page 1 is tested before parity. Then 3 gives 奇数页 and 4 gives 偶数页; 0, and negative
            // odd numbers (C# remainder -1), also give 偶数页.
            if (page == 1)
            {
                return "首页";
            }
            return page % 2 == 1 ? "奇数页" : "偶数页";
        }

        /// <summary>
        /// 要检查的页：start~end（可带 "page" 前缀，end 不大于 0 或超出时到最后一页）
        /// </summary>
        public List<int> GetPage(int pageCount, string start, string end)
        {
            // Unparsable values fall back to 1 for the start and pageCount for the end.
            int startPage = ParsePage(start, 1);
            int endPage = ParsePage(end, pageCount);
            // An end of 0 or less, or past the last page, is widened to pageCount, and a start
            // below 1 is raised to 1. With pageCount 10, start "page3" and end "0", the result is
            // pages 3 to 10. A start after the end gives an empty list.
            if (endPage <= 0 || endPage > pageCount)
            {
                endPage = pageCount;
            }
            List<int> pages = new List<int>();
            for (int page = Math.Max(startPage, 1); page <= endPage; page++)
            {
                pages.Add(page);
            }
            return pages;
        }

        /// <summary>
        /// Run 所在页（没有 Run 时为 0）
        /// </summary>
        public int GetPage(LayoutCollector layoutCollector, Run run)
        {
            if (run == null)
            {
                return 0;
            }
            // Uses the layout collector's start page when one is given, and otherwise looks up the
            // page from the Run's document.
            return layoutCollector != null ? layoutCollector.GetStartPageIndex(run) : run.Document.GetPageByParagraph(run);
        }

        private static int ParsePage(string value, int dflt)
        {
            int page;
            // Replace is case-sensitive and removes only lowercase "page". So "Page3" fails to
            // parse and falls back to dflt.
            return int.TryParse((value ?? "").Replace("page", "").Trim(), out page) ? page : dflt;
        }

        /// <summary>
        /// 第 index 个检查区域：[名称, 检查范围, 起始页, 结束页, 是否镜像]
        /// </summary>
        public List<string> GetRegion(FormatInfo formatInfo, int index)
        {
            // A region is returned only if it exists and has at least five entries. Otherwise the
            // default gives start "1" and end "0", which GetPage reads as page 1 to the last page,
            // with mirroring off.
            if (formatInfo != null && index >= 0 && index < formatInfo.Regions.Count && formatInfo.Regions[index].Count >= 5)
            {
                return formatInfo.Regions[index];
            }
            return new List<string> { "", "", "1", "0", "false" };
        }

        /// <summary>
        /// 镜像检查用的文档：按原文件重新打开的副本（没有原文件时为原文档）
        /// </summary>
        public Document GetMirrorDoc(Document doc)
        {
            // A separate Document is loaded only when the original file still exists on disk, and
            // edits to doc do not show in that copy. Otherwise the same instance is returned, and
            // changes made to it change the caller's document.
            if (doc != null && !string.IsNullOrEmpty(doc.OriginalFileName) && File.Exists(doc.OriginalFileName))
            {
                return new Document(doc.OriginalFileName);
            }
            return doc;
        }
        #endregion

        #region 说明文字
        /// <summary>
        /// n 个 HTML 空格
        /// </summary>
        public string Space(int n)
        {
            // A negative count is clamped to zero and gives an empty string.
            return string.Concat(Enumerable.Repeat("&nbsp;", Math.Max(n, 0)));
        }

        /// <summary>
        /// Display names for the TitleFormat child keys, used by ChildToString.
        /// </summary>
        private static readonly Dictionary<string, string> ChildNames = new Dictionary<string, string>
        {
            { "TitleName", "标题名称" },
            { "TitleSpace", "标题与页码间距" },
            { "TitleHanging", "悬挂缩进" },
            { "TitleNoBold", "不加粗" },
            { "TitleSize", "字号" },
            { "TitleLineSpace", "行距" },
            { "TitleLeftIndent", "左缩进" },
            { "TitleRightIndent", "右缩进" }
        };

        /// <summary>
        /// 子项说明：“名称：值”
        /// </summary>
        public string ChildToString(string child, string value)
        {
            string name;
            // An unknown key is shown as is, and a null key shows nothing before the colon. A null
            // or empty value reads 不限. For example, ("TitleSize", "小四") gives "字号：小四".
            if (!ChildNames.TryGetValue(child ?? "", out name))
            {
                name = child;
            }
            return name + "：" + (string.IsNullOrEmpty(value) ? "不限" : value);
        }

        /// <summary>
        /// Each of these getters reads one child of the TitleFormat group from formatInfo's current
        /// format.
        /// </summary>
        public string GetChildsTitleFontName(FormatInfo formatInfo) { return formatInfo.GetCurrentFormatInfo("TitleFormat", "TitleName"); }
        public string GetChildsTitleSpace(FormatInfo formatInfo) { return formatInfo.GetCurrentFormatInfo("TitleFormat", "TitleSpace"); }
        public string GetChildsTitleHanging(FormatInfo formatInfo) { return formatInfo.GetCurrentFormatInfo("TitleFormat", "TitleHanging"); }
        public string GetChildsTitleNoBold(FormatInfo formatInfo) { return formatInfo.GetCurrentFormatInfo("TitleFormat", "TitleNoBold"); }
        public string GetChildsTitleSize(FormatInfo formatInfo) { return formatInfo.GetCurrentFormatInfo("TitleFormat", "TitleSize"); }
        public string GetChildsTitleLineSpace(FormatInfo formatInfo) { return formatInfo.GetCurrentFormatInfo("TitleFormat", "TitleLineSpace"); }
        public string GetChildsTitleLeftIndent(FormatInfo formatInfo) { return formatInfo.GetCurrentFormatInfo("TitleFormat", "TitleLeftIndent"); }
        public string GetChildsTitleRightIndent(FormatInfo formatInfo) { return formatInfo.GetCurrentFormatInfo("TitleFormat", "TitleRightIndent"); }

        /// <summary>
        /// 是否要求小标题（TitleFormat.SmallCaption 为 1）
        /// </summary>
        public bool GetSmallCaption(FormatInfo formatInfo)
        {
            // Only the exact string "1" counts as required. A null formatInfo gives false.
            return formatInfo != null && formatInfo.GetCurrentFormatInfo("TitleFormat", "SmallCaption") == "1";
        }

        /// <summary>
        /// 字号是否相符（相差不到 0.5 磅）
        /// </summary>
        public bool CategroyCheckFontSize(decimal actual, decimal require)
        {
            // Decimal arithmetic keeps the test exact, and the tolerance is strict. 12 and 12.4
            // match, while 12 and 12.5 do not.
            return Math.Abs(actual - require) < 0.5m;
        }
        #endregion
    }
}
