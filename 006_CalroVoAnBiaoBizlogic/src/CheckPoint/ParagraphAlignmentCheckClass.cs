using Aspose.Words.Layout;
using Aspose.Words;
using CalroVo.AnBiao.Core.Method;
using System.Windows.Forms;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 段落对齐方式检查
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", "", GlobalContext.CheckType.NONE, false)]
    public class ParagraphAlignmentCheckClass : CheckBase
    {
        /// <summary>
        /// 总体检测
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="stDoc"></param>
        /// <param name="paraObj"></param>
        /// <param name="fInfo"></param>
        /// <param name="layout"></param>
        /// <param name="maxError"></param>
        /// <returns></returns>
        public override CheckMsg Check(string fileName, Document stDoc, object paraObj, FormatInfo fInfo, LayoutCollector layout, int maxError)
        {
            // Returns null for every paragraph and document, so no alignment message is produced
            // whatever maxError is.
            return null;
        }

        /// <summary>
        /// 优化
        /// </summary>
        /// <param name="stDoc">文档</param>
        /// <param name="paraObj"></param>
        /// <param name="fInfo">格式信息</param>
        /// <param name="layout">排版对象</param>
        /// <param name="maxError">最大错误数</param>
        /// <returns></returns>        
        public override CheckMsg Optimize(Document stDoc, object paraObj, FormatInfo fInfo, LayoutCollector layout, int maxError)
        {
            // Neither stDoc nor paraObj is modified here; the result is null for every input.
            return null;

        }

        /// <summary>
        /// 获取详细检测信息
        /// </summary>
        /// <param name="fInfo"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo fInfo)
        {
            // Returns null as the detail object, independent of fInfo.
            return null;            
        }

    }
}
