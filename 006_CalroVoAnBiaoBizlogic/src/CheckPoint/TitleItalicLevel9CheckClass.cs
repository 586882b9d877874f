using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Tables;
using Aspose.Words.Layout;
using System.Drawing;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 9级标题字体格式检查
    /// </summary>
	[CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleItalicLevel9CheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst;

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
        /// 处理段落
        /// </summary>
        /// <param name="tplPath">模板路径</param>
        /// <param name="doc">文档对象</param>
        /// <param name="provider">单位个性化信息Provider</param>
        /// <param name="para">段落</param>
        /// <param name="commonTitleLevel">通用标题级别</param>
        /// <param name="checkFlag">检查标志</param>
        private void ProcessParagraph(string tplPath, Document doc, FormatInfo provider, Paragraph para,  int commonTitleLevel, bool checkFlag)
        {

        }

        /// <summary>
        /// 判断样式信息
        /// </summary>
        /// <param name="tplPath">模板路径</param>
        /// <param name="para">段落</param>
        /// <param name="font">字体格式</param>
        /// <param name="fontNameFarEast">预期远东字体</param>
        /// <param name="provider">单位个性化信息Provider</param>
        /// <param name="doc">检查的doc对象</param>
        /// <param name="run">Run对象，错误时进行标记使用</param>
        private void RunFormatCheck(string tplPath, Paragraph para, Aspose.Words.Font font, string fontNameFarEast, FormatInfo provider, Document doc, int partTitleNumber, Run run = null)
        {
        }

        /// <summary>
        /// 修改字体格式
        /// </summary>
        /// <param name="font">字体格式</param>
        /// <param name="para">段落</param>
        /// <param name="provider">单位个性化信息Provider</param>
        private void ModifyFontFormat(Aspose.Words.Font font, Paragraph para, FormatInfo provider)
        {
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
