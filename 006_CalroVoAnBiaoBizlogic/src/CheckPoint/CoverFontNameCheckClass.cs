/*
 * Declares a check point for plain runs, table runs and shape runs through its CheckMethod
 * attribute, and overrides the three CheckBase entry points. Check, Optimize and GetCheckDetail
 * each return null for any arguments and read none of them.
 */
using System;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.Utils;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// Each list is a semicolon-separated set of run kinds. optimizeParamKeys pairs a run kind with
    /// a parameter key by a colon, giving allowTableFontColor to the table and shape runs only.
    /// </summary>
    [CheckMethod(
        checkMethod: "Run;TableRun;ShapeRun",
        optimizeMethod: "Run;TableRun;ShapeRun",
        optimizeParamKeys: "TableRun:allowTableFontColor;ShapeRun:allowTableFontColor"
    )]
    public class CoverFontNameCheckClass : CheckBase
    {
        public override CheckMsg Check(string orgDocPath, Document srcDoc, Object inputObj, FormatInfo formatObj, LayoutCollector layout, int pageStart)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, Object inputObj, FormatInfo formatObj, LayoutCollector layout, int pageStart)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo formatObj)
        {
            return null;
        }
    }
}
