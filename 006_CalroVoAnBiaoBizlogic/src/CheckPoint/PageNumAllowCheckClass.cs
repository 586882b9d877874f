/*
 * Declares a check point derived from CheckBase whose check, optimize and detail members each
 * return null without reading their arguments. Its static header/footer page-number test reports
 * true for any input. Nothing here keeps state, so calls may come in any order.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Newtonsoft.Json;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 文件白名单
    /// </summary>
	[CheckMethod("Section", "Section", "", GlobalContext.CheckType.NONE, false)]
    public class PageNumAllowCheckClass : CheckBase
    {
        public override CheckMsg Check(string jsonstr, Document doc, object param, FormatInfo curSubFormat, LayoutCollector layoutCollector, int progressStepCount)
        {
            return null;
        }

        /// <summary>
        /// 判断页眉页脚是否存在页码
        /// </summary>
        /// <param name="hfDoc">页眉页脚</param>
        /// <returns></returns>
        public static bool ExistPageNum(HeaderFooter hfDoc)
        {
            // Yields true for whatever header or footer is passed, null included, since the
            // parameter is never read.
            return true;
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
