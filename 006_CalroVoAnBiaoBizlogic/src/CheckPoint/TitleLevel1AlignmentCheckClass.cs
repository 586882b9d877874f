using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Tables;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 1级标题居中段落格式检查
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", "", GlobalContext.CheckType.NONE, false)]
    public class TitleLevel1AlignmentCheckClass : CheckBase
    {
        /// <summary>
        /// 重写检查方法
        /// </summary>
        /// <param name="tplPath">模板路径</param>
        /// <param name="doc">文档对象</param>
        /// <param name="param">参数</param>
        /// <param name="provider">单位个性化信息Provider</param>
        /// <returns>检查结果</returns>
        public override CheckMsg Check(string tplPath, Document doc, object param, FormatInfo provider, LayoutCollector layoutCollector, int exeTimes)
        {
            return null;
        }

        /// <summary>
        /// 重写优化方法
        /// </summary>
        /// <param name="doc">文档对象</param>
        /// <param name="param">参数</param>
        /// <param name="provider">单位个性化信息Provider</param>
        /// <returns>优化结果</returns>
        public override CheckMsg Optimize(Document doc, object param, FormatInfo provider, LayoutCollector layoutCollector, int exeTimes)
        {
            return null;
        }

        /// <summary>
        /// 获取检查详细信息
        /// </summary>
        /// <param name="provider">单位个性化信息Provider</param>
        /// <returns>检查详细信息</returns>
        public override object GetCheckDetail(FormatInfo provider)
        {
            return null;
        }
    }
}
