/*
 * Registers with the check framework as a CheckBase subclass tagged with CheckMethod. Check,
 * Optimize and GetCheckDetail each return null for any input. Its footer and content helpers
 * return true without reading their arguments. Unlike the two font-size classes beside it, it
 * declares no FitFontSize helper.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;
using static CalroVo.AnBiao.Core.Model.GlobalContext;


namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Section", "Section", "", CheckType.NONE, false)]

    public class PageNumFontWithoutFirstAndCatalogCheckClass : CheckBase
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
        /// Matches PageNumFontSizeWithoutFirstAndCatalogCheckClass in parameter order. The error is
        /// set to null, as C# requires of an out parameter, before true is returned.
        /// </summary>
        public bool CheckFooterErrorExist(Document doc, string pkId, HeaderFooter headerFooter, bool isEven, out DocErrorPoint error, FormatInfo format, LayoutCollector layourCollector, int maxPageUsedToCheckTotal)
        {
            error = null;
            return true;
          
        }
        

        private void DocOptimizeFont(Document doc, HeaderFooter header, FormatInfo format)
        {
            
        }


        public bool ExistHeaderFooterContent(HeaderFooter hf, Document doc , LayoutCollector layourCollector, int docPageCount)
        {
            return true;
        }
    }
}
