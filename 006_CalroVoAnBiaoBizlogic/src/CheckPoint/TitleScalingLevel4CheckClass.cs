using System.Collections.Generic;

using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Markup;
using Aspose.Words.Tables;
using Aspose.Words.Lists;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
	/// 四级标题缩放检查类
	/// </summary>
	[CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleScalingLevel4CheckClass : CheckBase
    {
        /// <summary>
        /// Starts as null, so any code reading this list must handle null before enumerating it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = null;

        /// <summary>
        /// 检查函数
        /// </summary>
        /// <param name="sFile">文件路径</param>
        /// <param name="doc">文档对象</param>
        /// <param name="obj">检查节点</param>
        /// <param name="format">格式要求参数</param>
        /// <param name="lc">布局收集器</param>
        /// <param name="nIndex">段落序号</param>
        /// <returns>检查结果</returns>
        public override CheckMsg Check(string sFile, Document doc, object obj, FormatInfo format, Aspose.Words.Layout.LayoutCollector lc, int nIndex)
        {
            // Returns null for every paragraph whatever the format or layout, so the framework
            // receives no finding for fourth-level heading scaling.
            return null;
        }

        /// <summary>
        /// 优化函数
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="obj"></param>
        /// <param name="format"></param>
        /// <param name="lc"></param>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object obj, FormatInfo format, Aspose.Words.Layout.LayoutCollector lc, int nIndex)
        {
            // Leaves the document untouched and returns null, so the correction pass never changes
            // fourth-level heading scaling and reports no change.
            return null;
        }

        /// <summary>
        /// 优化 四级标题字体设置
        /// </summary>
        /// <param name="f"></param>
        /// <param name="para"></param>
        /// <param name="format"></param>
        private void OptimizeTitleFont(Aspose.Words.Font f, Paragraph para, FormatInfo format)
        {

        }

        /// <summary>
        /// 修改标题样式
        /// </summary>
        /// <param name="para">段落</param>
        /// <param name="f">字体</param>
        private void ModifyTitleStyle(string sFile, Paragraph para, Aspose.Words.Font f, string num, FormatInfo format, Document doc, int nIndex, Aspose.Words.Run run = null)
        {


        }

        /// <summary>
        /// 增加检查错误信息
        /// </summary>
        private void AddCheckErrorMsg(string sFile, Document doc, FormatInfo format,
             Paragraph para, int nIndex, bool Selected)
        {

        }

        /// <summary>
        /// 四级标题缩放检查/优化
        /// </summary>
        /// <param name="format">格式要求参数</param>
        public override object GetCheckDetail(FormatInfo format)
        {
            // Returns null for any format, so callers that read the check detail must cope with a
            // missing value.
            return null;
        }
    }
}
