/*
 * Checks a paragraph's right indent, or its MirrorIndents in mode 2, against a template value
 * using the comparison in RenderCbo. Optimize writes the template right indent in mode 1 unless
 * the paragraph sits at a list level. The lambdas go to ParagraphCheck.BaseCheck and BaseOptimize,
 * which supply the format, the template value and the mode; Optimize also hands them IndentDic
 * after its lambda records the written value there. GetCheckDetail turns the value box into
 * minimum and maximum texts around the entered value plus a result template, picking the case from
 * CbxUnit.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Extends.Aspose;
using CalroVo.AnBiao.Service;
using Serilog;
using System;
using System.Collections.Generic;
using static CalroVo.AnBiao.Core.Model.GlobalContext;
using static CalroVo.AnBiao.Extends.Aspose.StyleExtends;
using IndentUnit = CalroVo.AnBiao.Extends.Aspose.StyleExtends.IndentUnit;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class IndentRightCheckClass : CheckBase
    {
        /// <summary>
        /// 调整后数据
        /// </summary>
        public Dictionary<string, object> IndentDic;
        /// <summary>
        /// 调整前数据
        /// </summary>
        public Dictionary<string, string> IndentDicDetail;
        /// <summary>
        /// 检查
        /// </summary>
        /// <param name="doc">文档对象</param>
        /// <param name="info">格式信息类</param>

        public override CheckMsg Check(string tableid, Document doc, dynamic obj, FormatInfo info, LayoutCollector collector, int checkMode)

        {

            Log.Logger.Information(((Paragraph)obj).GetText() + "执行右缩进检查!");
            var command = RenderCbo.Text.Trim();
            var result = CheckOperate(checkMode).GetdetailResult();
            try

            {

                // Without template format data the check returns default.
                if (info.Info == null)

                {

                    return default;

                }

                return ParagraphCheck.BaseCheck(tableid, doc, (Paragraph)obj, info, collector, checkMode,

                                                (x, y, z) =>

                                                {

                                                    // Mode 1 compares RightIndent and mode 2 compares
                                                    // MirrorIndents. Each is a lower bound for "≥", an
                                                    // upper bound for "≤" and an exact match for any
                                                    // other command.
                                                    if (z == 1)

                                                    {

                                                        if (command == "≥")

                                                        {

                                                            return x.RightIndent >= y!;

                                                        }

                                                        if (command == "≤")

                                                        {

                                                            return x.RightIndent <= y!;

                                                        }

                                                        return x.RightIndent == y!;

                                                    }

                                                    else if (z == 2)

                                                    {

                                                        if (command == "≥")

                                                        {

                                                            return x.MirrorIndents >= y!;

                                                        }

                                                        if (command == "≤")

                                                        {

                                                            return x.MirrorIndents <= y!;

                                                        }

                                                        return x.MirrorIndents == y!;

                                                    }
                                                    // Any other mode ignores the command and needs exact
                                                    // RightIndent equality.
                                                    return x.RightIndent == y!;
                                                }, result);

            }

            catch (Exception e)

            {

                // Exceptions, including those from BaseCheck, become an unknown-state message that
                // reports the template RightIndent and the untrimmed RenderCbo text.
                return new CheckMsg(
                    info.CheckName,
                    info.CheckPointDomain,
                    tableid,
                    CheckState.unknown,
                    new
                    {
                        defaultValue = info.Info?.RightIndent,
                        markName = info.MarkName, //模板名称
                        errorMsg = info.ErrorMsg, //输出错误信息
                        msg = e.Message,  //报错误信息
                        barcode = info.BarCode,
                        regexstr = info.Regex,
                        markpostion = info.MarkPosition,

                        command = RenderCbo.Text

                    }
                );

            }

        }

        /// <summary>
        /// Writes the template right indent for mode 1 and reports the old value in points. List
        /// paragraphs and other modes are left unchanged, and default is returned for them.
        /// </summary>
        public override CheckMsg Optimize(Document doc, dynamic obj, FormatInfo info, LayoutCollector collector, int checkMode)
        {
            Log.Logger.Information(((Paragraph)obj).GetText() + "执行右缩进优化!");
            // Both dictionaries start empty on each call, so entries from an earlier paragraph do
            // not carry over.
            IndentDic = new Dictionary<string, object>();
            IndentDicDetail = new Dictionary<string, string>();
            if (info.Info == null)

            {

                return default;

            }

            return ParagraphCheck.BaseOptimize(doc, (Paragraph)obj, info, collector, checkMode, (dd) => dd is Paragraph, (x, y, z) =>

            {
                // Read before any write so the message can report the original indent.
                var value = x.RightIndent;
                if (z == 1)

                {

                    // A paragraph at a list level is only logged; its indent is not changed and
                    // nothing is recorded in IndentDic.
                    if (((Paragraph)obj).IsWhithinListLevel() == true)
                    {
                        Log.Information("该段落含有自动列表符号,请单独处理该段落");
                        return default;
                    }
                    else
                    {
                        // If the lambda runs in mode 1 twice within one Optimize call, Add throws
                        // ArgumentException for the repeated key.
                        IndentDic.Add(IndentPos.RightIndent + "", y!);
                        x.RightIndent = y!;
                        return new CheckMsg(
                                        info.CheckName,
                                        info.CheckPointDomain,
                                        "Paragraph",
                                        CheckState.ok,
                                        new
                                        {
                                            msg = $"段落右侧文字“{((Paragraph)obj).GetFirstWords()}”右缩进原值为{value},已优化为{y}磅",
                                            defaultValue = value
                                        }
                                    );
                    }
                }

                else

                {

                    return default;

                }

            }, IndentDic);

        }

        /// <summary>
        /// Returns minimum and maximum texts around the entered value for CbxUnit selections 1 and
        /// 2. Returns null when the value box fails validation, and default for other selections or
        /// any exception.
        /// </summary>
        public override dynamic? GetCheckDetail(FormatInfo info)

        {

            try

            {

                string result;

                // This value is replaced at the switch below. The conversion still runs, though,
                // so a tag Convert.ToInt32 cannot convert throws into the catch.
                int checkMode = Convert.ToInt32(RadBtn1.Tag);

                var command = RenderCbo.Text.Trim();

                var (val, check) = TextBoxCheckVal();

                if (check == false)

                {

                    return null;
                }

                IndentInfo<string> info_buf = new IndentInfo<string>(

                    command == "" ? val : command + val + Unit,

                    null,

                    val,

                    null

                );
                // The case comes from CbxUnit's selected item, not from RadBtn1, and cases 1 and 2
                // build identical ranges.
                switch (checkMode = Convert.ToInt32(CbxUnit.SelectedItem))

                {

                    case 1:

                        if (command == "≥")
                        {
                            // "≥" with val "2" gives MinValue "≥2" and MaxValue "≤2.3". The
                            // maximum is rounded to two places, the minimum to one.
                            info_buf.MaxValue = "≤" + $"{((Math.Round(Convert.ToDouble(val) + Convert.ToDouble(0.3), 2)).ToString()).Trim('‬')}";
                            info_buf.MinValue = $"≥" + $"{((Math.Round(Convert.ToDouble(val), 1)).ToString()).Trim('‬')}";
                        }

                        else if (command == "≤")
                        {
                            // "≤" with val "2" gives MinValue "≥1.7" and MaxValue "≤2", a band of
                            // 0.3 below the entered value.
                            info_buf.MinValue = "≥" + $"{((Math.Round(Convert.ToDouble(val) - Convert.ToDouble(0.3), 1)).ToString()).Trim('‬')}";
                            info_buf.MaxValue = $"≤" + $"{((Math.Round(Convert.ToDouble(val), 1)).ToString()).Trim('‬')}";
                        }

                        else
                        {
                            info_buf.MinValue = "≥" + $"{((Math.Round((Convert.ToDouble(val)) - Convert.ToDouble(0.1), 1)).ToString()).Trim('‬')}";
                            info_buf.MaxValue = "≤" + $"{((Math.Round((Convert.ToDouble(val)) + Convert.ToDouble(0.1), 1)).ToString()).Trim('‬')}";
                        }

                        // The %f markers are not .NET format items, so string.Format leaves them
                        // literal and inserts none of its arguments.
                        result = string.Format("段落“" + GetCheckProperty() + "”的右缩进值不符合模板，原值为%f，应为: %f - %f", ((Paragraph)obj).ParagraphFormat.RightIndent, info_buf.MinValue, info_buf.MaxValue);
                        return new
                        {
                            MinValue = info_buf.MinValue,
                            MaxValue = info_buf.MaxValue,
                            Details = $"{(command is not "" ? command : "等于偏差+或-0.1厘米；")}",
                            resultTemplate = result
                        };
                    case 2:
                        if (command == "≥")
                        {
                            info_buf.MaxValue = "≤" + $"{((Math.Round(Convert.ToDouble(val) + Convert.ToDouble(0.3), 2)).ToString()).Trim('‬')}";
                            info_buf.MinValue = $"≥" + $"{((Math.Round(Convert.ToDouble(val), 1)).ToString()).Trim('‬')}";
                        }

                        else if (command == "≤")
                        {
                            info_buf.MinValue = "≥" + $"{((Math.Round(Convert.ToDouble(val) - Convert.ToDouble(0.3), 1)).ToString()).Trim('‬')}";
                            info_buf.MaxValue = $"≤" + $"{((Math.Round(Convert.ToDouble(val), 1)).ToString()).Trim('‬')}";
                        }

                        else
                        {
                            info_buf.MinValue = "≥" + $"{((Math.Round((Convert.ToDouble(val)) - Convert.ToDouble(0.1), 1)).ToString()).Trim('‬')}";
                            info_buf.MaxValue = "≤" + $"{((Math.Round((Convert.ToDouble(val)) + Convert.ToDouble(0.1), 1)).ToString()).Trim('‬')}";
                        }

                        result = string.Format("段落“" + GetCheckProperty() + "”的右缩进值不符合模板，原值为%f，应为: %f - %f", ((Paragraph)obj).ParagraphFormat.RightIndent, info_buf.MinValue, info_buf.MaxValue);

                        return new
                        {
                            MinValue = info_buf.MinValue,
                            MaxValue = info_buf.MaxValue,
                            Details = $"{(command is not "" ? command : "等于偏差+或-0.1厘米；")}",
                            resultTemplate = result
                        };

                    default:
                        return default;

                }

            }

            catch (Exception)

            {

                return default;

            }

        }

    }
}
