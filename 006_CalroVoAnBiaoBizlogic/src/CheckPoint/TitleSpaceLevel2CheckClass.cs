using System.Collections.Generic;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using Newtonsoft.Json;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Drawing;
using Table = Aspose.Words.Tables.Table;
using System.Xml;
using Formatting = Newtonsoft.Json.Formatting;
using Aspose.Words.Markup;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 二级标题检查
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleSpaceLevel2CheckClass : CheckBase
    {
        /// <summary>
        /// No method of this class assigns or reads this list. It stays null, the default for a
        /// reference field, unless code outside the class sets it.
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
            // Returns null for every input. Neither the rule json in c nor the layout collector is
            // read, and the helpers below are never called, so no second-level heading is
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
            // Leaves tarDoc exactly as passed in and returns null. Nothing is inserted or removed
            // around second-level headings.
            return null;
        }
        #endregion

        #region 格式检查方法
        /// <summary>
        /// 二级标题后空行检测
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
            // Always null: no detail is derived from formatInfo.
            return null;
        }

    }
}
