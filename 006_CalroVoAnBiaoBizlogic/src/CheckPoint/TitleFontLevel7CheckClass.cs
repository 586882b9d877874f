/*
 * Defines a CheckBase subclass registered through CheckMethod with "Paragraph" for both names and
 * true as its third argument, which its summary labels a level-seven heading font check. As
 * written, Check, Optimize and GetCheckDetail each return null without reading their arguments,
 * and the private helpers have empty bodies. The class therefore reports no result and keeps no
 * state beyond the rtnErrorMsgLst field.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Newtonsoft.Json;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;

using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    ///  第七层级标题字体检查
    /// </summary>
    [CheckMethod("Paragraph","Paragraph", true)]
    public class TitleFontLevel7CheckClass : CheckBase
    {
        /// <summary>
        /// Starts as null, and no member of this class assigns it, so any reader must handle null.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = null;
        /// <summary>
        /// Returns null for every input, and leaves the document and layout unread.
        /// </summary>
        public override CheckMsg Check(string taskId, Document doc, object chapter, FormatInfo e, LayoutCollector docLayout, int idx)
        {
            return null;
        }
        public override CheckMsg Optimize(Document doc, object chapter, FormatInfo e, LayoutCollector docLayout, int idx)
        {
            return null;
        }
        private void CheckTitleFontByCheckType(string taskId, Document doc, FormatInfo e, Aspose.Words.Paragraph para, int iLayoutNum, bool IsSaveFontStyleBugTaskStep)
        {
        }
        private void TitleFontLevel7CheckErrRename(string taskId, Aspose.Words.Paragraph para, Font paraFontStyle, string cbnum, FormatInfo e, Document doc, int iLayoutNum, Run CurrentRun = null)
        {
        }

        /// <summary>
        /// 标题第七层级字体检查
        /// </summary>
        private void FTitleFontLevelSevenCheck(Font fontstyle, Aspose.Words.Paragraph paragraph, FormatInfo e)
        {
        }

        /// <summary>
        /// Returns null whatever FormatInfo is passed.
        /// </summary>
        public override object GetCheckDetail(FormatInfo e)
        {
            return null;
        }
    }
}
