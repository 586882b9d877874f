/*
 * Defines a paragraph-level check that the check framework finds through its CheckMethod
 * attribute, which marks it with CheckType.NONE and a false flag. Both overrides return null, so
 * this class yields no check message and no check detail.
 */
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

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 标题后是否有空行/正文开始是否有空行
    /// （空行判断方式为用按回车键方式换行）
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", "", GlobalContext.CheckType.NONE, false)]
    public class TitleSpaceCheckClass : CheckBase
    {
        #region 格式检查方法

        /// <summary>
        /// 格式校验方法
        /// </summary>
        /// <param name="tarFile">目标文件</param>
        /// <param name="tarDoc">目标文档</param>
        /// <param name="c">校验规则校验详情</param>
        /// <param name="formatInfo">文档审查知识库对象</param>
        public override CheckMsg Check(string tarFile, Document tarDoc, object c, FormatInfo formatInfo, LayoutCollector ll, int ReviewSentenceLength)
        {
            // Returns null whatever document, rule object, layout collector or sentence length is
            // passed in.
            return null;
        }

        /// <summary>
        /// Returns null for any formatInfo, so callers receive no detail object.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
        #endregion
    }
}
