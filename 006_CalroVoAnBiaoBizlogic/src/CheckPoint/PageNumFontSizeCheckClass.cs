/*
 * Registers with the check framework as a CheckBase subclass tagged with CheckMethod. Check,
 * Optimize and GetCheckDetail each return null for any document, format or page passed in. The
 * public helpers return true without reading their arguments, and no member keeps state.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Section", "Section", "", CheckType.NONE, false)]

    public class PageNumFontSizeCheckClass : CheckBase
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
        /// The out error is set to null before true is returned, as C# requires of an out
        /// parameter, so callers get a true result paired with no error point.
        /// </summary>
        public bool CheckFooterErrorExist(string pkId, Document doc, HeaderFooter headerFooter, bool isEven, out DocErrorPoint error, FormatInfo format, LayoutCollector layourCollector)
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

        public bool ExistHeaderFooterContent(HeaderFooter hf)
        {          
            return true;
        }
    }
}
