/*
 * Defines a CheckBase check point for page numbers in footers. Its overridden check, optimize and
 * detail members return null, and its public footer and content tests return true without
 * inspecting the header/footer. No fields are declared, so no state is shared between calls.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Newtonsoft.Json;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 页码白名单
    /// </summary>
	[CheckMethod("Section", "Section", "", GlobalContext.CheckType.NONE, false)]
    public class PageNumFontCheckClass : CheckBase
    {
        public override CheckMsg Check(string jsonstr, Document doc, object param, FormatInfo curSubFormat, LayoutCollector layoutCollector, int progressStepCount)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object param, FormatInfo curSubFormat, LayoutCollector layoutCollector, int progressStepCount)
        {
            return null;
        }

        /// <summary>
        /// 获取检查结果详细项目数据
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo settings)
        {
            return null;
        }

        /// <summary>
        /// 检查页码
        /// </summary>
        /// <param name="passageFooter">当前段落页脚</param>
        /// <param name="checkOdd"></param>
        /// <returns></returns>
        public bool CheckFooterErrorExist(string jsonstr, HeaderFooter passageFooter, bool checkOdd, out DocErrorPoint docPoint, FormatInfo fmtinfo, LayoutCollector layoutCollector)
        {
            // The out parameter must be assigned before returning, so callers receive a null error
            // point alongside the true result.
            docPoint = null;
            return true;
        }

        /// <summary>
        /// 是否存在页眉页脚内容
        /// </summary>
        /// <param name="hdfDoc"></param>
        /// <returns></returns>
        public bool ExistHeaderFooterContent(HeaderFooter hdfDoc)
        {
            // Returns true for any header/footer, null included, because the argument is not read.
            return true;
        }

        /// <summary>
        /// 检查并修复页码
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="hf"></param>
        /// <param name="InitFromat"></param>
        private void CheckAndFixPageNumber(Document doc, HeaderFooter hf, FormatInfo InitFromat)
        {
        }
    }
}
