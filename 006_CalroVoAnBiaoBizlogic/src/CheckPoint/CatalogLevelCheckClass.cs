/*
 * Declares the catalog level compliance check, which the CheckMethod attribute marks for
 * Paragraph, StructuredDocumentTag and Doc targets. A static table maps nine heading words in
 * order to the TOC styles Toc1 through Toc9. As written, Check and GetCheckDetail return null, and
 * JudgeCatalogParagraph returns true without reading any of its arguments.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using Aspose.Words.Markup;
using Aspose.Words.Tables;
using Newtonsoft.Json;
using CalroVo.AnBiao.Core.Model;
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Reflection.Emit;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 目录级次合规检查
    /// </summary>
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc", "", CheckType.NONE, false)]
    public class CatalogLevelCheckClass : CheckBase
    {
        /// <summary>
        /// Instance field, so each check object keeps its own error list, starting empty.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>(); //检查存在的错误点

        //生成目录的标签名
        private static readonly Dictionary<string, StyleIdentifier> headingDic_ch = new Dictionary<string, StyleIdentifier>
        {
            {"章", StyleIdentifier.Toc1 },
            {"节", StyleIdentifier.Toc2 },
            {"部分", StyleIdentifier.Toc3 },
            {"条", StyleIdentifier.Toc4 },
            {"款", StyleIdentifier.Toc5 },
            {"项", StyleIdentifier.Toc6 },
            {"目", StyleIdentifier.Toc7 },
            {"段", StyleIdentifier.Toc8 },
            {"小段", StyleIdentifier.Toc9 },
        };

        /// <summary>
        /// Returns null for any document, filter or index, so callers receive no CheckMsg from this
        /// check.
        /// </summary>
        public override CheckMsg Check(string str, Document doc, Object docFilter,FormatInfo formatInfo, LayoutCollector collector, int checkInfoIndex)
        {
            return null;
        }

        /// <summary>
        /// Gives true for every input, including either value of isFirst.
        /// </summary>
        private bool JudgeCatalogParagraph(string str, Document doc, FormatInfo formatInfo, int checkInfoIndex, bool isFirst, Paragraph paragraph)
        {
            return true;
        }

        /// <summary>
        /// Returns null, so no check detail is produced for any FormatInfo.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
