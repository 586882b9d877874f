using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// Checker for the spacing around level-four headings. The level-five and level-six checkers
    /// have the same shape and the same registration attribute.
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleSpaceLevel4CheckClass : CheckBase
    {
        /// <summary>
        /// 错误信息列表
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;

        /// <summary>
        /// 四级标题 - 标题段间距的行数检查
        /// </summary>
        /// <param name="pWordFileName">文档名称</param>
        /// <param name="pDoc">文档</param>
        /// <param name="detail">具体对象</param>
        /// <param name="pFormatInfo">当前格式</param>
        /// <param name="pLayoutCollector">排版器 LayoutCollector对象</param>
        /// <param name="pParamid">参数id</param>
        /// <returns></returns>
        public override CheckMsg Check(string pWordFileName, Document pDoc, object detail, 
            FormatInfo pFormatInfo, LayoutCollector pLayoutCollector, int pParamid)
        {
            // Returns null on every call, so the framework gets no CheckMsg from this checker's
            // check step.
            return null;
        }

        public override CheckMsg Optimize(Document pDoc, object detail, FormatInfo pFormatInfo,
            LayoutCollector pLayoutCollector,int pParamid)
        {
            // Returns null on every call and never touches pDoc, so the fix step leaves the
            // document as it was and reports no CheckMsg.
            return null;
        }

        /// <summary>
        /// 样式标记
        /// </summary>
        /// <param name="pWordFileName">word文件名称：包含后缀</param>
        /// <param name="pDoc">文件</param>
        /// <param name="pFormatInfo">命中的规则格式</param>
        /// <param name="paragraph">具体段落文本</param>
        /// <param name="pParamid">参数Id</param>
        /// <param name="issueSign">是否标记下载</param>
        private void MarkWordType(string pWordFileName, Document pDoc, FormatInfo pFormatInfo, Aspose.Words.Paragraph paragraph, int pParamid, bool issueSign)
        {
        }

        /// <summary>
        /// 标记
        /// </summary>
        /// <param name="pWordFileName">word文件</param>
        /// <param name="paragraph">具体段落</param>
        /// <param name="font">字体字号</param>
        /// <param name="pErrorMsgStr">对错误的描述</param>
        /// <param name="pFormatInfo">命中的规则格式</param>
        /// <param name="pDoc">原文件</param>
        /// <param name="pParamid">参数Id</param>
        /// <param name="run">run</param>
        private void HbMarkByFontMatch(string pWordFileName, Aspose.Words.Paragraph paragraph, Font font,
            string pErrorMsgStr, FormatInfo pFormatInfo, Document pDoc, int pParamid, Run run = null)
        {
            return;
        }

        private void UppercaseNumberOrDot(Aspose.Words.Font font, Aspose.Words.Paragraph paragraph, FormatInfo pFormatInfo)
        {
            return;
        }

        #region 暂无使用
        /// <summary>
        /// 获取检查样式的相关信息：注意使用样式的继承性（由实际的样式确定检查的样式名称）
        /// </summary>
        /// <param name="pFormatInfo">当前格式</param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo pFormatInfo)
        {
            // Returns null for any pFormatInfo, so no check detail object is produced for
            // level-four headings.
            return null;
        }
        #endregion
    }
}
