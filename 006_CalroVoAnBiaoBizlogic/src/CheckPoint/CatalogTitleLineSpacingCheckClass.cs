/*
 * Defines a catalog-title line-spacing check that plugs into the CheckBase framework through its
 * CheckMethod attribute, plus two static tables mapping line-spacing rules and task tags to
 * display labels. As written, Check, Optimize, JudgeCatalogLineSpacing and GetCheckDetail each
 * return null without reading the document, layout or format info. FitLineSpacing reports success
 * for any input, so callers receive no message from this class.
 */
using Aspose.Words;
using CalroVo.AnBiao.Bizlogic.Utility;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using Newtonsoft.Json;
using Aspose.Words.Fields;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 目录和目录标题行距： 1.5倍行距
    /// </summary>
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc", "", GlobalContext.CheckType.NONE, false)]
    public class CatalogTitleLineSpacingCheckClass : CheckBase
    {
        /// <summary>
        /// Starts empty for each instance and nothing in this class adds to it, so it stays empty
        /// unless outside code fills it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// Static and mutable, so it is shared by all instances. Multiple maps to the 1.0 label
        /// whatever multiple a paragraph actually uses.
        /// </summary>
        public static Dictionary<LineSpacingRule, string> LineSpacingRuleDetail = new Dictionary<LineSpacingRule, string>()
            {
                { LineSpacingRule.AtLeast, "AtLeast" },
                { LineSpacingRule.Exactly, "Exactly" },
                { LineSpacingRule.Multiple,"1.0倍行距" }
            };

        /// <summary>
        /// Keyed by task tag strings, and the at-least and exactly tags both yield "Exactly". If
        /// two TaskTagType constants held the same string, the initializer would throw on the
        /// duplicate key when the type is first used.
        /// </summary>
        public static Dictionary<string, string> LineSpacingDic = new Dictionary<string, string>()
            {
                { TaskTagType.LineSpacingAtLeast,"Exactly" },
                { TaskTagType.LineSpacingExactly, "Exactly" },
                { TaskTagType.LineSpacingMultiple1, "1.0倍行距" },
                { TaskTagType.LineSpacingMultiple1p5, "1.5倍行距" },
            };

        /// <summary>
        /// 判断校正后的目录行距
        /// </summary>
        /// <param name="bBookMark"></param>
        /// <param name="validateContent"></param>
        /// <param name="layout"></param>
        /// <param name="formatInfo"></param>
        /// <param name="doc"></param>
        /// <param name="nPageIndex"></param>
        /// <param name="FormatInfo_SetTitle"></param>
        /// <param name="run"></param>
        /// <param name="para"></param>
        /// <returns></returns>
        public CheckMsg JudgeCatalogLineSpacing(bool bBookMark, string validateContent, LayoutCollector layout, FormatInfo formatInfo, Document doc, int nPageIndex, FormatInfo FormatInfo_SetTitle, Run run = null, Paragraph para = null)
        {
            return null;
        }

        /// <summary>
        /// 进行格式的检查
        /// </summary>
        /// <param name="docPath"></param>
        /// <param name="doc"></param>
        /// <param name="formatInfo"></param>
        /// <param name="layout"></param>
        /// <returns></returns>
        public override CheckMsg Check(string docPath, Document doc, object checkPara, FormatInfo formatInfo, LayoutCollector layout, int nPageIndex)
        {
            return null;

        }

        /// <summary>
        /// 段落格式的正确性优化
        /// </summary>
        public override CheckMsg Optimize(Document doc, object checkPara, FormatInfo formatInfo, LayoutCollector layout, int nPageIndex)
        {
            return null;
        }

        /// <summary>
        /// 格式设置
        /// </summary>
        private void SetLineSpacingTitle(ParagraphFormat pf, Run run, FormatInfo formatInfo)
        {

        }

        /// <summary>
        /// Returns true for any formatInfo and factor, including zero or negative factors, and
        /// changes nothing.
        /// </summary>
        public bool FitLineSpacing(FormatInfo formatInfo, double factor)
        {

            return true;
        }

        public override object GetCheckDetail(FormatInfo formatInfo)
        {

            return null;
        }
    }
}
