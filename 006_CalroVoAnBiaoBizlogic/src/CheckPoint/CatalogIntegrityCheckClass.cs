/*
 * A check point registered through the CheckMethod attribute whose Check, Optimize and
 * GetCheckDetail overrides each return null whatever they are given. It also carries a public
 * error list and three nested holder types: entries with title, level, texts and paragraph,
 * headings with title, level and paragraph, and a structure grouping lists of both.
 */
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core.Utils;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 检查点: 目录-正文链接完整性
    /// </summary>
    [CheckMethod("StructuredDocumentTag", "StructuredDocumentTag", "", GlobalContext.CheckType.NONE, false)]
    public class CatalogIntegrityCheckClass : CheckBase
    {
        /// <summary>
        /// Returns null for every input, so no CheckMsg is produced.
        /// </summary>
        public override CheckMsg Check(string strUnitTestFileName, Document srcDoc, object convertParam,
            FormatInfo finfo, LayoutCollector layoutCollector, int intI)
        {
            return null;
        }

        /// <summary>
        /// Returns null and makes no change to doc.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object convertParam,
            FormatInfo finfo, LayoutCollector layoutCollector, int intI)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo fm)
        {
            return null;
        }

        /// <summary>
        /// Not initialized here, so it holds null until a caller assigns it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;

        #region 内部数据结构

        public class TocEntry
        {
            public string Title { get; set; }
            public int Level { get; set; }
            public string OriginalText { get; set; }
            public string ParagraphText { get; set; }
            public Paragraph Para { get; set; }
        }

        public class DocHeading
        {
            public string Title { get; set; }
            public int Level { get; set; }
            public Paragraph Paragraph { get; set; }
        }

        /// <summary>
        /// Neither list is created by default, so both properties start as null.
        /// </summary>
        public class DocumentStructure
        {
            public List<TocEntry> TocEntriesLst { get; set; }
            public List<DocHeading> HeadingsLst { get; set; }
        }

        #endregion
    }
}
