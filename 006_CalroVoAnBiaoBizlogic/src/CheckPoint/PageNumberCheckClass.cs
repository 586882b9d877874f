/*
 * Declares a page-number check point on CheckBase whose Check, Optimize and GetCheckDetail
 * overrides all return null. The document, settings, layout collector and progress step count
 * passed in have no effect on the result.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.Helper;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 文件白名单-页码检查
    /// </summary>
	[CheckMethod("Section", "Section", "", GlobalContext.CheckType.NONE, false)]
    public class PageNumberCheckClass : CheckBase
    {
        /// <summary>
        /// Callers get null rather than a CheckMsg, so any consumer must handle a null result.
        /// </summary>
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
    }
}
