/*
 * Checks and adjusts a paragraph's line spacing against a template value. Check compares
 * LineSpacing with the RenderCbo comparison through ParagraphCheck.BaseCheck. Optimize first
 * forces fixed spacing for a few named styles and reports TOC styles as consistent; otherwise it
 * calls GetValueAndUnit to set the unit field its BaseOptimize lambda switches on. GetValueAndUnit
 * either parses info.value_Unit by its tag or, when that text is "null", reads a stored value from
 * _context and scales it to points through ChangeUnit. GetCheckDetail builds the stored rule from
 * the form, dividing point values by 12 when they describe multiple spacing.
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
    [CheckMethod("Paragraph", "Paragraph;PreParagraph", "",CheckType.NONE, false)]
    public class LineSpacingAutoNumCheckClass : CheckBase
    {
        /// <summary>
        /// Set by GetValueAndUnit from info.value_Unit. unit persists between calls; Optimize's
        /// lambda reads it, and ChangeUnit uses it as its default.
        /// </summary>
        private string? Value;
        private string? unit;
        /// <summary>
        /// Unit label used in Optimize messages for a paragraph's rule: multiple spacing reads as
        /// 倍, while exact and at-least spacing read as 磅.
        /// </summary>
        public static Dictionary<LineSpacingRule, string> LineSpacingRuleDetail = new Dictionary<LineSpacingRule, string>()
        {
            { LineSpacingRule.Multiple, "倍" },
            { LineSpacingRule.Exactly, "磅" },
            { LineSpacingRule.AtLeast, "磅" }
        };
        public static Dictionary<string, string> LineSpacingDic = new Dictionary<string, string>()
        {
            { ">", "磅" },
            { ">=", "倍" },
            { "=", "磅" },
            { "<=", "磅" }
        };
        ///<summary>
        ///检查
        ///</summary>
        ///<param name="doc">文档对象</param>
        ///<param name="info">格式信息类</param>

        public override CheckMsg Check(string tableid, Document doc, dynamic obj, FormatInfo info, LayoutCollector collector, int checkMode)
        {
            string name = ((Paragraph)obj).ParagraphFormat.StyleName;
            Log.Logger.Information(((Paragraph)obj).GetText() + name + "执行段落行距自动检查!");
            var command = RenderCbo.Text.Trim();
            var result = CheckOperate(checkMode).GetdetailResult();
            try

            {

                // Without template format data the check returns default before any parsing.
                if (info.Info == null)

                {

                    return default;
                }
                GetValueAndUnit(info);
                return ParagraphCheck.BaseCheck(tableid, doc, (Paragraph)obj, info, collector, checkMode,

                                                (x, y, z, w) =>
                                                {
                                                    // A missing format or template value fails the
                                                    // comparison instead of throwing.
                                                    if (x == null || y == null)
                                                        return false;
                                                    // Modes 1 and 2 behave identically. "≥" is a lower
                                                    // bound, "≤" an upper bound, and every other command is
                                                    // exact double equality, so 18 and 18.0000001 do not
                                                    // match.
                                                    if (z == 1)
                                                    {
                                                        // When w contains "Up", the paragraph passes without
                                                        // any comparison; mode 2 applies the same rule.
                                                        if (w.Contains("Up"))
                                                        {
                                                            return true;
                                                        }

                                                        if (command == "≥")

                                                        {

                                                            return x.LineSpacing >= y!;

                                                        }

                                                        return command == "≤" ? x.LineSpacing <= y! : x.LineSpacing == y!;

                                                    }

                                                    else if (z == 2)

                                                    {
                                                        if (w.Contains("Up"))
                                                        {
                                                            return true;
                                                        }

                                                        if (command == "≥")

                                                        {

                                                            return x.LineSpacing >= y!;

                                                        }

                                                        return command == "≤" ? x.LineSpacing <= y! : x.LineSpacing == y!;

                                                    }
                                                    // Any mode other than 1 or 2 ignores both w and the
                                                    // command and needs exact equality.
                                                    return x.LineSpacing == y!;
                                                }, result);

            }

            catch (Exception e)

            {

                // Exceptions become an unknown-state message carrying the template LineSpacing and
                // the untrimmed RenderCbo text.
                return new CheckMsg(
                    info.CheckName,
                    info.CheckPointDomain,
                    tableid,
                    CheckState.unknown,
                    new
                    {
                        defaultValue = info.Info?.LineSpacing,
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

        public bool FitLineSpacing(FormatInfo info, double lineSpacing)
        {
            bool result = false;
            int index_flag_tag = (int)info.Info.Index_Flag_Tag; //单位标识

            switch (index_flag_tag)
            {
                case 1:
                    result = lineSpacing / 12 == Convert.ToDouble(info.value_Unit.Trim('倍'));
                    break;
                case 2:
                    result = lineSpacing == Convert.ToDouble(info.value_Unit.Trim('磅'));
                    break;
                case 3:
                    result = Math.Round(lineSpacing / 28.35, 1) == Convert.ToDouble(info.value_Unit.Trim('厘'));
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Named styles are handled before the info.Info null check, so they are rewritten even
        /// when there is no template data.
        /// </summary>
        public override CheckMsg Optimize(Document doc, dynamic obj, FormatInfo info, LayoutCollector collector, int checkMode)
        {
            string name = ((Paragraph)obj).ParagraphFormat.StyleName;

            Log.Logger.Information(((Paragraph)obj).GetText() + name + "执行段落行距检查优化!");
            // Each listed style gets a fixed rule and spacing regardless of the template.
            // defaultValue is read after the write, so it reports the new spacing, not the old
            // one.
            switch (name)
            {
                case "ZALVIVEL-E":
                    ((Paragraph)obj).ParagraphFormat.LineSpacingRule = Aspose.Words.LineSpacingRule.Exactly;
                    ((Paragraph)obj).ParagraphFormat.LineSpacing = 16;
                    return new CheckMsg(
                     info.CheckName,
                     info.CheckPointDomain,
                     "Paragraph",
                     CheckState.ok,
                    new
                    {
                        msg = $"段落文本\"{((Paragraph)obj).GetText()}\"的行间距与模板中要求不一致，已优化为常规21232f ",
                        defaultValue = ((Paragraph)obj).ParagraphFormat.LineSpacing
                    });
                case "ZALVIVEL-EnD":
                case "ZALVIVEL-F":
                    ((Paragraph)obj).ParagraphFormat.LineSpacingRule = Aspose.Words.LineSpacingRule.Exactly; //28磅 固定值
                    ((Paragraph)obj).ParagraphFormat.LineSpacing = 28;
                    return new CheckMsg(
                     info.CheckName,
                     info.CheckPointDomain,
                     "Paragraph",
                     CheckState.ok,
                    new
                    {
                        msg = $"段落文本\"{((Paragraph)obj).GetText()}\"的行间距与模板中要求不一致，已优化为固定值28 ",
                        defaultValue = ((Paragraph)obj).ParagraphFormat.LineSpacing
                    });
                case "ZALVIVEL-G1":
                case "ZALVIVEL-G2":
                    ((Paragraph)obj).ParagraphFormat.LineSpacingRule = Aspose.Words.LineSpacingRule.Exactly; //16磅 固定值
                    ((Paragraph)obj).ParagraphFormat.LineSpacing = 16;
                    return new CheckMsg(
                     info.CheckName,
                     info.CheckPointDomain,
                     "Paragraph",
                     CheckState.ok,
                    new
                    {
                        msg = $"段落文本\"{((Paragraph)obj).GetText()}\"的行间距与模板中要求不一致，已优化为固定值16 ",
                        defaultValue = ((Paragraph)obj).ParagraphFormat.LineSpacing
                    });
                // Under the Multiple rule, Aspose.Words counts LineSpacing in points with 12
                // points to a line, so 18 means one and a half lines.
                case "ZALVIVEL-AnList":
                    ((Paragraph)obj).ParagraphFormat.LineSpacingRule = Aspose.Words.LineSpacingRule.Multiple; //1.5倍 多倍行距 
                    ((Paragraph)obj).ParagraphFormat.LineSpacing = 18;
                    return new CheckMsg(
                     info.CheckName,
                     info.CheckPointDomain,
                     "Paragraph",
                     CheckState.ok,
                    new
                    {
                        msg = $"段落文本\"{((Paragraph)obj).GetText()}\"的行间距与模板中要求不一致，已优化为倍3.0 ",
                        defaultValue = ((Paragraph)obj).ParagraphFormat.LineSpacing
                    });
                default:
                    break;
            }
            if (info.Info == null)

            {

                return default;
            }
            // Any style whose name contains "TOC" is reported as consistent and left unchanged.
            if (name.Contains("TOC"))
            {
                return new CheckMsg(
                                               info.CheckName,
                                               info.CheckPointDomain,
                                               "Paragraph",
                                               CheckState.ok,
                                               new
                                               {
                                                   msg = $"段落文本\"{((Paragraph)obj).GetText()}\"行间距与模板中要求一致 ",
                                                   defaultValue = ((Paragraph)obj).ParagraphFormat.LineSpacing
                                               }
                                           );
            }

            // Must come before BaseOptimize because the lambda switches on unit; the return value
            // is not used here. When value_Unit is the text "null", this call does not set unit,
            // so the lambda sees an earlier call's unit or null.
            GetValueAndUnit(info);

            var message = ParagraphCheck.BaseOptimize(doc, (Paragraph)obj, info, collector, checkMode, (dd) => dd is Paragraph,

                                               (x, y, z) =>

                                               {

                                                   // Mode 1 writes LineSpacing; "倍" also sets the rule to
                                                   // Multiple, others keep it. "倍" updates unless the
                                                   // rule is already Multiple, "磅" unless it is
                                                   // AtLeast, and any other unit unless it is Multiple.
                                                   if (z == 1)//1：最小值

                                                   {

                                                       // Case labels must match unit exactly as split from
                                                       // value_Unit: "1.5倍" gives "倍" and "28磅" gives "磅".
                                                       switch (unit)
                                                       {
                                                           case "倍":
                                                               // Spacing that is already multiple is left as is,
                                                               // even when its value differs from y.
                                                               if (x.LineSpacingRule != LineSpacingRule.Multiple)
                                                               {
                                                                   var value = x.LineSpacing;
                                                                   var oldRule = x.LineSpacingRule;
                                                                   x.LineSpacingRule = LineSpacingRule.Multiple;
                                                                   x.LineSpacing = y!;
                                                                   // The rule label is looked up from the rule saved
                                                                   // before the write, so it names the
                                                                   // original rule.
                                                                   return new CheckMsg(
                                                                            info.CheckName,
                                                                            info.CheckPointDomain,
                                                                            "Paragraph",
                                                                            CheckState.ok,
                                                                            new
                                                                            {
                                                                                msg = $"段落文本\"{((Paragraph)obj).GetText()}\"的行间距优化前为{LineSpacingRuleDetail[oldRule]}“{value}”，优化为了{unit}为“{y}”",
                                                                                defaultValue = value
                                                                            }
                                                                        );
                                                               }
                                                               else
                                                               {
                                                                   return default;
                                                               }
                                                           case "磅":
                                                               // Points keep the current rule and replace only the
                                                               // value; at-least spacing is skipped entirely.
                                                               if (x.LineSpacingRule != LineSpacingRule.AtLeast)
                                                               {
                                                                   var value = x.LineSpacing;
                                                                   x.LineSpacing = y!;
                                                                   // The rule was not changed here, so the label looked
                                                                   // up from the current rule names the rule the
                                                                   // paragraph already had.
                                                                   return new CheckMsg(
                                                                            info.CheckName,
                                                                            info.CheckPointDomain,
                                                                            "Paragraph",
                                                                            CheckState.ok,
                                                                            new
                                                                            {
                                                                                msg = $"段落文本\"{((Paragraph)obj).GetText()}\"的行间距优化前为{LineSpacingRuleDetail[x.LineSpacingRule]}“{value}”，优化为了{unit}为“{y}”",
                                                                                defaultValue = value
                                                                            }
                                                                        );
                                                               }
                                                               else
                                                               {
                                                                   return default;
                                                               }
                                                           default:
                                                               break;
                                                       }
                                                       // Reached for any other unit, including "厘米" or a
                                                       // null unit. It writes y unless the rule is
                                                       // Multiple, and keeps the rule either way.
                                                       if (x.LineSpacingRule != LineSpacingRule.Multiple)
                                                       {
                                                           var value = x.LineSpacing;
                                                           x.LineSpacing = y!;
                                                           // The message quotes the first run's text cut to at
                                                           // most Query.CheckWords.Length characters; a run
                                                           // "Summary" with a length of 3 gives "Sum".
                                                           return new CheckMsg(
                                                                    info.CheckName,
                                                                    info.CheckPointDomain,
                                                                    "Paragraph",
                                                                    CheckState.ok,
                                                                    new
                                                                    {
                                                                        msg = $"段落“{((Paragraph)obj).GetFirstRun().Text.Substring(0, Math.Min(((Paragraph)obj).GetFirstRun().Text.Length, Query.CheckWords.Length))}”的行间距优化前为{LineSpacingRuleDetail[x.LineSpacingRule]}{value}，优化为了{unit}{y}",
                                                                        defaultValue = value
                                                                    }
                                                                );
                                                       }
                                                       else
                                                       {
                                                           return default;
                                                       }
                                                   }

                                                   else

                                                   {
                                                       // Other modes switch the rule to Multiple and write
                                                       // the template value, as mode 1 does for "倍".
                                                       var value = x.LineSpacing;
                                                       // The old rule is saved before the write so the
                                                       // message can label the original rule.
                                                       var oldRule = x.LineSpacingRule;
                                                       x.LineSpacingRule = LineSpacingRule.Multiple;
                                                       x.LineSpacing = y!;
                                                       return new CheckMsg(
                                                                info.CheckName,
                                                                info.CheckPointDomain,
                                                                "Paragraph",
                                                                CheckState.ok,
                                                                new
                                                                {
                                                                    msg = $"段落文本\"{((Paragraph)obj).GetText()}\"的行间距优化前为{LineSpacingRuleDetail[oldRule]}“{value}”，优化为了{LineSpacingRuleDetail[LineSpacingRule.Multiple]}为“{y}”",
                                                                    defaultValue = value
                                                                }
                                                            );
                                                   }

                                               });

            return message;

        }

        /// <summary>

        /// 获取比较符、值和单位

        /// </summary>

        /// <param name="info"></param>

        /// <returns>倍：L*12</returns>

        public override dynamic? GetCheckDetail(FormatInfo info)

        {
            //行距自动检查解析

            try

            {

                string result;

                var command = RenderCbo.Text.Trim();

                string? info_buf;



                // An empty or "=" comparison becomes ASCII ">=", which matches neither "≥" nor
                // "≤", so it takes the final branch. For example, val "1.5" with CbxUnit item 2
                // gives info_buf ">=1.5".
                if (command == "" || command == "=")
                {
                    command = ">=";
                }
                // Only the value is taken from TextBoxCheckVal. A non-numeric value throws only
                // where it is divided below, and the catch then returns null.
                string val = TextBoxCheckVal().Val;

                if (command == "≥")
                {
                    // info_buf is built before any conversion and keeps UnitSetting: "≥", "18" and
                    // "磅" give "≥18磅" even though val is then divided to "1.5".
                    info_buf = command + val + UnitSetting;
                    LineSpacingRule rule = LineSpacingRule.Multiple;

                    // CbxUnit's item picks the returned rule: 1 is Multiple, 2 is Exactly and 3 is
                    // AtLeast. Any other item returns null.
                    switch (Convert.ToInt32(CbxUnit.SelectedItem))

                    {

                        case 1:
                            rule = LineSpacingRule.Multiple;
                            if (UnitSetting == "磅")
                            {
                                // Multiple spacing entered in points is turned into lines at 12
                                // points per line, so "18" becomes "1.5".
                                val = (Convert.ToDouble(val) / 12.00).ToString();
                            }

                            break;

                        case 2:
                            rule = LineSpacingRule.Exactly;
                            break;

                        case 3:
                            rule = LineSpacingRule.AtLeast;
                            break;

                        default:

                            return null;

                    }
                    // %f and %s are not .NET format items, so string.Format leaves them literal
                    // and inserts neither argument.
                    result = string.Format("段落“" + GetCheckProperty() + "”的行间距不符合模板，原值为%f，应为%s", ((Paragraph)obj).ParagraphFormat.LineSpacing, info_buf);
                    // Only this branch returns a rule; MinValue and MaxValue are both the possibly
                    // converted value.
                    return new
                    {
                        rule = rule,
                        MinValue = val,
                        MaxValue = val,
                        Details = $"{(command is not "" ? command : "固定值小数点后一位±0.1；")}",
                        resultTemplate = result
                    };
                }

                else if (command == "≤")
                {
                    switch (Convert.ToInt32(CbxUnit.SelectedItem))

                    {

                        case 1:
                            if (UnitSetting == "磅")
                            {
                                val = (Convert.ToDouble(val) / 12.00).ToString();
                            }

                            break;

                        case 2:
                            break;

                        case 3:
                            break;

                        default:

                            return null;
                    }
                    // Unlike the "≥" branch, info_buf is built after conversion and without a
                    // unit: "≤", "18", UnitSetting "磅" and item 1 give "≤1.5".
                    info_buf = command + val;
                    result = string.Format("段落“" + GetCheckProperty() + "”的行间距不符合模板，原值为%f，应为%s", ((Paragraph)obj).ParagraphFormat.LineSpacing, info_buf);

                    return new
                    {
                        MinValue = val,
                        MaxValue = val,
                        Details = $"{(command is not "" ? command : "固定值小数点后一位±0.1；")}",
                        resultTemplate = result
                    };
                }

                else
                {
                    // Also taken for ">=" from an empty or "=" comparison; the item checks and the
                    // conversion match the "≤" branch.
                    switch (Convert.ToInt32(CbxUnit.SelectedItem))

                    {

                        case 1:
                            if (UnitSetting == "磅")
                            {
                                val = (Convert.ToDouble(val) / 12.00).ToString();
                            }

                            break;

                        case 2:
                            break;

                        case 3:
                            break;

                        default:

                            return null;
                    }
                    info_buf = command + val;
                    result = string.Format("段落“" + GetCheckProperty() + "”的行间距不符合模板，原值为%f，应为%s", ((Paragraph)obj).ParagraphFormat.LineSpacing, info_buf);

                    return new
                    {
                        MinValue = val,
                        MaxValue = val,
                        Details = $"{(command is not "" ? command : "固定值小数点后一位±0.1；")}",
                        resultTemplate = result
                    };

                }

            }

            catch (Exception)

            {

                // Any failure, such as a non-numeric value or a CbxUnit item that cannot become an
                // integer, yields null.
                return null;

            }

        }

        public string GetValueAndUnit(FormatInfo info)

        {

            // Holds the template value text returned to the caller; GetValueAndUnit returns null
            // when info.Info or value_Unit is null or when parsing fails.
            string? cusvalue = string.Empty;

            if (info.Info == null)
            {
                return null;
            }

            // The literal text "null" means the value is held in storage. The first row's CusValue
            // is read and scaled to points, so "1.5" becomes "18磅". This path leaves Value and
            // unit unchanged and has no catch, so an empty result makes Rows[0] throw out of the
            // method.
            if (info.value_Unit == "null")
            {
                var result = _context.Queryspace(TableName!, MarkPosition!, new Dictionary<string, string>

                {

                    { "MarkName", MarkName! }

                });

                string _cusvalue = result.Rows[0]["CusValue"].ToString()!;  //倍
                cusvalue = ChangeUnit(_cusvalue, "磅");  //转为磅

            }

            else

            {

                try

                {

                    string ddd = info.value_Unit; //确定标识数据类型

                    int tag = (int)info.Index_Flag_Tag;

                    if (ddd == null)
                    {
                        return null;
                    }
                    switch (tag)

                    {

                        case 1: //倍
                            // Splits at the first marker of the tag's unit: "1.5倍" gives Value
                            // "1.5" and unit "倍", and "2厘米" under tag 3 gives "2" and "厘米".
                            Value = ddd.Substring(0, ddd.IndexOf('倍'));
                            unit = ddd.Substring(ddd.IndexOf('倍'), ddd.Length - ddd.IndexOf('倍'));
                            break;

                        case 2: //磅
                            Value = ddd.Substring(0, ddd.IndexOf('磅'));
                            unit = ddd.Substring(ddd.IndexOf('磅'), ddd.Length - ddd.IndexOf('磅'));
                            break;

                        case 3: //厘米
                            Value = ddd.Substring(0, ddd.IndexOf('厘'));
                            unit = ddd.Substring(ddd.IndexOf('厘'), ddd.Length - ddd.IndexOf('厘'));
                            break;
                        default:
                            // Another tag keeps the whole text in both fields, so unit matches
                            // none of Optimize's named cases unless value_Unit is exactly "倍" or
                            // "磅".
                            unit = ddd;
                            Value = ddd;
                            break;
                    }
                }

                catch

                {
                    // A missing marker makes IndexOf return -1 and Substring throw before either
                    // field is assigned, so both keep earlier values and null is returned.
                    Log.Information("行距格式有不规范");
                    return null;
                }
                cusvalue = Value;
            }

            return cusvalue;

        }

        /// <summary>

        /// 转换值的单位

        /// </summary>

        /// <param name="val">需转换的值</param>

        /// <param name="unit">要转为的单位</param>

        public string ChangeUnit(string? val = null, string? unit = null)

        {
            //试状态下，如果取出的值为null，传入的值不会是null
            if (val == null)
            {
                // A null value gives null rather than the error text below.
                return null;
            }
            try

            {

                // Multiplies by 12 whatever the target unit, then appends that unit: "1.5" with
                // "磅" gives "18磅". A null unit falls back to the unit field, and if that is also
                // null only the number remains.
                double rslt = Convert.ToDouble(val) * 12;

                unit = unit ?? this.unit;

                return rslt + unit;

            }

            catch

            {

                Log.Information("数据库和文档解析的单位有误");

                return "解析出现错误";

            }

        }

    }
}
