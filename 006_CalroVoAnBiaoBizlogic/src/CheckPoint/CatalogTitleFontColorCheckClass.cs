/*
 * Defines a CheckBase subclass tagged with CheckMethod for Paragraph, StructuredDocumentTag and
 * Doc content with CheckType.NONE. Its Check, Optimize, GetCheckDetail and JudgeCatalogFontColor
 * methods each return null, and both colour helpers have empty bodies. Running it therefore yields
 * no CheckMsg and changes no formatting.
 */
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core;
using Aspose.Words.Markup;
using Aspose.Words.Layout;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Lists;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 标题字体颜色检查
    /// </summary>
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc", "", CheckType.NONE, false)]
    public class CatalogTitleFontColorCheckClass : CheckBase
    {
        //记录所有错误点内容
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        
        /// <summary>
        /// The result is null for every input, whatever the paragraph index, the checkSetInfo or
        /// the optional Run and Paragraph, null included.
        /// </summary>
        public CheckMsg JudgeCatalogFontColor(Document doc, int para_Index, FormatInfo paraLevle, bool isOptimize, string checkClassMsg, LayoutCollector collector, FormatInfo checkSetInfo, Run r = null, Paragraph para = null)
        {
            return null;
        }

        
        public override CheckMsg Check(string checkClassMsg, Document doc, Object checkContent, FormatInfo paraLevle, LayoutCollector collector, int checkSeq)
        {
            return null;
        }

        
        public override CheckMsg Optimize(Document doc, Object checkContent, FormatInfo paraLevle, LayoutCollector collector, int checkSeq)
        {
            return null;
        }

        /// <summary>
        /// Both parameters are typed object and the body is empty, so any argument, null included,
        /// is accepted and ignored.
        /// </summary>
        private static void ApplyTitleColor(object format, object run)
        {
        }

        /// <summary>
        /// The ParagraphFormat and Run passed in are left unmodified.
        /// </summary>
        public static void SetTitleForamt(ParagraphFormat format, Run r)
        {
        }

        public override object GetCheckDetail(FormatInfo paraLevle)
        {
            return null;
        }
    }
}
