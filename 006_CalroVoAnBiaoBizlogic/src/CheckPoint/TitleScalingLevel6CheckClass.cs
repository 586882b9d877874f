/*
 * A paragraph checkpoint that is registered on CheckBase through the CheckMethod attribute, with
 * the same parameter set as its neighbouring heading checkpoints. All three overrides hand back
 * null and never touch the document, the format settings or the layout data. Running it through
 * Check or Optimize yields no CheckMsg, and asking for its detail yields nothing either.
 */
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 五级标题的格式应符合下表的要求
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleScalingLevel6CheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        /// <summary>
        /// 检查方法
        /// </summary>
        public override CheckMsg Check(string classId, Aspose.Words.Document doc, object obj, FormatInfo formatInfo, LayoutCollector layoutCollector, int topicIndex)
        {

            // Whatever classId, obj or topicIndex is passed, the answer is null and the document
            // is never walked, so anything consuming the CheckMsg must treat null as a possible
            // result.
            return null;
        }

        /// <summary>
        /// 优化方法
        /// </summary>
        public override CheckMsg Optimize(Document doc, object obj, FormatInfo formatInfo, LayoutCollector layoutCollector, int topicIndex)
        {
            // No formatting is written back to doc and the method returns null, so optimizing with
            // this class leaves every paragraph unchanged.
            return null;
        }

        private void SetParagraphParam(string classId, Document doc, FormatInfo formatInfo, Aspose.Words.Paragraph paragraph, int index, bool Optimize)
        {


        }

        /// <summary>
        /// 针对段落下字体不一致的判断（字体、字号、加粗、倾斜、下划线）
        /// </summary>
        private void GetErrorFontIsNotFit(string classId, Aspose.Words.Paragraph paragraph, Font chkFont, string message, FormatInfo formatInfo, Document doc, int index, Run optRun = null)
        {


        }

        /// <summary>
        /// 检查单个字体属性
        /// </summary>
        private void CheckFontAttr(Font font, Paragraph paragraph, FormatInfo formatInfo)
        {


        }

        /// <summary>
        /// 获取检查子项详情列表
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // Returns null for every formatInfo, which gives a detail view nothing to list for
            // this checkpoint.
            return null;
        }
    }
}
