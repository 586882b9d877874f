using System.Collections.Generic;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using Newtonsoft.Json;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Drawing;
using Table = Aspose.Words.Tables.Table;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 三级标题检查
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleSpaceLevel3CheckClass : CheckBase
    {
        /// <summary>
        /// Never assigned or read inside this class. It keeps the null default of a reference field
        /// unless code outside the class sets it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;
        #region 常用函数
        /// <summary>
        /// 检查
        /// </summary>
        /// <param name="tarFile">目标文档路径</param>
        /// <param name="tarDoc">目标文档</param>
        /// <param name="c">校验规则json</param>
        /// <param name="formatInfo">文档审查知识库</param>
        /// <returns></returns>
        public override CheckMsg Check(string tarFile, Document tarDoc, object c, FormatInfo formatInfo, LayoutCollector ll, int ReviewSentenceLength)
        {
            // Returns null regardless of the file, document, rule json or layout passed in.
            // AfterNonzero and the message helpers are not called, so no third-level heading is
            // inspected.
            return null;
        }


        /// <summary>
        /// 优化
        /// </summary>
        /// <param name="tarDoc">目标文档</param>
        /// <param name="c">校验规则json</param>
        /// <param name="formatInfo">文档审查知识库</param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document tarDoc, object c, FormatInfo formatInfo, LayoutCollector ll, int ReviewSentenceLength)
        {
            // Makes no change to tarDoc: no blank lines are added or removed after third-level
            // headings, and the result is null.
            return null;
        }
        #endregion

        #region 格式检查方法
        /// <summary>
        /// 三级标题后空行检测
        /// </summary>
        void AfterNonzero(string tarFile, Aspose.Words.Document tarDoc, FormatInfo formatInfo, Aspose.Words.Paragraph para, int i, bool ck = false)
        {

        }




        /// <summary>
        /// 空行检查
        /// </summary>
        /// <param name="tarFile">文件名</param>
        /// <param name="para">段落</param>
        /// <param name="font">字体</param>
        /// <param name="strText">文本</param>
        /// <param name="formatInfo">文档审查知识库</param>
        /// <param name="tarDoc">WORD文档</param>
        /// <param name="i">段落索引</param>
        /// <param name="run">文本块</param>
        void Bind_Msg(string tarFile, Aspose.Words.Paragraph para, Aspose.Words.Font font, string strText, FormatInfo formatInfo, Aspose.Words.Document tarDoc, int i, Aspose.Words.Run run = null)
        {

        }


        /// <summary>
        /// 空行检查
        /// </summary>
        /// <param name="font">字体</param>
        /// <param name="para">段落</param>
        /// <param name="formatInfo">文档审查知识库</param>
        void SetDialogErrorMsg(Aspose.Words.Font font, Aspose.Words.Paragraph para, FormatInfo formatInfo)
        {
        }
        #endregion

        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // No check detail is built; null is returned for any formatInfo.
            return null;
        }

    }
}
