using Aspose.Words;
using CalroVo.AnBiao.Bizlogic;
using Word = Aspose.Words;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// CheckType is NONE; both table and shape runs are checked and operated on.
    /// </summary>
    [CheckMethodAttribute(CheckRange = "TableRun;ShapeRun", OperateType = "TableRun;ShapeRun", CheckType = GlobalContext.CheckType.NONE)]
    public class TableFontEditAndDelCheckClass : CheckBase
    {
        /// <summary>
        /// 执行检查操作
        /// </summary>
        /// <param name="checkRange"></param>
        /// <param name="currDoc"></param>
        /// <param name="inputData"></param>
        /// <param name="formatInfo"></param>
        /// <param name="layout"></param>
        /// <returns></returns>
        public override CheckMsg Check(string checkRange, Document currDoc, object inputData, FormatInfo formatInfo, LayoutCollector layout = null, int totalPageCnt = 0)
        {
            // Returns null regardless of range, document or layout.
            return null;
        }

        /// <summary>
        /// 校验表格中是否含有修订，含有修订返回true,不含有修订返回false
        /// </summary>
        /// <param name="inRun"></param>
        /// <param name="formatInfo"></param>
        /// <returns></returns>
        public bool CheckEditAndDel(Run inRun, FormatInfo formatInfo)
        {

            // Always true for any run and format info, even a null run, so by the summary's rule
            // every run counts as holding a revision.
            return true;
        }

        /// <summary>
        /// 执行优化操作
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="inputData"></param>
        /// <param name="formatInfo"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object inputData, FormatInfo formatInfo, LayoutCollector layout = null, int totalPageCnt = 0)
        {
            // Returns null without modifying the document.
            return null;
        }

        /// <summary>
        /// 获取检查的详细数据
        /// </summary>
        /// <param name="formatInfo"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
