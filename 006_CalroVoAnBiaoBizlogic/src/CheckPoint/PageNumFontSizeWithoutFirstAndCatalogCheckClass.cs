/*
 * Registers with the check framework as a CheckBase subclass tagged with CheckMethod. Check,
 * Optimize and GetCheckDetail each return null for any input. The public helpers return true
 * without reading their arguments. No member keeps state, so calls may come in any order.
 */
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Section", "Section", "", CheckType.NONE, false)]
    public class PageNumFontSizeWithoutFirstAndCatalogCheckClass : CheckBase
    {
        public override CheckMsg Check(string pkId, Document doc, object checkDetailObject, FormatInfo format, LayoutCollector layourCollector, int page)
        {
            return null;           
        }

        public override CheckMsg Optimize(Document doc, object checkDetailObject, FormatInfo format, LayoutCollector layourCollector, int page)
        {
            
           return null;           
        }

        public override object GetCheckDetail(FormatInfo format)
        {
          return null;
           
        }


        /// <summary>
        /// Takes doc before pkId, the reverse of PageNumFontSizeCheckClass, and adds an int
        /// maxPageUsedToCheckTotal. For any inputs, error comes back null with a true result.
        /// </summary>
        public bool CheckFooterErrorExist(Document doc, string pkId, HeaderFooter headerFooter, bool isEven, out DocErrorPoint error, FormatInfo format, LayoutCollector layourCollector, int maxPageUsedToCheckTotal)
        {
            error = null;
            return true;
        }
        private void DocOptimizeFont(Document doc, HeaderFooter header, FormatInfo format)
        {

        }
        public bool FitFontSize(Aspose.Words.Run run, double tmpDefineFontSize)
        {
            return true;
        }

        /// <summary>
        /// Returns true for any header or footer, document, layout collector and page count.
        /// </summary>
        public bool ExistHeaderFooterContent(HeaderFooter hf, Document doc, LayoutCollector layourCollector, int docPageCount)
        {
           return true;
        }
    }
}
