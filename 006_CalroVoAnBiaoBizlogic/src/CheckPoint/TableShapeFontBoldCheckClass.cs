using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// Registered for both table runs and shape runs; both attribute arguments name the same two
    /// kinds.
    /// </summary>
    [CheckMethod("TableRun;ShapeRun", "TableRun;ShapeRun")]
    public class TableShapeFontBoldCheckClass : CheckBase
    {
        public override CheckMsg Check(string templateType, Document doc, object checkObj, FormatInfo fi, LayoutCollector lc, int no)
        {
            // Every run passed in gets a null message, whatever the template type, formatting info
            // or layout.
            return null;
        }

        /// <summary>
        /// 检查字对象是否加粗
        /// </summary>
        /// <param name="run"></param>
        /// <param name="fi"></param>
        /// <returns></returns>
        public bool CheckBold(Run run, FormatInfo fi)
        {
            //表格内文字加粗
            return true;
        }

        /// <summary>
        /// 优化
        /// 如果字的属性设置了装订线段落属性无此优化需求
        /// 取消字的bold
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="checkObj"></param>
        /// <param name="fi"></param>
        /// <param name="lc"></param>
        /// <param name="no"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object checkObj, FormatInfo fi, LayoutCollector lc, int no)
        {
            // Doc, run and layout are not read or changed here, so callers get null and the
            // document keeps its bold formatting.
            return null;
        }

        /// <summary>
        /// 获取check项细节值
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo fi)
        {
            return null;
        }
    }
}
