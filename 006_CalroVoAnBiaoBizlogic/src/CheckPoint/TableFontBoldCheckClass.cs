/*
 * Registers a check point whose attribute names table and shape runs as its range but only table
 * runs as its operate target, with type ChartSize and no numbering rule; Check and Optimize both
 * return null without reading their inputs.
 */
using Aspose.Words;
using CalroVo.AnBiao.Bizlogic;
using Word = Aspose.Words;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethodAttribute(CheckRange = "TableRun;ShapeRun", OperateType = "TableRun", CheckType = GlobalContext.CheckType.ChartSize, IsNeedNumRule = false)]
    public class TableFontBoldCheckClass : CheckBase
    {
        public override CheckMsg Check(string checkRange, Document currDoc, object inputData, FormatInfo formatInfo, LayoutCollector layout = null, int totalPageCnt = 0)
        {
            // Returning null means this check reports no message, whatever the range or document
            // passed in.
            return null;
        }

        public override CheckMsg Optimize(Document doc, object inputData, FormatInfo formatInfo, LayoutCollector layout = null, int totalPageCnt = 0)
        {
            return null;
        }
    }
}
