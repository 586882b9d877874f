/*
 * Carries the same CheckMethod arguments as the title colour check, but for font size. Check,
 * Optimize, GetCheckDetail and JudgeCatalogFontSize each return null. The two size-applying
 * helpers have empty bodies, and FitFontSize always returns true. Running it produces no CheckMsg
 * and alters no formatting.
 */
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core;
using Aspose.Words.Markup;
using Aspose.Words.Layout;
using static CalroVo.AnBiao.Core.Model.GlobalContext;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Lists;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 目录标题字号检查
    /// </summary>
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc", "", CheckType.NONE, false)]
    public class CatalogTitleFontSizeCheckClass : CheckBase
    {
        //记录所有错误点内容
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

       
        /// <summary>
        /// Returns null whatever isOptimize, the checkSetInfo or the optional run and paragraph
        /// hold.
        /// </summary>
        public CheckMsg JudgeCatalogFontSize(bool isOptimize, string checkClassMsg, Aspose.Words.Layout.LayoutCollector collector, FormatInfo paraLevle, Document doc, int para_Index, FormatInfo checkSetInfo, Run r = null, Paragraph para = null)
        {
            return null;
        }

        
        public override CheckMsg Check(string checkClassMsg, Document doc, object checkContent, FormatInfo paraLevle, LayoutCollector collector, int checkSeq)
        {
            return null;
        }

        
        public override CheckMsg Optimize(Document doc, object checkContent, FormatInfo paraLevle, LayoutCollector collector, int checkSeq)
        {
            return null;
        }
        /// <summary>
        /// The fontSize value is applied to neither object argument; a null format or run is simply
        /// ignored.
        /// </summary>
        private static void ApplyTitleFontSize(object format, object run, double fontSize)
        {
        }
        public static void SetTitleForamt(ParagraphFormat format, Run r, double getFontsize)
        {
        }
        /// <summary>
        /// Every run counts as fitting: the result is true for any r and GetFontsize, including a
        /// null run or a size of 0.
        /// </summary>
        public bool FitFontSize(Run r, double GetFontsize)
        {
            return true;
        }

        public override object GetCheckDetail(FormatInfo paraLevle)
        {
            return null;
        }
    }
}
