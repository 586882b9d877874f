/*
 * Methods that take an Aspose.Words Document, a LayoutCollector and FormatInfo, all with empty
 * bodies: Check, Optimize, JudgeCatalogFont and GetCheckDetail each return null without reading
 * their arguments. SetTitleForamt and SetContentForamt leave the given ParagraphFormat and Run
 * unchanged. No state is shared between the methods, and rtnErrorMsgLst starts as null with no
 * method here assigning it.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Markup;
using Aspose.Words.Tables;
using Newtonsoft.Json;
using CalroVo.AnBiao.Bizlogic.CheckPoint;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.Utils;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// The CheckMethod attribute gets Paragraph;StructuredDocumentTag;Doc as both of its first two
    /// arguments, an empty third argument, CheckType.NONE and false.
    /// </summary>
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc", "",  GlobalContext.CheckType.NONE, false)]
    public class CatalogParagraphFontUnderCheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst = null;

        /// <summary>
        /// Callers get a null CheckMsg for any values of isTbl, startRun or p, including their null
        /// defaults.
        /// </summary>
        public CheckMsg JudgeCatalogFont(bool isTbl,string errorTitle, LayoutCollector layoutCollector,  FormatInfo fi, Document doc, int pageIndex, FormatInfo FontFormatInfo, Run startRun = null, Paragraph p = null)
        {
            
            return null;
        }

        public override CheckMsg Check(string checkType, Document doc, object curWord, FormatInfo fi, LayoutCollector layoutCollector, int pageIndex)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object curWord, FormatInfo fi, LayoutCollector layoutCollector, int pageIndex)
        {
            
         
            return null;
        }

        public static void SetTitleForamt(ParagraphFormat pf, Run frtSrcWord)
        {
          
        }

        public static void SetContentForamt(ParagraphFormat pf, Run frtSrcWord)
        {
          
        }

        public override object GetCheckDetail(FormatInfo fontFormat)
        {
          
            return null;
        }
    }
}
