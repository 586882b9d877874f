/*
 * Declares a table shading color check under CheckType.TableShadingColor. Check, Optimize and
 * GetCheckDetail each return null whatever document, parameter object, format info, layout
 * collector or note index they receive, so no call order matters.
 */
using Aspose.Words;
using System;
using System.Collections.Generic;
using Aspose.Words.Tables;
using System.Xml.XPath;
using Aspose.Words.Layout;
using System.Web.UI.WebControls;
using System.Web.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Table", "Table", "", GlobalContext.CheckType.TableShadingColor, false)]
    public class TableShadingColorCheckClass : CheckBase
    {
        /// <summary>
        /// Starts as null and none of the three overrides fills it, so code reading it must expect
        /// null.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = null;

        public override CheckMsg Check(string CheckItemCLSID, Document doc, Object objPara, FormatInfo formatInfoPara, LayoutCollector layoutCollector, int noteIndexPara)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, Object objPara, FormatInfo formatInfoPara, LayoutCollector layoutCollector, int noteIndexPara)
        {
            return null;
        }

        public override Object GetCheckDetail(FormatInfo formatInfoPara) { return null; }
    }
}
