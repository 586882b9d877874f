/*
 * A CheckBase subclass registered through a CheckMethod attribute with "Paragraph", "Paragraph",
 * an empty string, CheckType.NONE and false. Its three overrides each return null without reading
 * doc, element, formatInfo, layoutCollector or DivInt. Nothing is produced for the caller: Check
 * and Optimize yield no CheckMsg, and GetCheckDetail yields no detail object for the front end.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Bizlogic.CheckPoint;
using CalroVo.AnBiao.Core.Model;
using GlobalContext = CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 四级标题对齐方式检查类
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", "", GlobalContext.CheckType.NONE, false)]
    public class TitleLevel4AlignmentCheckClass : CheckBase
    {
        /// <summary>
        /// 校验文档
        /// </summary>
        /// <param name="filePath">文档路径</param>
        /// <param name="doc">文档对象</param>
        /// <param name="element">文档元</param>
        /// <param name="formatInfo">格式信息</param>
        /// <param name="layoutCollector">LayoutCollector对象</param>
        public override CheckMsg Check(string filePath, Document doc, object element, FormatInfo formatInfo, LayoutCollector layoutCollector = null, int DivInt = -1)
        {
            
            return null;
        }

        /// <summary>
        /// 优化校验中的格式
        /// </summary>
        /// <param name="doc">文档对象</param>
        /// <param name="element">元素对象</param>
        /// <param name="layoutCollector">LayoutCollector对象</param>
        public override CheckMsg Optimize(Document doc, object element, FormatInfo formatInfo, LayoutCollector layoutCollector = null, int DivInt = -1)
        {
            return null;
        }

        /// <summary>
        /// 获取格式参数（用状态码供前端来显示）
        /// </summary>
        /// <returns>状态码</returns>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
