/*
 * Declares a paragraph check point whose Check, Optimize and GetCheckDetail methods all return
 * null without reading the document, the configuration or the layout collector.
 */
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Bizlogic.Util;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class ParagraphFirstIndentCheckClass : CheckBase
    {


        #region 段落特殊格式（首行缩进）
        /// <summary>需要检查的内容明细</summary>
        public Dictionary<string, object> IndentDic;
        /// <summary>每个大类需要检查的内容</summary>
        public Dictionary<string, string> IndentDicDetail = new Dictionary<string, string>();


        #endregion

        /// <summary>
        /// 检查过程
        /// </summary>
        /// <param name="bookmarkName"></param>
        /// <param name="doc"></param>
        /// <param name="configInfo"></param>
        /// <param name="formatInfo"></param>
        /// <param name="collector"></param>
        /// <param name="statyPage"></param>
        /// <returns></returns>
        public override CheckMsg Check(string bookmarkName, Document doc, object configInfo, FormatInfo formatInfo, LayoutCollector collector, int statyPage)
        {
            // Returns null rather than an empty CheckMsg, so a caller gets no message object from
            // this check and nothing is reported.
            return null;
        }

        /// <summary>
        /// 优化过程
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="configInfo"></param>
        /// <param name="formatInfo"></param>
        /// <param name="collector"></param>
        /// <param name="statyPage"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object configInfo, FormatInfo formatInfo, LayoutCollector collector, int statyPage)
        {

            // Returns null without touching the document, so running the optimize step leaves
            // first-line indents exactly as they were.
            return null;
        }

        public override object GetCheckDetail(FormatInfo formatInfo)
        {

            // No detail object is built, so callers get null here just as they do from Check and
            // Optimize.
            return null;
        }

    }
}
