/*
 * Registers a check point that names table and shape runs both as its range and as its operate
 * target, with check type NONE; Check, Optimize and GetCheckDetail each return null at once
 * without reading any argument, so the check produces no message, no change and no detail data.
 */
using Aspose.Words;
using CalroVo.AnBiao.Bizlogic;
using Word = Aspose.Words;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// IsNeedNumRule is not set here, so it keeps the attribute's default value.
    /// </summary>
    [CheckMethodAttribute(CheckRange = "TableRun;ShapeRun", OperateType = "TableRun;ShapeRun", CheckType = CalroVo.AnBiao.Core.Model.GlobalContext.CheckType.NONE)]
    public class TableFontDeleteLineCheckClass : CheckBase
    {
        public override CheckMsg Check(string checkRange, Document currDoc, object inputData, FormatInfo formatInfo, LayoutCollector layout = null, int totalPageCnt = 0)
        {
           
            return null;
        }

        public override CheckMsg Optimize(Document doc, object inputData, FormatInfo formatInfo, LayoutCollector layout = null, int totalPageCnt = 0)
        {
            return null;
        }

        /// <summary>
        /// 获取检查的详细数据
        /// </summary>
        /// <param name="formatInfo"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {   
            // A null result means callers get no detail object for this check.
            return null;
        }
    }
}
