using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using CalroVo.AnBiao.Core.Method;
using Aspose.Words.Layout;
using System.Windows.Forms;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 段落行尾字符检查
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", "", GlobalContext.CheckType.NONE, false)]
    public class ParagraphEndCharactCheckClass : CheckBase
    {
        /// <summary>
        /// 检测
        /// </summary>
        /// <param name="fileName">文件地址</param>
        /// <param name="stDoc">文档</param>
        /// <param name="paraObj">被检测段落</param>
        /// <param name="fInfo">格式信息</param>
        /// <param name="layout">排版对象</param>
        /// <param name="maxError">最大错误个数</param>
        /// <returns></returns>
        public override CheckMsg Check(string fileName, Document stDoc, object paraObj, FormatInfo fInfo, LayoutCollector layout, int maxError)
        {
            // This class overrides no Optimize, so a correction request runs whatever
            // CheckBase.Optimize does.
            return null;
        }
          
        /// <summary>
        /// 查看详情
        /// </summary>
        /// <param name="fInfo"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo fInfo)
        {
            // Gives null as the detail object for any fInfo.
            return null;
        }


    }
}
