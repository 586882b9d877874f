/*
 * Checks a paragraph's right-indent setting against a template value and, in Optimize, writes that
 * value back. GetCheckDetail builds the stored rule from RenderCbo, the value box and the
 * radio-button tags. Check and Optimize both return early when info.Info is null and then call
 * GetValueAndUnit, which splits info.value_Unit into the Value and unit fields. Optimize's lambda
 * switches on unit, so that parse must run first. The comparison and write lambdas go to
 * ParagraphCheck.BaseCheck and BaseOptimize, which supply the paragraph format, the template value
 * and a mode number z.
 */
#pragma warning restore 8604

using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Extends.Aspose;
using CalroVo.AnBiao.Service;
using Serilog;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// Compares a paragraph's MinCharsWithGrid or MirrorIndents with the template value and can
    /// write that value back. Optimize takes the unit text from value_Unit, the rule detail from Unit.
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class IndentRightAutoCheckClass : CheckBase
    {
        /// <summary>
        /// Number text and unit text split from info.value_Unit by GetValueAndUnit. They live on
        /// the instance, so a call that parses nothing leaves the previous call's values in place.
        /// </summary>
        private string? Value;
        private string? unit;
        public Dictionary<string, string> IndentUnitDic = new Dictionary<string, string>()
        {
            {"厘米","厘米" },
            {"字符","字符" }
        };
        /// <summary>
        /// 检查
        /// </summary>
        /// <param name="doc">文档对象</param>
        /// <param name="info">格式信息类</param>
        public override CheckMsg Check(string tableid, Document doc, dynamic obj, FormatInfo info, LayoutCollector collector, int checkMode)

        {

            string name = ((Paragraph)obj).ParagraphFormat.StyleName;
            Log.Logger.Information(((Paragraph)obj).GetText() + name + "执行右缩进自动检查!");
            // The lambda compares against this trimmed text; only "≤" and "≥" turn a comparison
            // into a bound.
            var command = RenderCbo.Text.Trim();
            var result = CheckOperate(checkMode).GetdetailResult();
            try

            {

                // Without template format data there is nothing to compare, so the check returns
                // default before any parsing.
                if (info.Info == null)

                {

                    return default;

                }

                GetValueAndUnit(info);

                return ParagraphCheck.BaseCheck(tableid, doc, (Paragraph)obj, info, collector, checkMode,

                                                (x, y, z) =>

                                                {
                                                    // A missing format or template value counts as a
                                                    // failed comparison rather than raising an
                                                    // exception.
                                                    if (x == null || y == null)
                                                        return false;
                                                    // z picks the property. With 1, MinCharsWithGrid is
                                                    // an upper bound under "≤" and must match exactly
                                                    // otherwise. With 2, MirrorIndents is a lower bound
                                                    // under "≥"; otherwise, and with any other value,
                                                    // MirrorIndents must match exactly.
                                                    if (z == 1)

                                                    {

                                                        if (command == "≤")

                                                        {

                                                            return x.MinCharsWithGrid <= y!;

                                                        }

                                                        return x.MinCharsWithGrid == y!;
                                                    }

                                                    else if (z == 2)

                                                    {

                                                        if (command == "≥")

                                                        {

                                                            return x.MirrorIndents >= y!;

                                                        }

                                                    }
                                                    return x.MirrorIndents == y!;
                                                }, result);
            }

            catch (Exception e)

            {

                // Any exception inside the check, including one from BaseCheck, becomes an
                // unknown-state message. Here defaultValue is always the template MirrorIndents,
                // even for mode 1, and command is the untrimmed RenderCbo text.
                return new CheckMsg(
                    info.CheckName,
                    info.CheckPointDomain,
                    tableid,
                    CheckState.unknown,
                    new
                    {
                        defaultValue = info.Info?.MirrorIndents,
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
        /// Writes the template value into the paragraph for mode 2 only, choosing the property by
        /// the unit parsed from value_Unit, and reports the old value.
        /// </summary>
        public override CheckMsg Optimize(Document doc, dynamic obj, FormatInfo info, LayoutCollector collector, int checkMode)
        {
            Log.Logger.Information(((Paragraph)obj).GetText() + "执行右缩进自动优化!");
            if (info.Info == null)

            {

                return default;

            }

            // Must run before BaseOptimize because the lambda's switch reads unit, which this call
            // sets. If value_Unit is null, its tag is not 1 or 3, or the parse throws, unit keeps
            // whatever an earlier call left.
            GetValueAndUnit(info);

            return ParagraphCheck.BaseOptimize(doc, (Paragraph)obj, info, collector, checkMode, (dd) => dd is Paragraph, (x, y, z) =>

            {

                // Every mode other than 2 leaves the paragraph untouched and returns default.
                if (z == 2)

                {
                    var value = x.MirrorIndents;
                    switch (unit)
                    {
                        case "厘米":
                            // The write happens even when the value already matches; only the
                            // message differs, reporting either the change or just the unchanged
                            // original.
                            x.MirrorIndents = y!;
                            if (value != y!)
                            {
                                return new CheckMsg(
                                        info.CheckName,
                                        info.CheckPointDomain,
                                        "Paragraph",
                                        CheckState.ok,
                                        new
                                        {
                                            msg = $"段落右侧文字“{((Paragraph)obj).GetFirstWords()}”右缩进原值为{value},已优化为{y}厘米",
                                            defaultValue = value
                                        }
                                    );
                            }
                            else
                            {
                                return new CheckMsg(
                                        info.CheckName,
                                        info.CheckPointDomain,
                                        "Paragraph",
                                        CheckState.ok,
                                        new
                                        {
                                            msg = $"段落右侧文字“{((Paragraph)obj).GetFirstWords()}”右缩进原值为{value}！",
                                            defaultValue = value
                                        }
                                    );
                            }
                        // The character unit reads and writes MinCharsWithGrid, not MirrorIndents.
                        case "字符":
                            value = x.MinCharsWithGrid;
                            x.MinCharsWithGrid = y!;
                            if (value != y!)
                            {
                                return new CheckMsg(
                                        info.CheckName,
                                        info.CheckPointDomain,
                                        "Paragraph",
                                        CheckState.ok,
                                        new
                                        {
                                            msg = $"段落右侧文字“{((Paragraph)obj).GetFirstWords()}”右缩进原值为{value},已优化为{y}字符",
                                            defaultValue = value
                                        }
                                    );
                            }
                            else
                            {
                                return new CheckMsg(
                                        info.CheckName,
                                        info.CheckPointDomain,
                                        "Paragraph",
                                        CheckState.ok,
                                        new
                                        {
                                            msg = $"段落右侧文字“{((Paragraph)obj).GetFirstWords()}”右缩进原值为{value}！",
                                            defaultValue = value
                                        }
                                    );
                            }
                    }
                    // A unit that is not exactly "厘米" or "字符" changes nothing. For example,
                    // value_Unit "2厘米 " yields unit "厘米 " with the trailing space, and a null unit
                    // also lands here.
                    return default;
                }

                else

                {

                    return default;

                }

            });

        }

        /// <summary>
        /// Builds the detail object stored for this rule: minValue, a Details text and a result
        /// template, with wording chosen by a mode read from the radio-button tags. Returns null
        /// when the value box fails validation and default on any other failure.
        /// </summary>
        public override dynamic? GetCheckDetail(FormatInfo info)
        {
            try
            {
                string result;
                int checkMode;
                var command = RenderCbo.Text.Trim();
                var (val, check) = TextBoxCheckVal();
                // TextBoxCheckVal reports validity in check; an invalid entry yields null instead
                // of a detail.
                if (check == false)
                {
                    return null;
                }

                // The stored text carries comparison and unit only when a comparison is chosen:
                // "≤", "2" and "厘米" give "≤2厘米", and an empty comparison gives "2". The unit is
                // the setting's Unit, not the one parsed from a template entry.
                IndentInfo<string> info_buf = new IndentInfo<string>(
                    command == "" ? val : command + val + Unit,
                    null,
                    val,
                    null
                    );
                // For "≥" the mode is RadBtn11's tag, otherwise RadBtn1's. The tag text is parsed
                // as an integer, so a missing or non-numeric tag throws FormatException and the
                // catch returns default.
                checkMode = int.Parse(command switch
                {
                    "≤" => RadBtn1.Tag + "",
                    "≥" => RadBtn11.Tag + "",
                    _ => RadBtn1.Tag + ""
                });
                List<string> details = new List<string>();
                if (checkMode == 1)
                {
                    if (command == "≤")
                    {
                        command = "\u2264";
                        details.Add("，右缩进" + command + string.Format("{0:N1}", info_buf.MinValue) + Unit + ",右缩进：硬回车、列表项除外；");
                        // string.Format only substitutes {n} items, so %s and %f stay as literal
                        // markers in resultTemplate and neither argument appears in it.
                        result = string.Format("段落的右侧的前10个字符“%s”的右缩进值是不符合模版要求,原值为%f, 应为" + command + "%f" + Unit, GetCheckProperty(), info_buf.MinValue);
                    }
                    else
                    {
                        details.Add("，右缩进" + command + string.Format("{0:N1}", info_buf.MinValue) + Unit + ",右缩进：硬回车、列表项除外；");
                        result = string.Format("段落的右侧的前10个字符“%s”的右缩进值是不符合模版要求,原值为%f, 应为" + command + "%f" + Unit, GetCheckProperty(), info_buf.MinValue);
                    }

                    return new
                    {
                        minValue = info_buf.MinValue,
                        Details = $"{command ?? "="}{val}" + Unit + "，右缩进：硬回车、列表项除外；",
                        resultTemplate = result
                    };
                }

                else if (checkMode == 2)
                {
                    if (command == "≥")
                    {
                        command = "\u2265";
                        details.Add("，右缩进" + command + string.Format("{0:N1}", info_buf.MinValue) + Unit + ",最小镜像缩进：硬回车、列表项除外；");
                        result = string.Format("段落的右侧的前10个字符“%s”的右缩进值是不符合模版要求,原值为%f, 应为" + command + "%f" + Unit, GetCheckProperty(), info_buf.MinValue);
                    }
                    else
                    {
                        // Without "≥", mode 2 wording names the minimum mirror indent instead of
                        // the right indent.
                        details.Add("，最小镜像缩进" + command + string.Format("{0:N1}", info_buf.MinValue) + Unit + ",最小镜像缩进：硬回车、列表项除外；");
                        result = string.Format("段落的右侧的前10个字符“%s”的右缩进值是不符合模版要求,原值为%f, 应为" + command + "%f" + Unit, GetCheckProperty(), info_buf.MinValue);
                    }

                    return new
                    {
                        minValue = info_buf.MinValue,
                        Details = $"{command ?? "="}{val}" + Unit + "，最小镜像缩进：硬回车、列表项除外；",
                        resultTemplate = result
                    };
                }

                // A mode other than 1 or 2 produces no detail.
                return default;
            }
            catch (Exception)

            {
                return default;

            }

        }

        /// <summary>
        /// Splits value_Unit at the first '厘' for tag 1 or the first '字' for tag 3: "1.5厘米" gives
        /// Value "1.5" and unit "厘米", and "2字符" gives "2" and "字符". A null value_Unit or another
        /// tag returns without touching either field.
        /// </summary>
        public void GetValueAndUnit(FormatInfo info)
        {
            try
            {
                string ddd = info.value_Unit;
                int tag = (int)info.Index_Flag_Tag;
                if (ddd == null)
                {
                    return;
                }
                switch (tag)
                {
                    case 1:
                        // If the marker character is absent, IndexOf returns -1 and Substring
                        // throws. The catch only logs, so Value and unit keep their earlier
                        // values.
                        Value = ddd.Substring(0, ddd.IndexOf('厘'));
                        unit = ddd.Substring(ddd.IndexOf('厘'), ddd.Length - ddd.IndexOf('厘'));
                        break;
                    case 3:
                        Value = ddd.Substring(0, ddd.IndexOf('字'));
                        unit = ddd.Substring(ddd.IndexOf('字'), ddd.Length - ddd.IndexOf('字'));
                        break;
                    default: return;
                }
            }
            catch
            {
                Log.Logger.Information("右缩进_自动调整解析出错！");
            }
        }

    }
}
