/*
 * Declares a CheckBase subclass whose CheckMethod attribute lists Run, TableRun and ShapeRun,
 * pairs table and shape runs with tableFontSize and ChartSize keys, and uses CheckType.FontSize.
 * It overrides only Check and Optimize, and both return null.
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
    /// 正文字符加粗效
    /// </summary>
    [CheckMethod("Run;TableRun;ShapeRun", "Run;TableRun", "TableRun:tableFontSize;ShapeRun:tableFontSize;TableRun:ChartSize;ShapeRun:ChartSize",GlobalContext.CheckType.FontSize, false)]
    public class TextBoldCheckClass : CheckBase
    {

        public override CheckMsg Check(string fileName, Document doc, object content, FormatInfo ruleFormat, LayoutCollector layoutCollector, int m_page)
        {
            // Returns null for every run, so no CheckMsg is produced.
            return null;
        }
        public override CheckMsg Optimize(Document doc, object content, FormatInfo ruleFormat, LayoutCollector layoutCollector, int m_page)
        {
            // Returns null and leaves the document as it was.
            return null;
        }
    }
}
