/*
 * Judges the text colour on the cover, meaning the body of the first section; Optimize recolours
 * what fails. Both methods walk runs and WordArt shapes in body paragraphs, runs in tables nested
 * in those paragraphs, and runs and shapes in every cell paragraph of body-level tables. The rule
 * depends on param: by default, a visible run or a shape whose colour does not match 000000 fails;
 * when param is the interned "allowTableFontColor", only a non-matching run or shape that has a
 * shadow fails. Check stops at the first failure; Optimize recolours every failing node and
 * reports the last one.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using System;
using System.Collections.Generic;
using System.Drawing;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Util;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 封面或者目录字体颜色检查规则类
    /// 功能：检查文档封面或者目录部分的字体颜色是否符合要求，通常需要为黑色
    /// </summary>
    /// <summary>
    /// 字体颜色检查规则类
    /// 检查文档首段（封面或目录部分）的Run,TableRun,ShapeRun节点字体颜色是否为要求的颜色值（默认为ARGB(0,0,0)）
    /// </summary>
    [CheckMethod(runType: "Run;TableRun;ShapeRun", configType: "Run;TableRun;ShapeRun", paramSetting:"TableRun:allowTableFontColor;ShapeRun:allowTableFontColor", paramDefaultValue :true)]
    public class CoverFontColorCheckClass : CheckBase
    {
        /// <summary>
        /// 全文检查方法
        /// 扫描整个文档，检查首段节点（封面或目录部分）的字体颜色是否符合要求
        /// </summary>
        /// <param name="checkItemName">检查项名称</param>
        /// <param name="doc">Word文档对象</param>
        /// <param name="param">检查参数</param>
        /// <param name="baseConfig">基础配置信息</param>
        /// <param name="layoutCollector">布局收集器</param>
        /// <param name="pageNumber">页码</param>
        /// <returns>检查结果消息</returns>
        public override CheckMsg Check(string checkItemName, Document doc, object param, FormatInfo baseConfig, LayoutCollector layoutCollector, int pageNumber)
        {
            // errorPoint doubles as the stop flag: each null test after a loop reads it to decide
            // whether to leave.
            DocErrorPoint errorPoint = null;
            // Reassigned before any comparison, so every later == test sees the interned instance.
            if (param is string) param = string.Intern((string)param);

            // Only the first section's body is walked; its headers, footers and later sections are
            // not examined. Body nodes other than Paragraph and Table are passed over.
            foreach (var paragraph in doc.FirstSection.Body.ChildNodes)
            {
                if (paragraph is Paragraph)
                {
                    // Each child of the paragraph is tried as a Run, a Table or a Shape; any other
                    // kind of child is ignored.
                    foreach (var runNode in (paragraph as Paragraph).ChildNodes)
                    {
                        if (runNode is Run)
                        {
                            System.Drawing.Color fontColor = (runNode as Run).Font.Color;
                            // Default mode: a run fails when isTextVisable accepts its colour and
                            // isFontColorEqual does not match that colour to 000000. In
                            // allowTableFontColor mode the last clause is false, so this test
                            // never fires and only the shadow test below applies.
                            if (isTextVisable(fontColor) && !isFontColorEqual(fontColor, "000000") && !(param != null && param == "allowTableFontColor"))
                            {
                                errorPoint = new DocErrorPoint()
                                {
                                    errorMessage = "封面字体颜色存在错误",
                                    errorPosition = new DocPosition() { paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph), runIndex = (paragraph as Paragraph).ChildNodes.IndexOf(runNode) }
                                };
                                // Leaves the loop over this paragraph's children; the null test
                                // after that loop then ends the walk of the body.
                                break;
                            }
                            // param is typed object, so == compares references here. It matches
                            // only the same string instance, such as the interned literal; a string
                            // param is interned on entry, so equal strings match too. Any other
                            // param, null included, selects the default mode.
                            if (param != null && param == "allowTableFontColor")
                            {
                                // Allow mode: a run that does not match 000000 fails only when
                                // Font.Shadow is set, and isTextVisable is not consulted. Example:
                                // a red run without a shadow passes here and fails with one, while
                                // in default mode a visible red run fails either way.
                                if (!isFontColorEqual(fontColor, "000000") && isFontColorEqual((runNode as Run).Font.Shadow, true))
                                {
                                    errorPoint = new DocErrorPoint()
                                    {
                                        errorMessage = "封面字体颜色存在错误",
                                        errorPosition = new DocPosition() { paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph), runIndex = (paragraph as Paragraph).ChildNodes.IndexOf(runNode) }
                                    };
                                    break;
                                }
                            }
                        }
                        else if (runNode is Aspose.Words.Tables.Table)
                        {
                            // A table met among a paragraph's children is walked row by row, cell
                            // by cell and paragraph by paragraph, and only its runs are judged;
                            // shapes inside it are not examined in this branch.
                            foreach (var t1 in (runNode as Aspose.Words.Tables.Table).Rows)
                            {
                                foreach (var t2 in (t1 as Aspose.Words.Tables.Row).Cells)
                                {
                                    foreach (var t3 in (t2 as Aspose.Words.Tables.Cell).Paragraphs)
                                    {
                                        foreach (var t4 in (t3 as Paragraph).ChildNodes)
                                        {
                                            if (t4 is Run)
                                            {
                                                System.Drawing.Color fontColor = (t4 as Run).Font.Color;
                                                // The same two-mode rules as for runs that sit
                                                // directly in a paragraph.
                                                if (isTextVisable(fontColor) && !isFontColorEqual(fontColor, "000000") && !(param != null && param == "allowTableFontColor"))
                                                {
                                                    errorPoint = new DocErrorPoint()
                                                    {
                                                        errorMessage = "封面字体颜色存在错误",
                                                        errorPosition = new DocPosition() { paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(t3 as Paragraph), runIndex = (t3 as Paragraph).ChildNodes.IndexOf(t4 as Run) }
                                                    };
                                                    // Leaves only the loop over the cell paragraph's
                                                    // children; the null tests placed after the cell and
                                                    // row loops end the rest of the table.
                                                    break;
                                                }
                                                if (param != null && param == "allowTableFontColor")
                                                {
                                                    if (!isFontColorEqual(fontColor, "000000")&&isFontColorEqual((t4 as Run).Font.Shadow,true))
                                                    {
                                                        errorPoint = new DocErrorPoint()
                                                        {
                                                            errorMessage = "封面字体颜色存在错误",
                                                            errorPosition = new DocPosition() { paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(t3 as Paragraph), runIndex = (t3 as Paragraph).ChildNodes.IndexOf(t4 as Run) }
                                                        };
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Tested once all paragraphs of a cell have been visited; it
                                    // stops the remaining cells of the row.
                                    if (errorPoint != null)
                                    {
                                        break;
                                    }
                                }
                                // Stops the remaining rows once any cell has recorded a failure.
                                if (errorPoint != null)
                                {
                                    break;
                                }
                            }
                        }
                        else if (runNode is Aspose.Words.Drawing.Shape)
                        {
                            // Only shapes whose TextPath holds text, that is WordArt, are judged.
                            // Their Fill.Color stands in for a font colour, and isTextVisable is
                            // not applied to them.
                            if ((runNode as Aspose.Words.Drawing.Shape).TextPath.Text.Length > 0)
                            {
                                // Default mode for shapes: any fill that isFontColorEqual does not
                                // match to 000000 fails.
                                if (!isFontColorEqual((runNode as Aspose.Words.Drawing.Shape).Fill.Color, "000000") && !(param != null && param == "allowTableFontColor"))
                                {
                                    errorPoint = new DocErrorPoint()
                                    {
                                        errorMessage = "封面字体颜色存在错误",
                                        errorPosition = new DocPosition() { paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph), runIndex = (paragraph as Paragraph).ChildNodes.IndexOf(runNode) }
                                    };
                                    break;
                                }
                                if (param != null && param == "allowTableFontColor")
                                {
                                    // Allow mode for shapes reads TextPath.Shadow where runs read
                                    // Font.Shadow.
                                    if (!isFontColorEqual((runNode as Aspose.Words.Drawing.Shape).Fill.Color, "000000") && isFontColorEqual((runNode as Aspose.Words.Drawing.Shape).TextPath.Shadow, true))
                                    {
                                        errorPoint = new DocErrorPoint()
                                        {
                                            errorMessage = "封面字体颜色存在错误",
                                            errorPosition = new DocPosition() { paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph), runIndex = (paragraph as Paragraph).ChildNodes.IndexOf(runNode) }
                                        };
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Ends the walk of the body once a failure has been recorded inside this
                    // paragraph.
                    if (errorPoint != null)
                    {
                        break;
                    }
                }
                else if (paragraph is Aspose.Words.Tables.Table)
                {
                    // Body-level tables: every run and every WordArt shape in every cell paragraph
                    // is judged with the same two-mode rules.
                    foreach (var t1 in (paragraph as Aspose.Words.Tables.Table).Rows)
                    {
                        foreach (var t2 in (t1 as Aspose.Words.Tables.Row).Cells)
                        {
                            foreach (var t3 in (t2 as Aspose.Words.Tables.Cell).Paragraphs)
                            {
                                foreach (var t4 in (t3 as Paragraph).ChildNodes)
                                {
                                    if (t4 is Run)
                                    {
                                        System.Drawing.Color fontColor = (t4 as Run).Font.Color;
                                        // Default-mode test for a run in a body-level table,
                                        // identical to the one used for paragraph runs.
                                        if (isTextVisable(fontColor) && !isFontColorEqual(fontColor, "000000") && !(param != null && param == "allowTableFontColor"))
                                        {
                                            errorPoint = new DocErrorPoint()
                                            {
                                                errorMessage = "封面字体颜色存在错误",
                                                errorPosition = new DocPosition() { paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph), runIndex = (t3 as Paragraph).ChildNodes.IndexOf(t4 as Run) }
                                            };
                                            break;
                                        }
                                        if (param != null && param == "allowTableFontColor")
                                        {
                                            // Allow mode in table cells: the run fails only when
                                            // it does not match 000000 and its Font.Shadow is set.
                                            if (!isFontColorEqual(fontColor, "000000") && isFontColorEqual((t4 as Run).Font.Shadow, true))
                                            {
                                                errorPoint = new DocErrorPoint()
                                                {
                                                    errorMessage = "封面字体颜色存在错误",
                                                    errorPosition = new DocPosition() { paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph), runIndex = (t3 as Paragraph).ChildNodes.IndexOf(t4 as Run) }
                                                };
                                                break;
                                            }
                                        }
                                    }
                                    else if (t4 is Aspose.Words.Drawing.Shape)
                                    {
                                        // Cell shapes are judged only when they carry TextPath
                                        // text, exactly like shapes in body paragraphs.
                                        if ((t4 as Aspose.Words.Drawing.Shape).TextPath.Text.Length > 0)
                                        {
                                            if (!isFontColorEqual((t4 as Aspose.Words.Drawing.Shape).Fill.Color, "000000") && !(param != null && param == "allowTableFontColor"))
                                            {
                                                errorPoint = new DocErrorPoint()
                                                {
                                                    errorMessage = "封面字体颜色存在错误",
                                                    errorPosition = new DocPosition() { paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph), runIndex = (t3 as Paragraph).ChildNodes.IndexOf(t4 as Node) }
                                                };
                                                break;
                                            }
                                            if (param != null && param == "allowTableFontColor")
                                            {
                                                // Allow mode for cell shapes: a fill that does not
                                                // match 000000 fails only when TextPath.Shadow is
                                                // set.
                                                if (!isFontColorEqual((t4 as Aspose.Words.Drawing.Shape).Fill.Color, "000000") && isFontColorEqual((t4 as Aspose.Words.Drawing.Shape).TextPath.Shadow, true))
                                                {
                                                    errorPoint = new DocErrorPoint()
                                                    {
                                                        errorMessage = "封面字体颜色存在错误",
                                                        errorPosition = new DocPosition() { paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph), runIndex = (t3 as Paragraph).ChildNodes.IndexOf(t4 as Node) }
                                                    };
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Tested after each cell, once all its paragraphs are done; a recorded
                            // failure stops the remaining cells of the row.
                            if (errorPoint != null)
                            {
                                break;
                            }
                        }
                        // Stops the remaining rows of this table once a failure is recorded.
                        if (errorPoint != null)
                        {
                            break;
                        }
                    }
                }
            }

            // The check passes only when errorPoint is still null. On failure, the message is the
            // point's own fixed text and the point is returned as the detail.
            return new CheckMsg()
            {
                checkResult = (errorPoint == null),
                msg = (errorPoint == null) ? "封面字体颜色检查完毕,字体颜色符合要求" : errorPoint.errorMessage,
                checkDetail = errorPoint
            };
        }
        
        /// <summary>
        /// Same walk and conditions as Check, but the offending run or WordArt shape is recoloured
        /// to the configured colour. Detection still compares against 000000 whatever colour is
        /// configured. The walk goes on after each recolour, so every offending node is changed.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object param, FormatInfo baseConfig, LayoutCollector layoutCollector, int pageNumber)
        {

            // Overwritten at each recolour, so at the end it names the last node changed, or stays
            // null when nothing changed.
            DocErrorPoint errorPoint = null;
            if (param is string) param = string.Intern((string)param);
            // Starts true and turns false at the first recolour, so the result tells whether the
            // document was changed.
            bool checkResult = true;

            // 遍历首段所有节点，检查并修正文字颜色
            foreach (var paragraph in doc.FirstSection.Body.ChildNodes)
            {
                // 处理普通段落
                if (paragraph is Paragraph)
                {
                    foreach (var runNode in (paragraph as Paragraph).ChildNodes)
                    {
                        // 处理文本Run
                        if (runNode is Run)
                        {
                            // The target colour is looked up for every run visited, whether or not
                            // the run fails, through App.Default.GetParamValue with the COLOR type
                            // and this class name.
                            var targetfontColor = App.Default.GetParamValue(GlobalContext.CheckItemValueType.COLOR, new ClassInfo() { className = "CoverFontColorCheckClass" });
                            Color fontColor = (runNode as Run).Font.Color;
                            // The same default-mode test as in Check. A hit records the point,
                            // replaces the run's colour with the value Tools.HexToArgb returns for
                            // the configured colour, and moves on to the next node.
                            if (isTextVisable(fontColor) && !isFontColorEqual(fontColor, "000000") && !(param != null && param == "allowTableFontColor"))
                            {
                                checkResult = false;
                                errorPoint = new DocErrorPoint()
                                {
                                    errorMessage = "封面正文按文内格式修订",
                                    errorPosition = new DocPosition()
                                    {
                                        paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph),
                                        runIndex = (paragraph as Paragraph).ChildNodes.IndexOf(runNode)
                                    }
                                };
                                (runNode as Run).Font.Color = Tools.HexToArgb(targetfontColor);
                                // errorPoint names the node just changed; the walk goes on to the
                                // next node.
                                continue;
                            }
                            // Reached only when the default test did not fire. In allow mode, a
                            // non-matching run with a shadow is recoloured in the same way.
                            if (param != null && param == "allowTableFontColor")
                            {
                                if (!isFontColorEqual(fontColor, "000000") && isFontColorEqual((runNode as Run).Font.Shadow, true))
                                {
                                    checkResult = false;
                                    errorPoint = new DocErrorPoint()
                                    {
                                        errorMessage = "封面正文按文内格式修订",
                                        errorPosition = new DocPosition()
                                        {
                                            paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph),
                                            runIndex = (paragraph as Paragraph).ChildNodes.IndexOf(runNode)
                                        }
                                    };
                                    (runNode as Run).Font.Color = Tools.HexToArgb(targetfontColor);
                                    continue;
                                }
                            }
                        }
                        // 处理表格中的文本
                        else if (runNode is Aspose.Words.Tables.Table)
                        {
                            // Tables nested in a paragraph: only runs are judged and recoloured
                            // here; shapes inside such a table are left unchanged.
                            foreach (var t1 in (runNode as Aspose.Words.Tables.Table).Rows)
                            {
                                foreach (var t2 in (t1 as Aspose.Words.Tables.Row).Cells)
                                {
                                    foreach (var t3 in (t2 as Aspose.Words.Tables.Cell).Paragraphs)
                                    {
                                        foreach (var t4 in (t3 as Paragraph).ChildNodes)
                                        {
                                            if (t4 is Run)
                                            {
                                                // As for paragraph runs, the target colour is
                                                // fetched for each run in the cell before it is
                                                // tested.
                                                var targetfontColor = App.Default.GetParamValue(GlobalContext.CheckItemValueType.COLOR, new ClassInfo() { className = "CoverFontColorCheckClass" });
                                                Color fontColor = (t4 as Run).Font.Color;
                                                // Default-mode test for a run in a nested table; a
                                                // hit records the point and recolours the run.
                                                if (isTextVisable(fontColor) && !isFontColorEqual(fontColor, "000000") && !(param != null && param == "allowTableFontColor"))
                                                {
                                                    checkResult = false;
                                                    errorPoint = new DocErrorPoint()
                                                    {
                                                        errorMessage = "封面正文按文内格式修订",
                                                        errorPosition = new DocPosition()
                                                        {
                                                            paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(t3 as Paragraph),
                                                            runIndex = (t3 as Paragraph).ChildNodes.IndexOf(t4 as Run)
                                                        }
                                                    };
                                                    (t4 as Run).Font.Color = Tools.HexToArgb(targetfontColor);
                                                    // Moves on to the next node of the same cell
                                                    // paragraph. Unlike Check, a failure never cuts the
                                                    // table walk short.
                                                    continue;
                                                }
                                                if (param != null && param == "allowTableFontColor")
                                                {
                                                    // Allow mode inside nested tables: a non-matching
                                                    // run is recoloured only when its Font.Shadow is
                                                    // set.
                                                    if (!isFontColorEqual(fontColor, "000000") && isFontColorEqual((t4 as Run).Font.Shadow, true))
                                                    {
                                                        checkResult = false;
                                                        errorPoint = new DocErrorPoint()
                                                        {
                                                            errorMessage = "封面正文按文内格式修订",
                                                            errorPosition = new DocPosition()
                                                            {
                                                                paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(t3 as Paragraph),
                                                                runIndex = (t3 as Paragraph).ChildNodes.IndexOf(t4 as Run)
                                                            }
                                                        };
                                                        (t4 as Run).Font.Color = Tools.HexToArgb(targetfontColor);
                                                        continue;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // 处理艺术字
                        else if (runNode is Aspose.Words.Drawing.Shape)
                        {
                            // For a WordArt shape, Fill.Color is both the value tested and the
                            // value replaced; the TextPath text itself is not touched.
                            if ((runNode as Aspose.Words.Drawing.Shape).TextPath.Text.Length > 0)
                            {
                                var targetfontColor = App.Default.GetParamValue(GlobalContext.CheckItemValueType.COLOR, new ClassInfo() { className = "CoverFontColorCheckClass" });

                                // Default mode: a fill that does not match 000000 is replaced with
                                // the configured colour.
                                if (!isFontColorEqual((runNode as Aspose.Words.Drawing.Shape).Fill.Color, "000000") && !(param != null && param == "allowTableFontColor"))
                                {
                                    checkResult = false;
                                    errorPoint = new DocErrorPoint()
                                    {
                                        errorMessage = "封面正文按文内格式修订",
                                        errorPosition = new DocPosition()
                                        {
                                            paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph),
                                            runIndex = (paragraph as Paragraph).ChildNodes.IndexOf(runNode)
                                        }
                                    };
                                    (runNode as Aspose.Words.Drawing.Shape).Fill.Color = Tools.HexToArgb(targetfontColor);
                                    // After the fill is replaced, the allow-mode test is skipped
                                    // for this shape. The two tests depend on opposite param
                                    // values, so at most one of them could apply anyway.
                                    continue;
                                }
                                if (param != null && param == "allowTableFontColor")
                                {
                                    // Allow mode: the fill is replaced only when TextPath.Shadow
                                    // is set.
                                    if (!isFontColorEqual((runNode as Aspose.Words.Drawing.Shape).Fill.Color, "000000") && isFontColorEqual((runNode as Aspose.Words.Drawing.Shape).TextPath.Shadow, true))
                                    {
                                        checkResult = false;
                                        errorPoint = new DocErrorPoint()
                                        {
                                            errorMessage = "封面正文按文内格式修订",
                                            errorPosition = new DocPosition()
                                            {
                                                paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph),
                                                runIndex = (paragraph as Paragraph).ChildNodes.IndexOf(runNode)
                                            }
                                        };
                                        (runNode as Aspose.Words.Drawing.Shape).Fill.Color = Tools.HexToArgb(targetfontColor);
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
                // 处理表格对象
                else if (paragraph is Aspose.Words.Tables.Table)
                {
                    // Body-level tables: both runs and WordArt shapes in every cell paragraph can
                    // be recoloured.
                    foreach (var t1 in (paragraph as Aspose.Words.Tables.Table).Rows)
                    {
                        foreach (var t2 in (t1 as Aspose.Words.Tables.Row).Cells)
                        {
                            foreach (var t3 in (t2 as Aspose.Words.Tables.Cell).Paragraphs)
                            {
                                foreach (var t4 in (t3 as Paragraph).ChildNodes)
                                {
                                    if (t4 is Run)
                                    {
                                        // Fetched once per run in the cell, before the run is
                                        // tested.
                                        var targetfontColor = App.Default.GetParamValue(GlobalContext.CheckItemValueType.COLOR, new ClassInfo() { className = "CoverFontColorCheckClass" });
                                        Color fontColor = (t4 as Run).Font.Color;
                                        // Default-mode test for a cell run; the point records the
                                        // table's body index and the run's index within its cell
                                        // paragraph.
                                        if (isTextVisable(fontColor) && !isFontColorEqual(fontColor, "000000") && !(param != null && param == "allowTableFontColor"))
                                        {
                                            checkResult = false;
                                            errorPoint = new DocErrorPoint()
                                            {
                                                errorMessage = "封面正文按文内格式修订",
                                                errorPosition = new DocPosition()
                                                {
                                                    paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph),
                                                    runIndex = (t3 as Paragraph).ChildNodes.IndexOf(t4 as Run)
                                                }
                                            };
                                            (t4 as Run).Font.Color = Tools.HexToArgb(targetfontColor);
                                            continue;
                                        }
                                        if (param != null && param == "allowTableFontColor")
                                        {
                                            // Allow mode for cell runs: the run is recoloured only
                                            // when it does not match 000000 and its Font.Shadow is
                                            // set.
                                            if (!isFontColorEqual(fontColor, "000000") && isFontColorEqual((t4 as Run).Font.Shadow, true))
                                            {
                                                checkResult = false;
                                                errorPoint = new DocErrorPoint()
                                                {
                                                    errorMessage = "封面正文按文内格式修订",
                                                    errorPosition = new DocPosition()
                                                    {
                                                        paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph),
                                                        runIndex = (t3 as Paragraph).ChildNodes.IndexOf(t4 as Run)
                                                    }
                                                };
                                                (t4 as Run).Font.Color = Tools.HexToArgb(targetfontColor);
                                                continue;
                                            }
                                        }
                                    }
                                    else if (t4 is Aspose.Words.Drawing.Shape)
                                    {
                                        // Cell shapes are considered only when their TextPath
                                        // carries text, as everywhere else in the walk.
                                        if ((t4 as Aspose.Words.Drawing.Shape).TextPath.Text.Length > 0)
                                        {
                                            var targetfontColor = App.Default.GetParamValue(GlobalContext.CheckItemValueType.COLOR, new ClassInfo() { className = "CoverFontColorCheckClass" });

                                            // Default mode for cell shapes: a non-matching fill is
                                            // replaced with the value Tools.HexToArgb returns for
                                            // the configured colour.
                                            if (!isFontColorEqual((t4 as Aspose.Words.Drawing.Shape).Fill.Color, "000000") && !(param != null && param == "allowTableFontColor"))
                                            {
                                                checkResult = false;
                                                errorPoint = new DocErrorPoint()
                                                {
                                                    errorMessage = "封面正文按文内格式修订",
                                                    errorPosition = new DocPosition()
                                                    {
                                                        paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph),
                                                        runIndex = (t3 as Paragraph).ChildNodes.IndexOf(t4 as Node)
                                                    }
                                                };
                                                (t4 as Aspose.Words.Drawing.Shape).Fill.Color = Tools.HexToArgb(targetfontColor);
                                                continue;
                                            }
                                            if (param != null && param == "allowTableFontColor")
                                            {
                                                // Allow mode for cell shapes: the fill is replaced
                                                // only when TextPath.Shadow is set.
                                                if (!isFontColorEqual((t4 as Aspose.Words.Drawing.Shape).Fill.Color, "000000") && isFontColorEqual((t4 as Aspose.Words.Drawing.Shape).TextPath.Shadow, true))
                                                {
                                                    checkResult = false;
                                                    errorPoint = new DocErrorPoint()
                                                    {
                                                        errorMessage = "封面正文按文内格式修订",
                                                        errorPosition = new DocPosition()
                                                        {
                                                            paragraphIndex = doc.FirstSection.Body.ChildNodes.IndexOf(paragraph),
                                                            runIndex = (t3 as Paragraph).ChildNodes.IndexOf(t4 as Node)
                                                        }
                                                    };
                                                    (t4 as Aspose.Words.Drawing.Shape).Fill.Color = Tools.HexToArgb(targetfontColor);
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A true result means nothing needed changing. On false, the detail is the last node
            // recoloured, not every node that was changed.
            return new CheckMsg()
            {
                checkResult = checkResult,
                msg = checkResult ? "封面字体修订完毕" : "封面字体存在错误，已修订",
                checkDetail = errorPoint
            };
        }

        /// <summary>
        /// Returns the "position" entry of this class's parameters, or "000000" when GetParameter
        /// returns null. A dictionary that lacks the key makes the indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private string GetFontColorRequirement(FormatInfo baseConfig)
        {
            //从基础配置信息中获取定制化的字体颜色要求
            Dictionary<String, String> parameters = this.GetParameter(this.GetType(), baseConfig);
            if (parameters != null)
            {

                return parameters["position"];

            }
            return "000000";
        }

        /// <summary>
        /// 获取检查参数
        /// </summary>
        /// <param name="baseConfig">基础配置信息</param>
        /// <returns>检查项目的参数描述，包含检查项名称和配置信息</returns>
        public override object GetCheckDetail(FormatInfo baseConfig)
        {
            // Describes the item as a colour setting and passes "#colors=#000000#" through
            // unchanged as its config string.
            string x = GlobalContext.Resource("CoverFontColorCheckClass_CheckItemName");
            return new
            {
                displayCheckItemName = x,
                checkItemConfigInfo = "#colors=#000000#",
                checkItemValueType = GlobalContext.CheckItemValueType.COLOR
            };
        }
    }
}
