using CalroVo.AnBiao.Core.Method;
using Aspose.Words;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words.Layout;
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 检测时，所有文档应采用统一的页面设置
    /// </summary>
    [CheckMethod("Section", "Section", "", GlobalContext.CheckType.NONE, false)]
    public class PaperSizeForDiffDocCheckClass : CheckBase
    {
        /// <summary>
        /// 检测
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
            // Returns null for every input, so no CheckMsg comes back whatever stDoc, paraObj or
            // maxError hold.
            return null;
        }

        /// <summary>
        /// Leaves stDoc unchanged and returns null, so a correction pass over this check alters no
        /// page setup.
        /// </summary>
        public override CheckMsg Optimize(Document stDoc, object paraObj, FormatInfo fInfo, LayoutCollector layout, int maxError)
        {
            return null;
        }

        /// <summary>
        /// 获取详细信息
        /// </summary>
        /// <param name="fInfo"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo fInfo)
        {
           // Gives null as the detail object for any fInfo, including a null one.
           return null;
        }
    }
}
