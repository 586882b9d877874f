/*
 * Registers a CheckBase subclass for table and shape runs through its CheckMethod attribute, and
 * all three overrides return null without reading their arguments.
 */
using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 表格中的特殊格式检查
    /// 加粗，删除线，删除线加下划线显示样式，着重号，斜体
    /// </summary>
    [CheckMethod("TableRun;ShapeRun", "TableRun;ShapeRun")]
    public class TableShapeRunFontCheckClass : CheckBase
    {
        public override CheckMsg Check(string templateType, Document doc, object checkObj, FormatInfo fi, LayoutCollector lc, int no)
        {
            // Returns null for every template type and object passed in.
            return null;
        }

        public override CheckMsg Optimize(Document doc, object checkObj, FormatInfo fi, LayoutCollector lc, int no)
        {
            // Makes no change to the document before returning null.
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
