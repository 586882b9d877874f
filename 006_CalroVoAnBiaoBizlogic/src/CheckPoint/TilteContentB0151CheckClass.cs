/*
 * A check point that produces no findings of its own. Check and JudgeCatalogContent return null
 * instead of a CheckMsg, Optimize returns a pass marked "-", and GetCheckDetail returns
 * CheckContent parsed as JSON. GetFieldTOCInfo is a helper that reads the field code of a
 * paragraph's first TOC field.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Aspose.Words;
using Aspose.Words.Layout;
using Newtonsoft.Json.Linq;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.OrderModel;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc", "", CalroVo.AnBiao.Core.Model.GlobalContext.CheckType.NONE)]
    public class TilteContentB0151CheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst;
        string styleName = "二级条名，三级条名，四级条名, TAC, 目次";
        #region 目次前接着内容校验

        /// <summary>
        /// 校验目次末尾处是否与正文处于同一段落
        /// </summary>
        /// <param name="containerName"></param>
        /// <param name="structuredDocumentTagName"></param>
        /// <param name="layoutCollector"></param>
        /// <param name="formatInfo"></param>
        /// <param name="doc"></param>
        /// <param name="paragraph"></param>
        public CheckMsg JudgeCatalogContent(string containerName, string structuredDocumentTagName, LayoutCollector layoutCollector, FormatInfo formatInfo, Aspose.Words.Document doc, Paragraph paragraph)
        {
            // 需求强制改动，无须进行此校验
            return null;
        }

        /// <summary>
        /// Walks the fields in the paragraph's range in order and returns the code of the first
        /// FieldToc it meets; fields of other types are passed over.
        /// </summary>
        public string GetFieldTOCInfo(Paragraph paragraph)
        {
            foreach (Aspose.Words.Fields.Field field in paragraph.Range.Fields)
            {
                //将域转换为TOC类型 获取域代码
                if (field is Aspose.Words.Fields.FieldToc toc)
                    return toc.GetFieldCode();
            }
            // A paragraph with no TOC field, including one with no fields at all, yields an empty
            // string rather than null.
            return "";
        }

        #endregion


        public override CheckMsg Check(string docid, Document doc, object nodes, FormatInfo formatInfo, LayoutCollector layoutCollector, int checkProcessPercent)
        {
            //不再进行此方法的校验
            return null;
        }

        public override CheckMsg Optimize(Document doc, object nodes, FormatInfo formatInfo, LayoutCollector layoutCollector, int checkProcessPercent)
        {
            return CheckMsg.NewInstance(true, CheckRiskResult.PASS, "-");
        }

        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            try
            {
                // CheckContent must hold a JSON object; text that does not parse, or a JSON array,
                // throws here and lands in the catch.
                JObject jObj = JObject.Parse(this.CheckContent);
                return jObj;
            }
            catch (Exception ex)
            {
            }
            // Every parse failure is swallowed, so callers get null instead of an exception.
            return null;
        }
    }
}
