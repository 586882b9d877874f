/*
 * Registers a paragraph-level check through the CheckMethod attribute; its Check, Optimize and
 * GetCheckDetail overrides return null for any input, so it yields no message or detail.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Bizlogic.CheckPoint;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph;PreParagraph", "", CalroVo.AnBiao.Core.Model.GlobalContext.CheckType.NONE, false)]
    public class LineSpacingForDiffDocCheckClass : CheckBase
    {
        /// <summary>
        /// Maps the Exactly, AtLeast and Multiple line spacing rules to display labels; being
        /// static, one table is shared by every instance, and its indexer throws
        /// KeyNotFoundException for any other rule.
        /// </summary>
        public static  Dictionary<LineSpacingRule, string> LineSpacingRuleDetail = new Dictionary<LineSpacingRule, string>()
        {
            {LineSpacingRule.Exactly, "固定值" },
            {LineSpacingRule.AtLeast, "最小值" },
            {LineSpacingRule.Multiple, "多倍" },
        };
        public override CheckMsg Check(string paraKey, Document doc, object val, FormatInfo rule, LayoutCollector layoutCollector, int methodIndex = 0)
        {
            return null;
        }

        /// <summary>
        /// Returns true whatever rule, value or context is passed.
        /// </summary>
        public bool FitLineSpacing(FormatInfo curRule, double curVal, string contextInfo)
        {
            return true;
        }

        public override CheckMsg Optimize(Document doc, object val, FormatInfo rule, LayoutCollector layoutCollector, int methodIndex = 0)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo info)
        {
            return null;
        }
    }
}
