using Aspose.Words;
using CalroVo.AnBiao.Bizlogic.Util;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleLineSpacingCheckClass : CheckBase
    {
        /// <summary>
        /// Display labels that GetCheckDetail uses, one for each line-spacing rule.
        /// </summary>
        public static Dictionary<LineSpacingRule,string> LineSpacingRuleDetail = new Dictionary<LineSpacingRule, string>
        { { LineSpacingRule.AtLeast,"最小值"}, { LineSpacingRule.Exactly,"固定值"}, { LineSpacingRule.Multiple,"多倍行距"} };

        public override CheckMsg Check(string SheetName, Document Document, object CheckPointRule, FormatInfo fmtpars, Aspose.Words.Layout.LayoutCollector collector, int isFileView = 0)
        {
            return null;
        }


        public bool FitLineSpacing(FormatInfo fmtpars, double configLineSpacing)
        {
            return true;
        }

        public override CheckMsg Optimize(Document Document, object CheckPointRule, FormatInfo fmtpars, Aspose.Words.Layout.LayoutCollector collector, int isFileView = 0)
        {
            return null;
        }

        /// <summary>
        /// 标题的段落行距
        /// </summary>
        /// <param name="fmtpars"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo fmtpars)
        {
            // Only rules with a label in LineSpacingRuleDetail are described; any other rule gives null. The
            // output is the label, one space, then LineSpacingDescription, e.g. the Exactly label
            // followed by " " and the description.
            if (LineSpacingRuleDetail.ContainsKey(fmtpars.LineSpacingRule))
            {
                return LineSpacingRuleDetail[fmtpars.LineSpacingRule] + " " + fmtpars.LineSpacingDescription;

            }

            return null;
        }
    }
}
