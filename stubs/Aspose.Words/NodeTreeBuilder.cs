// Stand-in for Aspose.Words (a paid library not used here): builds the node tree from the OpenXml elements of a .docx.
using System.Collections.Generic;
using System.Linq;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Markup;
using Aspose.Words.Tables;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    internal static class NodeTreeBuilder
    {
        /// <summary>
        /// 把混有域字符、域代码、图形与文字的 w:r 拆成每段一种内容的多个 w:r（格式相同），
        /// 使每个节点对应一个 w:r。
        /// </summary>
        internal static void SplitRuns(OpenXmlElement root)
        {
            foreach (var r in root.Descendants<W.Run>().ToList())
            {
                var parts = new List<List<OpenXmlElement>>();
                string last = null;
                foreach (var c in r.ChildElements.Where(c => !(c is W.RunProperties)))
                {
                    var kind = Kind(c);
                    if (kind != last || kind == "fld" || kind == "shape") { parts.Add(new List<OpenXmlElement>()); last = kind; }
                    parts[parts.Count - 1].Add(c);
                }
                if (parts.Count < 2) continue;
                var rPr = r.RunProperties;
                OpenXmlElement after = r;
                foreach (var part in parts.Skip(1))
                {
                    var nr = new W.Run();
                    if (rPr != null) nr.AppendChild(rPr.CloneNode(true));
                    foreach (var c in part) { c.Remove(); nr.AppendChild(c); }
                    after.InsertAfterSelf(nr);
                    after = nr;
                }
            }
        }

        static string Kind(OpenXmlElement c)
        {
            if (c is W.FieldChar) return "fld";
            if (c is W.FieldCode || c is W.DeletedFieldCode) return "code";
            if (c is W.Drawing || c is W.Picture || c is W.EmbeddedObject || c.LocalName == "AlternateContent") return "shape";
            return "text";
        }

        internal static void Build(Document doc)
        {
            var main = doc.Package.MainDocumentPart;
            var body = main.Document.Body;
            // 节：以段落 pPr 中的 sectPr 结束，最后一节为 body 的 sectPr
            Section sec = null;
            void NewSection(W.SectionProperties sp)
            {
                sec = new Section(sp, doc);
                doc.Add(sec);
                sec.Add(new Body(doc) { El = body });
            }
            var pending = new List<OpenXmlElement>();
            foreach (var el in body.ChildElements)
            {
                if (el is W.SectionProperties) continue;
                pending.Add(el);
                var sp = (el as W.Paragraph)?.ParagraphProperties?.SectionProperties;
                if (sp != null) { Flush(sp); }
            }
            Flush(body.GetFirstChild<W.SectionProperties>());

            void Flush(W.SectionProperties sp)
            {
                if (sp == null && pending.Count == 0 && sec != null) return;
                NewSection(sp ?? new W.SectionProperties());
                foreach (var el in pending) Block(el, sec.Body, doc);
                pending.Clear();
                // 页眉页脚
                if (sp == null) return;
                foreach (var hr in sp.Elements<W.HeaderFooterReferenceType>())
                {
                    var part = main.GetPartById(hr.Id?.Value ?? "");
                    var root = part?.RootElement;
                    if (root == null) continue;
                    var t = hr.Type?.Value;
                    bool header = hr is W.HeaderReference;
                    var type = t == W.HeaderFooterValues.First ? (header ? HeaderFooterType.HeaderFirst : HeaderFooterType.FooterFirst)
                        : t == W.HeaderFooterValues.Even ? (header ? HeaderFooterType.HeaderEven : HeaderFooterType.FooterEven)
                        : (header ? HeaderFooterType.HeaderPrimary : HeaderFooterType.FooterPrimary);
                    var hf = new HeaderFooter(root, type, doc);
                    sec.Add(hf);
                    foreach (var el in root.ChildElements) Block(el, hf, doc);
                }
            }
            Field.Link(doc);
        }

        /// <summary>块级元素：段落、表格、内容控件</summary>
        static void Block(OpenXmlElement el, CompositeNode parent, Document doc)
        {
            switch (el)
            {
                case W.Paragraph p:
                    var para = new Paragraph(p, doc);
                    parent.Add(para);
                    foreach (var c in p.ChildElements) Inline(c, para, doc, null);
                    break;
                case W.Table t:
                    var table = new Table(t, doc);
                    parent.Add(table);
                    foreach (var r in Flat(t, x => x is W.TableRow).OfType<W.TableRow>())
                    {
                        var row = new Row(r, doc);
                        table.Add(row);
                        foreach (var c in Flat(r, x => x is W.TableCell).OfType<W.TableCell>())
                        {
                            var cell = new Cell(c, doc);
                            row.Add(cell);
                            foreach (var b in c.ChildElements) Block(b, cell, doc);
                        }
                    }
                    break;
                case W.SdtBlock sdt:
                    var tag = new StructuredDocumentTag(sdt, doc);
                    parent.Add(tag);
                    foreach (var c in sdt.SdtContentBlock?.ChildElements ?? Enumerable.Empty<OpenXmlElement>()) Block(c, tag, doc);
                    break;
                case W.CustomXmlBlock _:
                    foreach (var c in el.ChildElements) Block(c, parent, doc);
                    break;
            }
        }

        /// <summary>行、单元格可能包在 customXml / sdt 中</summary>
        static IEnumerable<OpenXmlElement> Flat(OpenXmlElement el, System.Func<OpenXmlElement, bool> want)
        {
            foreach (var c in el.ChildElements)
            {
                if (want(c)) yield return c;
                else if (c is W.CustomXmlRow || c is W.SdtRow || c is W.CustomXmlCell || c is W.SdtCell || c is W.SdtContentRow || c is W.SdtContentCell)
                    foreach (var d in Flat(c, want)) yield return d;
            }
        }

        /// <summary>行内元素；超链接与简单域展开为 域开始、域代码、分隔、结果、域结束</summary>
        static void Inline(OpenXmlElement el, CompositeNode parent, Document doc, string revision)
        {
            switch (el)
            {
                case W.Run r:
                    Node n;
                    var first = r.ChildElements.FirstOrDefault(c => !(c is W.RunProperties));
                    var kind = first == null ? "text" : Kind(first);
                    if (kind == "fld")
                    {
                        var t = ((W.FieldChar)first).FieldCharType?.Value;
                        n = t == W.FieldCharValues.Begin ? new FieldStart() : t == W.FieldCharValues.Separate ? (Node)new FieldSeparator() : new FieldEnd();
                        n.El = r; n.Doc = doc;
                    }
                    else if (kind == "shape")
                    {
                        var shape = new Shape(r, doc);
                        parent.Add(shape);
                        // 文本框内容（mc:AlternateContent 只取 Choice，免得重复）
                        var boxes = r.Descendants<W.TextBoxContent>().Where(b => !b.Ancestors().Any(a => a.LocalName == "Fallback"));
                        foreach (var box in boxes) foreach (var c in box.ChildElements) Block(c, shape, doc);
                        return;
                    }
                    else n = new Run(r, doc);
                    ((Inline)n).RevisionKind = revision;
                    parent.Add(n);
                    break;
                case W.Hyperlink h:
                    var code = h.Anchor?.Value != null ? $" HYPERLINK \\l \"{h.Anchor.Value}\" " : $" HYPERLINK \"{Target(doc, h.Id?.Value)}\" ";
                    Virtual(parent, doc, code, () => { foreach (var c in h.ChildElements) Inline(c, parent, doc, revision); });
                    break;
                case W.SimpleField f:
                    Virtual(parent, doc, f.Instruction?.Value ?? "", () => { foreach (var c in f.ChildElements) Inline(c, parent, doc, revision); });
                    break;
                case W.InsertedRun _:
                    foreach (var c in el.ChildElements) Inline(c, parent, doc, "ins");
                    break;
                case W.DeletedRun _:
                    foreach (var c in el.ChildElements) Inline(c, parent, doc, "del");
                    break;
                case W.SdtRun sdt:
                    var tag = new StructuredDocumentTag(sdt, doc);
                    parent.Add(tag);
                    foreach (var c in sdt.SdtContentRun?.ChildElements ?? Enumerable.Empty<OpenXmlElement>()) Inline(c, tag, doc, revision);
                    break;
                // Only bookmark starts become nodes here. A w:bookmarkEnd falls to the default
                // case and is dropped, while Aspose.Words keeps BookmarkEnd nodes in the tree.
                case W.BookmarkStart b:
                    parent.Add(new BookmarkStart(b, doc));
                    break;
                // customXml and smart-tag wrappers add no node in this stub and their content goes
                // straight into the parent. Aspose.Words keeps such markup as CustomXmlMarkup and
                // SmartTag nodes.
                case W.CustomXmlRun _: case W.MoveToRun _: case W.MoveFromRun _:
                    foreach (var c in el.ChildElements) Inline(c, parent, doc, el is W.MoveFromRun ? "del" : el is W.MoveToRun ? "ins" : revision);
                    break;
                default:
                    if (el.LocalName == "dir" || el.LocalName == "bdo" || el.LocalName == "smartTag") foreach (var c in el.ChildElements) Inline(c, parent, doc, revision);
                    break;
            }
        }

        static void Virtual(CompositeNode parent, Document doc, string code, System.Action content)
        {
            parent.Add(new FieldStart());
            parent.Add(new Run(code, doc));
            parent.Add(new FieldSeparator());
            content();
            parent.Add(new FieldEnd());
        }

        static string Target(Document doc, string id)
        {
            if (id == null) return "";
            return doc.Package.MainDocumentPart.HyperlinkRelationships.FirstOrDefault(h => h.Id == id)?.Uri.ToString() ?? "";
        }
    }
}
