using Aspose.Words;
using Aspose.Words.Lists;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using Aspose.Words.Layout;
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    ///     标题格式论据
    /// 二级标题字号检查
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleRunLevel2FontSizeCheckClass : CheckBase
    {
        /// <summary>
        /// Not initialised here, so it stays null until something outside this class assigns it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;

        /// <summary>
        /// 二级标题字号检查
        /// 检测方法 分为两个类型 1. 根据续标题样式检测 2.续标题的样式并不是被应用的样式，根据能分析出来是二级标题
        /// </summary>
        /// <param name="filepath"> 文件路径 </param>
        /// <param name="doc"> 文件句柄 </param>
        /// <param name="detail"> 检查的细节 </param>
        /// <param name="modle"> 级别信息 </param>
        /// <param name="pageList"> 页面 </param>
        /// <param name="indexID"> 检查的规范编码 </param>
        /// <returns></returns>
        public override CheckMsg Check(string filepath, Document doc, object detail, FormatInfo modle,
            LayoutCollector pageList, int indexID)
        {
            return new CheckMsg();
        }

        // 此检测项无法优化
        public override CheckMsg Optimize(Document doc, object detail, FormatInfo modle, LayoutCollector layout,
            int indexID)
        {
            // The document is left unchanged and each call returns a new CheckMsg, since this
            // check only reports second-level heading font-size errors and cannot correct them.
            return new CheckMsg();
        }

        private void AddOrUpdateCalroVoModifyDoc(string originalDocPath, Document doc, FormatInfo modle, Paragraph item,
            int pageIndex, bool isModify)
        {
        }

        private void SetErrorPoint(string filepath, Paragraph p, Font font1, string renderText, FormatInfo modle,
            int indexID, Document doc, Run run = null)
        {
        }

        private void IsErrorFontName(Font font1, Paragraph runParent, FormatInfo modle)
        {
        }

        /// <summary>
        /// 初始化检测细节
        /// </summary>
        /// <param name="formatModelFile"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatModelFile)
        {
            return new object();
        }
    }
}
