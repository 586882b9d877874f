/*
 * Declares a paragraph check registered through CheckMethod with CheckType.NONE. Its Check and
 * GetCheckDetail overrides return null for any input.
 */
using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using static CalroVo.AnBiao.Core.Model.ErrorType;
using Newtonsoft.Json;
using CalroVo.AnBiao.Core.Method;
using CalroVo.AnBiao.Core.Utils;
using System.Drawing.Text;
using Aspose.Words.Lists;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", "", CheckType.NONE, false)]
    public class ParagraphRunSpaceCheckClass : CheckBase
    {
        public override CheckMsg Check(string RuleID, Document doc, object ruleCon, FormatInfo formatInfo, LayoutCollector layoutCollector, int unitType)
        {
            return null;
        }
        /// <summary>
        /// Returns true for every paragraph, including null, because the argument is never read.
        /// </summary>
        private bool IsContainspace(Paragraph titleNode)
        {
            return true;
        }
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
