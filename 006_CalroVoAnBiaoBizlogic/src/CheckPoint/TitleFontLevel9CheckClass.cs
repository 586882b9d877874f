/*
 * Defines a paragraph check on CheckBase, tagged with CheckMethod. Its Check, Optimize and
 * GetCheckDetail overrides all return null without looking at the document, format info or layout
 * data. The private format, error-point and paragraph helpers have empty bodies, and the
 * error-point list stays as created. Whatever order the methods are called in, a caller gets null
 * results and an unchanged document.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using System.Drawing;
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleFontLevel9CheckClass : CheckBase
    {
        /// <summary>
        /// Public and created empty for each instance, so callers that read it see an empty list,
        /// not null.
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
            // Nothing in doc is changed before null is returned.
            return null;
        }
        /// <summary>
        /// With an empty body, paraFont and para keep their current formatting.
        /// </summary>
        void ApplyFormat(Aspose.Words.Font paraFont, Aspose.Words.Paragraph para, FormatInfo formatInfo)
        {

        }
        /// <summary>
        /// With an empty body, a call records no error point, with or without a run.
        /// </summary>
        void AddErrorPoint(string key, Paragraph para, Aspose.Words.Font paraFont, string txtPro, FormatInfo formatInfo, Document doc, int chapterIndexBegin, Run run = null)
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
