/*
 * Declares a CheckBase subclass whose CheckMethod attribute names TableRun and ShapeRun with
 * CheckType NONE. Its Check, Optimize and GetCheckDetail overrides all return null, so any caller
 * receives neither a CheckMsg nor a detail object from this class.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;
using System.Runtime.CompilerServices;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 表格中字族效验类-西文字体为空
    /// </summary>
    [CheckMethod("TableRun;ShapeRun", "TableRun;ShapeRun", "", GlobalContext.CheckType.NONE, false)]
    public class TableShapeRunFontWithOutWestCheckClass : CheckBase
    {
        public override CheckMsg Check(string fileName, Document doc, object content, FormatInfo ruleFormat, LayoutCollector layoutCollector, int m_page)
        {
            // Returns null whatever file name, document, content, rule format, layout collector or
            // page number is passed in.
            return null;
        }
        public override CheckMsg Optimize(Document doc, object content, FormatInfo ruleFormat, LayoutCollector layoutCollector, int m_page)
        {
            return null;
        }
        /// <summary>
        /// 获得检测项的具体内容
        /// </summary>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
