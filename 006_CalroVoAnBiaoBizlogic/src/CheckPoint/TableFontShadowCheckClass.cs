/*
 * Overrides Check, Optimize and GetCheckDetail from CheckBase. None of the three reads its
 * arguments or changes the document, and each returns null to its caller.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using Newtonsoft.Json;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 出现阴影
    /// </summary>
    [CheckMethod("TableRun;ShapeRun", "TableRun;ShapeRun", "", GlobalContext.CheckType.NONE, false)]
    public class TableFontShadowCheckClass: CheckBase
    {
        /// <summary>
        /// None of id, doc, filePath, formatinfos, layoutCollector or pageCount is read, so the
        /// result is null for any document passed in.
        /// </summary>
        public override CheckMsg Check(string id, Aspose.Words.Document doc, object filePath, FormatInfo formatinfos, LayoutCollector layoutCollector, int pageCount)
        {
            return null;
        }

        /// <summary>
        /// The document is left exactly as passed, and the returned CheckMsg is null.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object filepath, FormatInfo formatinfos, LayoutCollector layoutCollector, int pageCount)
        {
            return null;
        }
        /// <summary>
        /// Returns null regardless of formatinfos.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatinfos)
        {
            return null;
        }

    }
}
