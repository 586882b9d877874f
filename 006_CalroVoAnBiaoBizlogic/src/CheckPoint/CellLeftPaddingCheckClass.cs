/*
 * Declares a CheckBase check whose three overrides each return null without reading any argument,
 * so any caller gets null for the check result, the optimize result and the detail object.
 */
using CalroVo.AnBiao.Bizlogic;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using System;
using System.Collections.Generic;

using System.Collections.Generic;
using Newtonsoft.Json;
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Table", "Table", "", GlobalContext.CheckType.NONE, false)]
    public class CellLeftPaddingCheckClass: CheckBase
    {
        /// <param name="Index">节点的第几条</param>
        public override CheckMsg Check(string sTreeNodeName, Document doc, object result, FormatInfo fi, LayoutCollector layoutCollector,int Index)
        {
            // Null comes back for any node name, document, layout collector or Index.
            return null;
        }
        /// <summary>
        /// Never assigned here, so the field stays null unless outside code sets it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;
        public override CheckMsg Optimize(Document doc, object result, FormatInfo fi, LayoutCollector layoutCollector, int Index)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo fi)
        {
            return null;
        }
    }
}
