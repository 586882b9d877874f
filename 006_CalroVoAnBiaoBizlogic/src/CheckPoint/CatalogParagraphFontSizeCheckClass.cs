/*
 * Checks and sets the font size of the character runs in table-of-contents paragraphs against the
 * catalog body size held in Catalog_body_paragraph_title. Check scans the paragraph's runs in
 * order and returns the CheckMsg from JudgeCatalogFontSize for the first run whose size differs,
 * together with that run's start page. Optimize writes the required size onto every run through
 * FitFontSize and then repeats the comparison for each one. GetCheckDetail reads the global
 * LacalVariable.detailFormatInfo rather than its FormatInfo argument.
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
    public class CatalogParagraphFontSizeCheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// The comparison is an exact double comparison of Font.Size with
        /// Catalog_body_paragraph_title. For example, a run of 10.5 against a required 12 differs,
        /// which gives error 目录字符字号 and a message asking for 【12】. Equal sizes or a null run give
        /// null.
        /// </summary>
        public CheckMsg JudgeCatalogFontSize(bool result, string CheckMsg, LayoutCollector layoutCollector, FormatInfo readFormatInfo,
            Document currentDoc, int i, FormatInfo format, Run item = null, Paragraph para = null)
        {
            if (item != null)
            {
                List<int> pagelst = new List<int>();
                pagelst.Add(layoutCollector.GetStartPageIndex(item));
                if (item.Font.Size != readFormatInfo.catalogInfo.Catalog_body_paragraph_title)
                {
                    CheckMsg = $"目录他字符属性的字号应设为:【{readFormatInfo.catalogInfo.Catalog_body_paragraph_title}】";

                    return CretaeCheckMsg(item, readFormatInfo, layoutCollector, pagelst, 错误属性.目录字符字号, false);
                }

                return null;
            }

            return null;

        }

        public override CheckMsg Check(string strDocumentPath, Document document, object obj, FormatInfo readFormatInfo, LayoutCollector layoutCollector, int i)
        {
            // An empty CheckMsg is returned unless catalog info exists and three switches are on:
            // the body switch, the title font-size switch and the body size switch.
            var rtn = new CheckMsg();
            //1.检测目录字符字号
            if (readFormatInfo.catalogInfo == null ||
                !readFormatInfo.catalogInfo.Catalog_body_b ||
                !readFormatInfo.catalogInfo.Catalog_title_paragraph_font_size_b ||
                !readFormatInfo.catalogInfo.Catalog_body_paragraph_title_b)
                return rtn;
            rtn.ErrorPointLst = new List<int>();
            var para = (Paragraph)obj;
            List<Run> r;
            r = para.GetChildNodes(NodeType.Run, true).Select(p => (Run)p).ToList();
            foreach (var item in r)
            {
                // The first mismatch ends the scan. When all runs match, the null from the last
                // call is returned; with no runs, the empty message with an empty ErrorPointLst is
                // returned.
                rtn = JudgeCatalogFontSize(false, "", layoutCollector, readFormatInfo, document, i, new FormatInfo(), item);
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
                !readFormatInfo.catalogInfo.Catalog_title_paragraph_font_size_b ||
                !readFormatInfo.catalogInfo.Catalog_body_paragraph_title_b)
                return rtn;

            var para = (Paragraph)obj;
            List<Run> r;
            r = para.GetChildNodes(NodeType.Run, true).Select(p => (Run)p).ToList();
            for (int j = 0; j < r.Count; j++)
            {
                // FitFontSize writes the size and returns true, so the comparison after it runs
                // for each run and its result is dropped.
                if (FitFontSize(r[j], readFormatInfo.catalogInfo.Catalog_body_paragraph_title))
                {
                    JudgeCatalogFontSize(false, "", layoutCollector, readFormatInfo, document, i, new FormatInfo(), r[j]);
                }
            }

            return rtn;
        }

        /// <summary>
        /// 设置目录字体
        /// </summary>
        /// <param name="pf"></param>
        /// <param name="run"></param>
        /// 
        public static void SetContentForamt(ParagraphFormat pf, Run run, double size)
        {
            // The size written is the argument itself, not a setting; pf only has to be non-null.
            if (pf == null || run == null) return;
            run.Font.Size = size;
        }
        public bool FitFontSize(Run run, double size)
        {
            // A null run counts as fitted, and nothing is written.
            if (run == null) return true;
            var f = size;
            run.Font.Size = f;
            return true;
        }

        public override object GetCheckDetail(FormatInfo detailFormatInfo)
        {
            List<Detail_item> details = new List<Detail_item>();

            // The returned Detail carries the 目录字符字号 item, and its 处理项求改 text is the language
            // entry for code CheckPoint_head_content_13.
            var rtn = new Detail(处理项详细.目录字符字号);

            details.Add(new Detail_item($"检测范围：{处理项详细.目录字符字号} "));


            details.Add(new Detail_item($"检测项：{处理项详细.目录字符字号}"));

            view_model vs = new view_model();

            language_model language1 = new language_model();

            // The content shows the required size under bookmark content_0 and repeats it in the
            // closing sentence.
            vs.content = new List<content_> {
                 language1.GetByCode("CheckPoint_head_content_1", format:"目录字符字号不符合规范"),
                 new content_("",LacalVariable.detailFormatInfo.catalogInfo.Catalog_body_paragraph_title,bookmark:"content_0"),
                 new content_($"目录字符字号不符合规范,要求应于{LacalVariable.detailFormatInfo.catalogInfo.Catalog_body_paragraph_title}"),
             }.Create根据规则生成HandlItemClass();

            rtn.处理项求改 = language1.GetByCode("CheckPoint_head_content_13");

            return rtn;
        }
    }
}
