/*
 * Declares a paragraph check that derives from CheckBase and is registered with the check
 * framework through its CheckMethod attribute. It overrides the Check, Optimize and GetCheckDetail
 * entry points. Each of them returns null for any input, so a caller gets no CheckMsg and no
 * detail object from this class.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using Newtonsoft.Json;
using CalroVo.AnBiao.Core.Method;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.Utils;
using System.Collections.Generic;
using System.Drawing.Text;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// The attribute links this class to the framework with CheckType.NONE rather than a dedicated
    /// check type.
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", "", CheckType.NONE, false)]
    public class ParagraphRunFontSizeCheckClass : CheckBase
    {
        /// <summary>
        /// The field has no initializer, so it holds null until something assigns it, and a caller
        /// must assign it before adding error points.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;
        public override CheckMsg Check(string RuleID, Document doc, object ruleCon, FormatInfo formatInfo, LayoutCollector layoutCollector, int unitType)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object ruleCon, FormatInfo formatInfo, LayoutCollector layoutCollector, int unitType)
        {
            return null;
        }
        private void OptimizeParagraph(string RuleID, Document doc, FormatInfo formatInfo, Paragraph p, int value, bool autoOptimize)
        {
        }
        private void CheckParagraphFontSize(string RuleID, Paragraph paragraph,
        Font paraFont, string id, FormatInfo formatInfo, int value,
            Document doc, Run run = null)
        {
        }
        private void SetFontSize(Font paraFont, Paragraph paragraph,
        FormatInfo formatInfo)
        {
        }
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
