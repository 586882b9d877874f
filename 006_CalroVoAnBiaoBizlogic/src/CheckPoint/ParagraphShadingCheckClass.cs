/*
 * Declares a paragraph shading check that derives from CheckBase and is registered under
 * CheckType.ParagraphShading. Check, Optimize and GetCheckDetail each return null for any input,
 * so callers receive neither a CheckMsg nor detail data.
 */
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using static CalroVo.AnBiao.Core.Model.ErrorType;
using Newtonsoft.Json;
using CalroVo.AnBiao.Core.Method;
using CalroVo.AnBiao.Core.Utils;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", "", CheckType.ParagraphShading, false)]
    public class ParagraphShadingCheckClass : CheckBase
    {
         /// <summary>
         /// The field has no initializer, so it holds null until assigned.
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
        #region contrl
        private void OptimizeParagraph(string RuleID, Document doc, FormatInfo formatInfo, Paragraph p, int value, bool autoOptimize)
        {
        }
        /// <summary>
        /// This helper takes doc before value, the reverse of the font-size check's helper, so
        /// arguments must be passed in this order.
        /// </summary>
        private void CheckParagraphShading(string RuleID, Paragraph paragraph,
       Font paraFont, string id, FormatInfo formatInfo,  Document doc,int value, Run run = null)
        {
        }
        /// <summary>
        /// Unlike the private helpers beside it, this method is public, so code outside the class
        /// can call it directly.
        /// </summary>
        public  void SetForamt( Font paraFont, Paragraph paragraph,FormatInfo formatInfo)
        {
        }
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
        #endregion
    }
}
