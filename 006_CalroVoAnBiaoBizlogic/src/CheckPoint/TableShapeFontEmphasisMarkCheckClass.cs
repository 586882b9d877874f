using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// Uses the same TableRun and ShapeRun registration as the bold and italic checks.
    /// </summary>
    [CheckMethod("TableRun;ShapeRun", "TableRun;ShapeRun")]
    public class TableShapeFontEmphasisMarkCheckClass : CheckBase
    {
        public override CheckMsg Check(string templateType, Document doc, object checkObj, FormatInfo fi, LayoutCollector lc, int no)
        {
            return null;
        }

        /// <summary>
        /// 检查字对象的着重号
        /// </summary>
        /// <param name="run"></param>
        /// <param name="fi"></param>
        /// <returns></returns>
        public bool CheckEmphasisMark(Run run, FormatInfo fi)
        {
            // Returns true for any run and formatting info, null included, since neither argument
            // is read.
            return true;
        }

        /// <summary>
        /// 优化
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="checkObj"></param>
        /// <param name="fi"></param>
        /// <param name="lc"></param>
        /// <param name="no"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object checkObj, FormatInfo fi, LayoutCollector lc, int no)
        {
            // The document is not touched, so emphasis marks stay as they are and callers receive
            // null.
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
