/*
 * Checks and corrects the shadow flag in the character formatting of table-of-contents paragraphs
 * against the configured catalog rules. Check walks the runs of the given paragraph. It reports
 * the first run whose Font.Shadow differs from the required body value, using JudgeCatalogFont,
 * which also records the page where that run starts. Optimize passes each run to
 * MatchRule.SetCatalogBodyFormat, together with a format that holds the required shadow value. The
 * static setters and GetCheckDetail read the global LacalVariable.detailFormatInfo rather than the
 * FormatInfo passed to the instance methods.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using System.Collections.Generic;
using System.Linq;

using static CalroVo.AnBiao.Core.Model.GlobalContext;
using System.Security.Cryptography.X509Certificates;
using Aspose.Words.Lists;
using System.Data.SqlTypes;
using System.Drawing;
using System.Security.Policy;
using CalroVo.AnBiao.Bizlogic.CheckPoint;
using System.ComponentModel.Design;
using Microsoft.Win32;
using CalroVo.AnBiao.Enums;
using CalroVo.AnBiao.Core.Model;
using Font = Aspose.Words.Font;
using CalroVo.AnBiao.Core.Helper;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", 
        "Paragraph;StructuredDocumentTag;Doc", 
        "", 
        CheckType.NONE, false)]
    public class CatalogParagraphFontShadowCheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        /// <summary>
        /// Only the run argument decides the result: a null run or a matching shadow gives null,
        /// and a mismatch gives the CheckMsg built by CretaeCheckMsg with error 目录字符阴影. For
        /// example, a required shadow of true against a run whose Font.Shadow is false is a
        /// mismatch, and the text reads 改为段落阴影.
        /// </summary>
        public CheckMsg JudgeCatalogFont(bool result, string CheckMsg, LayoutCollector layoutCollector, FormatInfo readFormatInfo,
            Document currentDoc, int i, FormatInfo format, Run item = null, Paragraph para = null)
        {
            if (item != null)
            {
                List<int> pagelst = new List<int>();
                // The page list holds one entry, the page on which the run starts according to the
                // layout collector.
                pagelst.Add(layoutCollector.GetStartPageIndex(item));
                if (item.Font.Shadow != readFormatInfo.catalogInfo.Catalog_body_paragraph_shadow)
                {
                    CheckMsg = "目录内容的字符属性的阴影 ：改为" + (readFormatInfo.catalogInfo.Catalog_body_paragraph_shadow == true ? "段落阴影" : "非段落阴影") + "  ;";
                    return CretaeCheckMsg(item, readFormatInfo, layoutCollector, pagelst, 错误属性.目录字符阴影, false);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        public override CheckMsg Check(string strDocumentPath, Document document, object obj, FormatInfo readFormatInfo, LayoutCollector layoutCollector, int i)
        {
            // An empty CheckMsg is returned unless catalog info exists and both the catalog body
            // switch and its shadow switch are on.
            var rtn = new CheckMsg();
            //1.检测目录字符阴影
            if (readFormatInfo.catalogInfo == null ||
            !readFormatInfo.catalogInfo.Catalog_body_b ||
            !readFormatInfo.catalogInfo.Catalog_body_paragraph_shadow_b)
                return rtn;
            rtn.ErrorPointLst = new List<int>();
            var para = (Paragraph)obj;
            List<Run> r;
            // The deep search also collects runs nested below the paragraph, and the list is built
            // once so that changes to the runs do not alter what is iterated.
            r = para.GetChildNodes(NodeType.Run, true).Select(p => (Run)p).ToList();
            foreach (var item in r)
            {
                // The scan stops at the first mismatching run. If every run matches, rtn ends as
                // the null from the last call; with no runs it stays the empty message with an
                // empty ErrorPointLst.
                rtn = JudgeCatalogFont(false, "", layoutCollector, readFormatInfo, document, i, new FormatInfo(), item);
                if (rtn != null)
                    return rtn;
            }
            return rtn;
        }
        public override CheckMsg Optimize(Document document, object obj, FormatInfo readFormatInfo, LayoutCollector layoutCollector, int i)
        {
            var rtn = new CheckMsg();
            // Unlike Check, this method does not require Catalog_body_b.
            if (readFormatInfo.catalogInfo == null ||
                !readFormatInfo.catalogInfo.Catalog_body_paragraph_shadow_b
                )
                return rtn;
            var para = (Paragraph)obj;
            List<Run> r;
            r = para.GetChildNodes(NodeType.Run, true).Select(p => (Run)p).ToList();
            for (int j = 0; j < r.Count; j++)
            {
                var format = new CalroVo.AnBiao.Core.Model.FormatInfo();
                format.catalogInfo.Catalog_body_paragraph_shadow = readFormatInfo.catalogInfo.Catalog_body_paragraph_shadow;

                MatchRule.SetCatalogBodyFormat(r[j], format, Enums.Buwei.段落);

                // The message returned here is discarded, so Optimize returns the empty CheckMsg
                // created above.
                JudgeCatalogFont(false, "", layoutCollector, readFormatInfo, document, i, new FormatInfo(), r[j]);
            }
            return rtn;
        }
        /// <summary>
        /// 设置目录字体
        /// </summary>
        /// <param name="pf"></param>
        /// <param name="run"></param>
        /// 
        public static void SetTitleForamt(ParagraphFormat pf, Run run)
        {
            // pf is only tested for null; the value written comes from the global title shadow
            // setting.
            if (pf == null || run == null) return;
            run.Font.Shadow = LacalVariable.detailFormatInfo.catalogInfo.Catalog_title_paragraph_shadow;
        }
        public static void SetContentForamt(ParagraphFormat pf, Run run)
        {
            if (pf == null || run == null) return;
            // Same as SetTitleForamt, but it uses the catalog body shadow setting.
            run.Font.Shadow = LacalVariable.detailFormatInfo.catalogInfo.Catalog_body_paragraph_shadow;
        }
        public override object GetCheckDetail(FormatInfo detailFormatInfo)
        {
            List<Detail_item> details = new List<Detail_item>();

            // The returned Detail carries the 目录字符阴影 item, and its 处理项求改 text is the language
            // entry for code CheckPoint_head_content_13.
            var rtn = new Detail(处理项详细.目录字符阴影);

            details.Add(new Detail_item($"检测范围：{处理项详细.目录字符阴影} "));


            details.Add(new Detail_item($"检测项：{处理项详细.目录字符阴影}"));

            view_model vs = new view_model();

            language_model language1 = new language_model();

            // The content shows the required shadow under bookmark content_0, and its sentence
            // says 一致 when the required value is true and 不一致 otherwise.
            vs.content = new List<content_> {
                 language1.GetByCode("CheckPoint_head_content_1", format:"目录字符阴影不符合规范"),
                 new content_("",LacalVariable.detailFormatInfo.catalogInfo.Catalog_body_paragraph_shadow,bookmark:"content_0"),
                 new content_($"目录字符阴影不符合规范,要求应于{(LacalVariable.detailFormatInfo.catalogInfo.Catalog_body_paragraph_shadow ? "一致" : "不一致")}"),
             }.Create根据规则生成HandlItemClass();

            rtn.处理项求改 = language1.GetByCode("CheckPoint_head_content_13");

            return rtn;
        }
    }
}
