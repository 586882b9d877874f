/*
 * Defines a paragraph check on CheckBase, tagged with CheckMethod. Its Check, Optimize and
 * GetCheckDetail overrides each return null without reading their arguments. The private helpers
 * have empty bodies, and the error-point list stays empty, so no call changes the document or
 * reports anything.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using System.Drawing;
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleFontShadowCheckClass : CheckBase
    {
        /// <summary>
        /// Public and created empty per instance, so readers get an empty list rather than null.
        /// </summary>
        public List<CalroVo.AnBiao.Core.Model.DocErrorPoint> rtnErrorMsgLst = new List<CalroVo.AnBiao.Core.Model.DocErrorPoint>();

        public override CheckMsg Check(string key, Document doc, object todoObj, FormatInfo formatInfo, LayoutCollector layoutCollector, int SingleBigChapterIndex)
        {
            // Null is returned for any key, document or chapter index.
            return null;
        }

        public override CheckMsg Optimize(Document doc, object todoObj, FormatInfo formatInfo, LayoutCollector layoutCollector, int SingleBigChapterIndex)
        {
            // The document is left unchanged before null is returned.
            return null;
        }
        /// <summary>
        /// With an empty body, formatting stays as it is.
        /// </summary>
        void ApplyFormat(Aspose.Words.Font paraFont, Aspose.Words.Paragraph para, FormatInfo formatInfo)
        {

        }
        /// <summary>
        /// With an empty body, no error point is recorded.
        /// </summary>
        void AddErrorPoint(string key, Paragraph para, Aspose.Words.Font paraFont, string txtPro, FormatInfo formatInfo, Document doc, int chapterIndexBegin, Run run = null)
        {

        }
        /// <summary>
        /// With an empty body, needChangeFormat has no effect.
        /// </summary>
        void CheckParagraph(string key, Document doc, FormatInfo formatInfo, Paragraph para, int chapterIndexBegin, bool needChangeFormat)
        {
        }

        /// <summary>
        /// 获取检查方法
        /// </summary>
        /// <param name="formatInfoGet"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatInfoGet)
        {
            // Null is returned whatever formatInfoGet holds.
            return null;
        }
    }
}
