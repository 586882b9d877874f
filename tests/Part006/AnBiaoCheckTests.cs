/*
 * Runs the 暗标 checks end to end. MakeDoc writes small .docx files with a fixed style set, Para and
 * Toc build the paragraphs, and Template builds the JSON check template. Check puts the path and
 * template into GlobalQingBiao.gPro, resets gDate, finds the 暗标 file, runs GetAnBiaoErrCnt and
 * returns the findings as "rule|page|message". All of this uses shared static state (gPro, gDate,
 * CheckResult), so the class is in the "Part007" collection and xUnit does not run it at the same
 * time as the other classes there. Each test gets its own temp directory.
 */
using System;
using System.IO;
using System.Linq;
using CalroVo.Bizlogic.QingBiaoHelper;
using CalroVo.Bizlogic.QingBiaoModel;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests.Part006
{
    /// <summary>
    /// 暗标检查：AnBiaoHelper 在另一个 AppDomain 中从 DLL\RuleDll\ 加载 006 的检查点库，按模板检查测试生成的 .docx
    /// </summary>
    [Collection("Part007")]
    public class AnBiaoCheckTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test has its own directory, created by
        /// the constructor and removed by Dispose.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "p006_" + Guid.NewGuid().ToString("N"));

        public AnBiaoCheckTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// 生成 .docx（标题1、标题2、目录1 样式）
        /// </summary>
        private string MakeDoc(string name, params OpenXmlElement[] body)
        {
            string path = Path.Combine(_dir, name);
            using (WordprocessingDocument doc = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = doc.AddMainDocumentPart();
                // Heading1 and Heading2 carry outline levels 0 and 1, TOC1 is the TOC paragraph
                // style, and BoldBody adds bold through the style, so bold can come without any
                // run property.
                main.AddNewPart<StyleDefinitionsPart>().Styles = new Styles(
                    new Style(new StyleName { Val = "Normal" }) { Type = StyleValues.Paragraph, StyleId = "Normal", Default = true },
                    new Style(new StyleName { Val = "heading 1" }, new BasedOn { Val = "Normal" },
                        new StyleParagraphProperties(new OutlineLevel { Val = 0 })) { Type = StyleValues.Paragraph, StyleId = "Heading1" },
                    new Style(new StyleName { Val = "heading 2" }, new BasedOn { Val = "Normal" },
                        new StyleParagraphProperties(new OutlineLevel { Val = 1 })) { Type = StyleValues.Paragraph, StyleId = "Heading2" },
                    new Style(new StyleName { Val = "toc 1" }, new BasedOn { Val = "Normal" }) { Type = StyleValues.Paragraph, StyleId = "TOC1" },
                    new Style(new StyleName { Val = "Bold Body" }, new BasedOn { Val = "Normal" },
                        new StyleRunProperties(new Bold())) { Type = StyleValues.Paragraph, StyleId = "BoldBody" });
                // The empty SectionProperties is always appended as the last body element, after
                // the caller's content.
                main.Document = new Document(new Body(body.Concat(new OpenXmlElement[] { new SectionProperties() })));
            }
            return path;
        }

        /// <summary>
        /// A null style leaves no style id. The extra paragraph property is appended after the
        /// style id, a null text gives a paragraph with no run, and a run property goes into the
        /// one run's RunProperties.
        /// </summary>
        private static Paragraph Para(string text, string style = null, OpenXmlElement runProperty = null, OpenXmlElement paragraphProperty = null)
        {
            ParagraphProperties properties = new ParagraphProperties();
            if (style != null)
                properties.ParagraphStyleId = new ParagraphStyleId { Val = style };
            if (paragraphProperty != null)
                properties.AppendChild(paragraphProperty);
            Paragraph p = new Paragraph(properties);
            if (text != null)
                p.AppendChild(new Run(new RunProperties(runProperty == null ? new OpenXmlElement[0] : new[] { runProperty }), new Text(text)));
            return p;
        }

        /// <summary>
        /// 目录域段落，结果文字为 text
        /// </summary>
        private static Paragraph Toc(string text)
        {
            // Builds a complex field: begin, the TOC \o "1-3" instruction, separate, a run holding
            // the result text, then end; the text is what the field shows.
            return new Paragraph(new ParagraphProperties(new ParagraphStyleId { Val = "TOC1" }),
                new Run(new FieldChar { FieldCharType = FieldCharValues.Begin }), new Run(new FieldCode(" TOC \\o \"1-3\" ")),
                new Run(new FieldChar { FieldCharType = FieldCharValues.Separate }), new Run(new Text(text)),
                new Run(new FieldChar { FieldCharType = FieldCharValues.End }));
        }

        /// <summary>
        /// 暗标模板：一个站点，节点为 模板编码 -> kvalue（"1"，字号节点为“小四”）
        /// </summary>
        private static string Template(params string[] codes)
        {
            // Each code becomes a node whose nodevalue is itself a compact JSON string holding
            // kvalue. That value is "1" for every code except A0101, which gets "小四".
            JArray nodes = new JArray(codes.Select(c => new JObject { { "nodecode", c }, { "nodevalue", new JObject { { "kvalue", c == "A0101" ? "小四" : "1" } }.ToString(Formatting.None) } }));
            return new JObject { { "anbiaoformat", new JObject { { "sites", new JArray { new JObject { { "sitename", "暗标" }, { "nodes", nodes } } } } } } }.ToString();
        }

        /// <summary>
        /// 像清标那样：投标文件路径与模板放进 gPro，找暗标文件，检查；返回 检查点|页码|信息
        /// </summary>
        private static string[] Check(string tbFilePath, string template)
        {
            // gPro and gDate are replaced on every call, so a finding or ErrCnt from an earlier
            // Check cannot carry over.
            GlobalQingBiao.gPro = new QingBiao_Pro { TBFilePath = tbFilePath, AnBiaoFormat = template };
            GlobalQingBiao.gDate = new QingBiao_Data();
            Assert.True(AnBiaoHelper.GetAnBiaoFilePath().isSuccess);
            AnBiaoHelper.GetAnBiaoErrCnt();
            // CheckResult["Findings"] is a JSON array of objects with Rule, Page and Message
            // fields.
            string[] findings = JArray.Parse(AnBiaoHelper.CheckResult["Findings"]).Select(f => f["Rule"] + "|" + f["Page"] + "|" + f["Message"]).ToArray();
            // The error count kept in gDate must match the number of findings reported.
            Assert.Equal(findings.Length, GlobalQingBiao.gDate.AnBiaoInfo.ErrCnt);
            return findings;
        }

        /// <summary>
        /// 正文：加粗的 Run、样式带来的加粗、有下划线的 Run、段前分页；
        /// 未设段中不分页的段落（其一为空段落）与同页两个含英文逗号的段落，各段落各算一个错误
        /// </summary>
        [Fact]
        public void Body_BoldUnderlineAndPageBreakBefore()
        {
            string path = MakeDoc("技术标.docx",
                Para("正文加粗", null, new Bold()),
                Para("样式加粗", "BoldBody"),
                Para("正文,下划线", null, new Underline { Val = UnderlineValues.Single }),
                Para("分页段落", null, null, new PageBreakBefore()),
                Para("正文"));
            // A bold run is reported with its text in 【】, while the bold that comes from the
            // BoldBody style is reported without text. The PageBreakBefore paragraph is on page 2
            // because its own break starts a new page.
            Assert.Equal(new[]
            {
                "ParagraphFontBold|1|【正文加粗】不能使用加粗!加粗需要正常化",
                "ParagraphFontBold|1|不能使用加粗!加粗需要正常化",
                "ParagraphFontUnder|1|当前检查文字中存在下划线错误",
                "ParagraphPageBreakBefore|2|检测到，段落设置段前分页"
            }, Check(path, Template("A0195", "A0197", "A0267")));
            Assert.Equal(new[]
            {
                "ParagraphFontUnder|1|当前检查文字中存在下划线错误",
                "ParagraphFontUnder|1|当前检查文字中存在下划线错误",
                "ParagraphKeepTogether|1|第1行存在段落中间分页",
                "ParagraphKeepTogether|1|第2行存在段落中间分页"
            }, Check(MakeDoc("段落.docx", Para("正文,一"), Para(null), Para("正文,二", null, null, new KeepLines())), Template("A0266", "A0197")));
        }

        /// <summary>
        /// 标题：空标题段落；二级标题下没有子章节就接一级标题
        /// </summary>
        [Fact]
        public void Headings_EmptyHeadingAndChapterWithoutSubsections()
        {
            string path = MakeDoc("技术标.docx",
                Para("第一章 概述", "Heading1"),
                Para("一、小节", "Heading2"),
                Para("第二章 方案", "Heading1"),
                Para(null, "Heading1"),
                Para("正文"));
            // The empty Heading1 gives ParagraphNullSpace. "一、小节" is followed directly by a
            // Heading1, so it has no subsections and is reported with its text plus "\r\n".
            Assert.Equal(new[]
            {
                "ParagraphNullSpace|1|检测到，空大纲内容",
                "ParagraphPictureForQingHai|1|当前【一、小节\r\n】处存在错误：章节下无图形或图片但是没有子章节。"
            }, Check(path, Template("A0263", "A0213")));

            // 后一节里的标题同样检查
            path = MakeDoc("技术标2.docx",
                Para("第一章 概述", "Heading1"),
                Para("正文", null, null, new SectionProperties()),
                Para("一、小节", "Heading2"),
                Para("第二章 方案", "Heading1"),
                Para("正文"));
            // The section break in the second paragraph puts the later heading on page 2, and that
            // heading is still checked.
            Assert.Equal(new[] { "ParagraphPictureForQingHai|2|当前【一、小节\r\n】处存在错误：章节下无图形或图片但是没有子章节。" },
                Check(path, Template("A0213")));

            // 标题下只有表格的不报；同级标题紧接同级标题的报出
            path = MakeDoc("技术标3.docx",
                Para("第一章 概述", "Heading1"),
                Para("一、表格", "Heading2"),
                new Table(new TableRow(new TableCell(Para("表格文字")))),
                Para("二、空节", "Heading2"),
                Para("三、小节", "Heading2"),
                Para("正文"));
            // "一、表格" has only a table under it and passes. "二、空节" is followed directly by the
            // same-level "三、小节" and is reported. "三、小节" has body text after it and passes.
            Assert.Equal(new[] { "ParagraphPictureForQingHai|1|当前【二、空节\r\n】处存在错误：章节下无图形或图片但是没有子章节。" },
                Check(path, Template("A0213")));
        }

        /// <summary>
        /// 编号标题的首行缩进不对：先量后改，错误报出
        /// </summary>
        [Fact]
        public void NumberedTitles_WrongFirstLineIndent()
        {
            Paragraph h1 = Para("概述", "Heading1", null, new Indentation { FirstLine = "420" });
            h1.ParagraphProperties.AppendChild(new NumberingProperties(new NumberingLevelReference { Val = 0 }, new NumberingId { Val = 1 }));
            Paragraph h2 = Para("小节", "Heading2", null, new Indentation { FirstLine = "420" });
            h2.ParagraphProperties.AppendChild(new NumberingProperties(new NumberingLevelReference { Val = 1 }, new NumberingId { Val = 1 }));
            string path = MakeDoc("技术标.docx", Para("前言"), h1, h2, Para("正文内容。"));
            // The numbering part is added by reopening the package, since MakeDoc writes only
            // styles and the document. Abstract numbering 1 has the levels "%1." and "%1.%2", and
            // instance 1 points to it, matching the NumberingId on both headings.
            using (WordprocessingDocument d = WordprocessingDocument.Open(path, true))
                d.MainDocumentPart.AddNewPart<NumberingDefinitionsPart>().Numbering = new Numbering(
                    new AbstractNum(new Level(new NumberingFormat { Val = NumberFormatValues.Decimal }, new LevelText { Val = "%1." }) { LevelIndex = 0 },
                                    new Level(new NumberingFormat { Val = NumberFormatValues.Decimal }, new LevelText { Val = "%1.%2" }) { LevelIndex = 1 }) { AbstractNumberId = 1 },
                    new NumberingInstance(new AbstractNumId { Val = 1 }) { NumberID = 1 });
            string message = "|0|“第零章-第零节、拼音和英文段落”，首行缩进错误，应采用统一的首行缩进0.74cm！";
            // Each template picks one rule, and all three report the same message on page 0, once
            // for each heading level and once for the general rule.
            Assert.Equal(new[] { "TitleFirstLineIndentLevel1" + message }, Check(path, Template("A0396")));
            Assert.Equal(new[] { "TitleFirstLineIndentLevel2" + message }, Check(path, Template("A0377")));
            Assert.Equal(new[] { "TitleFirstIndent" + message }, Check(path, Template("A0143")));
        }

        /// <summary>
        /// 表格：单元格中的彩色文字；黑色文字的表格通过
        /// </summary>
        [Fact]
        public void Tables_ColoredCellText()
        {
            string template = Template("A0323");
            // Only the colour of the cell text differs: black passes, and FF0000 is reported under
            // CoverFontColor.
            Assert.Empty(Check(MakeDoc("黑.docx", Para("正文"), new Table(new TableRow(new TableCell(Para("表格文字"))))), template));
            Assert.Equal(new[] { "CoverFontColor|1|封面字体颜色存在错误" },
                Check(MakeDoc("红.docx", Para("正文"), new Table(new TableRow(new TableCell(Para("表格文字", null, new Color { Val = "FF0000" }))))), template));
        }

        /// <summary>
        /// 目录：目录内容含全角逗号；没有目录
        /// </summary>
        [Fact]
        public void Toc_CommaAndMissingToc()
        {
            string template = Template("A0091", "A0095");
            // The rule names in the findings (A0160, A0164) are not the template codes. A
            // full-width comma in the TOC result text triggers the first, and a document with no
            // TOC field triggers the second; both report page 0.
            Assert.Equal(new[] { "TilteContentA0160|0|内容前包含逗号" }, Check(MakeDoc("技术标.docx", Toc("第一章，概述 1"), Para("第一章 概述", "Heading1")), template));
            Assert.Equal(new[] { "TilteContentA0164|0|没有目录" }, Check(MakeDoc("无目录.docx", Para("第一章 概述", "Heading1")), template));
        }

        /// <summary>
        /// 文档：投标文件夹中取名称含“暗标”的文档；整洁的文档（正文段落设段中不分页）在全部有代码的检查点（A0163 要求含逗号，与 A0160 相反，不选）
        /// 与空检查点（A0029、A0196、A0215）下为0个错误；
        /// 十一页的文档报“暗标文件超出10页”；没有 Word 文档时为“没有暗标文件”
        /// </summary>
        [Fact]
        public void Document_FindsFileCleanDocumentAndPageLimit()
        {
            string[] codes = ("A0002 A0030 A0091 A0092 A0093 A0095 A0096 A0101 A0103 A0114 A0115 A0116 A0117 A0119 A0127 A0128 A0135 A0143 A0145 A0147 A0151 A0171 " +
                "A0195 A0197 A0213 A0263 A0266 A0267 A0323 A0355 A0356 A0357 A0377 A0378 A0379 A0380 A0387 A0388 A0389 A0396 A0029 A0196 A0215").Split(' ');
            string folder = Path.Combine(_dir, "投标文件");
            Directory.CreateDirectory(folder);
            MakeDoc("投标文件/商务标.docx", Para("正文,加粗", null, new Bold()));
            // Every body paragraph carries KeepLines, so the ParagraphKeepTogether rule seen in
            // the earlier test has nothing to report.
            MakeDoc("投标文件/暗标.docx",
                Toc("第一章 概述 1"),
                Para("第一章 概述", "Heading1", null, new KeepLines()),
                Para("一、小节", "Heading2", null, new KeepLines()),
                Para("正文内容。", null, null, new KeepLines()),
                new Table(new TableRow(new TableCell(Para("表格文字")))),
                Para("正文", null, null, new KeepLines()));
            Assert.Empty(Check(folder, Template(codes)));
            Assert.Equal(Path.Combine(folder, "暗标.docx"), AnBiaoHelper.GetAnBiaoFilePath().msg);
            Assert.Equal("1", AnBiaoHelper.CheckResult["PageCount"]);

            // Each paragraph after the first starts with PageBreakBefore, which makes 11 pages.
            string eleven = MakeDoc("长.docx", Enumerable.Range(1, 11).Select(i => (OpenXmlElement)Para("第" + i + "页", null, null, i > 1 ? new PageBreakBefore() : null)).ToArray());
            Exception ex = Assert.ThrowsAny<Exception>(() => Check(eleven, Template("A0267")));
            Assert.Contains("暗标文件超出10页", ex.Message);
            // ErrCnt is still 10 after the throw, which matches the ten paragraphs that carry
            // PageBreakBefore under A0267.
            Assert.Equal(10, GlobalQingBiao.gDate.AnBiaoInfo.ErrCnt);

            // The folder "空" is never created, so no Word document can be found.
            GlobalQingBiao.gPro = new QingBiao_Pro { TBFilePath = Path.Combine(_dir, "空") };
            Assert.Equal("没有暗标文件", AnBiaoHelper.GetAnBiaoFilePath().msg);
        }
    }
}
