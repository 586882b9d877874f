/*
 * Declares a document-wide check whose two overrides return null for any input, while its private
 * helpers return fixed values without reading their arguments.
 */
using System.Collections.Generic;
using Aspose.Words;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words.Layout;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Doc", "Doc", "", CheckType.NONE, false)]
    public class BlankPageNewCheckClass : CheckBase
    {
        /// <summary>
        /// Reads none of its arguments, so the check message is null whatever the document or
        /// selection index.
        /// </summary>
        public override CheckMsg Check(string taskId, Document doc, object params1, FormatInfo setting, LayoutCollector layoutCollector, int selectionIndex)
        {
            return null;
        }

        private static List<int> GetPageIndex(object data) => null;

        /// <summary>
        /// Yields true for every page and index passed in.
        /// </summary>
        private static bool IsBlank(object page, int index) => true;

        private static bool GetWidth(object pag) => true;

        private static string GetErrorInfo(object page, object index) => null;

        /// <summary>
        /// The detail is null for any setting.
        /// </summary>
        public override object GetCheckDetail(FormatInfo setting)
        {
            return null;
        }
    }
}
