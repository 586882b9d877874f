/*
 * Defines a paragraph check point that carries a public levelNumDic map, while its Check, Optimize
 * and GetCheckDetail overrides each return null.
 */
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// This registration uses the shorter three-argument attribute form, ending in true.
    /// </summary>
    [CheckMethodAttribute("Paragraph", "Paragraph", true)]
    public class TitleLevelCheckClass : CheckBase
    {
        /// <summary>
        /// Maps object keys to int values. It has no initializer in this class, so it stays null
        /// until assigned from outside.
        /// </summary>
        public Dictionary<object, int> levelNumDic;

        /// <summary>
        /// Returns null and leaves levelNumDic untouched.
        /// </summary>
        public override CheckMsg Check(string rangType, Document doc, object range, FormatInfo formatInfo, LayoutCollector LC, int LCindex = 0)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object range, FormatInfo formatInfo, LayoutCollector LC, int LCindex = 0)
        {
            return null;
        }

        /// <summary>
        /// GetCheckDetail also returns null for any formatInfo.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
