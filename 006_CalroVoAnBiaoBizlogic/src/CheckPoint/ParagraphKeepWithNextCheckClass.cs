using Aspose.Words;
using Aspose.Words.Layout;

using CalroVo.AnBiao.Core.Helper;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 文档段落与后面一张图表不同页
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph")]
    public class ParagraphKeepWithNextCheckClass : CheckBase
    {
        /// <summary>
        /// 视图检查
        /// </summary>
        /// <param name="docName">文档名</param>
        /// <param name="doc">文档对象</param>
        /// <param name="param">扩展参数</param>
        /// <param name="fileType">文档格式信息</param>
        /// <param name="collector">文档布局快照</param>
        /// <returns></returns>
        public override CheckMsg Check(string docName, Document doc, dynamic param, FormatInfo fileType, LayoutCollector collector, int FMID)
        {
            // Returns null for every document and file type, so this check never produces a
            // report.
            return null;
        }

        /// <summary>
        /// 优化检测点
        /// </summary>
        /// <param name="doc">文档对象</param>
        /// <param name="param">扩展参数</param>
        /// <param name="fileType">文档类型参数</param>
        /// <param name="collector">文档布局快照</param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, dynamic param, FormatInfo fileType, LayoutCollector collector, int FMID)
        {
            // Also returns null, so optimizing makes no change to the document.
            return null;
        }

        /// <summary>
        /// 获取视图详细
        /// </summary>
        /// <param name="fileType">文档类型参数</param>
        /// <returns>返回视图错误详细</returns>
        public override object GetCheckDetail(FormatInfo fileType)
        {
            // No view detail is provided for this check.
            return null;
        }
    }
}
