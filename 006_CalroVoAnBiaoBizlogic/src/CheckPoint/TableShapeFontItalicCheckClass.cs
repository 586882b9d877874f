using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("TableRun;ShapeRun", "TableRun;ShapeRun")]
    public class TableShapeFontItalicCheckClass: CheckBase
    {
        public override CheckMsg Check(string templateType, Document doc, object checkObj, FormatInfo fi, LayoutCollector lc, int no)
        {
            return null;
        }

        /// <summary>
        /// 优化
        /// 没有装订线：取消斜体
        /// 有装订线：添加斜体
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="checkObj"></param>
        /// <param name="fi"></param>
        /// <param name="lc"></param>
        /// <param name="no"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object checkObj, FormatInfo fi, LayoutCollector lc, int no)
        {
            // Neither branch in the summary is taken: italics are neither removed nor added, and
            // null is returned.
            return null;
        }

        /// <summary>
        /// 获取check项细节值
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo fi)
        {
            // Callers get null as the detail value for any formatting info.
            return null;
        }
    }
}
