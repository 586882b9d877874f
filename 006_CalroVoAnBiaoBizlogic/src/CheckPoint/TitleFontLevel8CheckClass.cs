/*
 * Defines a paragraph check on CheckBase, tagged with CheckMethod. Its Check, Optimize and
 * GetCheckDetail overrides each return null at once without reading their arguments. The private
 * helpers for adding error points, applying a format and checking a paragraph have empty bodies,
 * and the error-point list starts empty. Whatever order the methods are called in, a caller gets
 * null results and an unchanged document.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using System.Drawing;
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleFontLevel8CheckClass : CheckBase
    {
        /// <summary>
        /// Created empty and public for each instance, so a reader of it gets an empty list rather
        /// than null.
        /// </summary>
        public List<CalroVo.AnBiao.Core.Model.DocErrorPoint> rtnErrorMsgLst = new List<CalroVo.AnBiao.Core.Model.DocErrorPoint>();
        /// <summary>
        /// 检查
        /// </summary>
        /// <param name="key"></param>
        /// <param name="doc"></param>
        /// <param name="todoObj"></param>
        /// <param name="formatInfo"></param>
        /// <param name="layoutCollector"></param>
        /// <returns></returns>
        public override CheckMsg Check(string key, Document doc, object todoObj, FormatInfo formatInfo, LayoutCollector layoutCollector, int SingleBigChapterIndex)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object todoObj, FormatInfo formatInfo, LayoutCollector layoutCollector, int SingleBigChapterIndex)
        {
            // The document is not modified before null is returned.
            return null;
        }
        /// <summary>
        /// With an empty body, a call adds nothing to rtnErrorMsgLst, whether or not a run is
        /// passed.
        /// </summary>
        void AddErrorPoint(string key, Aspose.Words.Paragraph para, Aspose.Words.Font paraFont, string txtPro, FormatInfo formatInfo, Document doc, int chapterIndexBegin, Run run = null)
        {

        }
        /// <summary>
        /// With an empty body, the font and the paragraph keep their current formatting.
        /// </summary>
        void ApplyFormat(Aspose.Words.Font paraFont, Aspose.Words.Paragraph para, FormatInfo formatInfo)
        {

        }
        /// <summary>
        /// With an empty body, needChangeFormat has no effect on the paragraph.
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
