/*
 * Registers a section-level check with the CheckMethod attribute. Each override ignores its
 * arguments and returns null, so a caller that runs check, optimize and detail lookup in turn gets
 * no message and no change to the document.
 */
using System.Collections.Generic;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
        [CheckMethod("Section", "Section", "", GlobalContext.CheckType.NONE)]
        public class GutterCheckClass : CheckBase
        {
            public List<DocErrorPoint> rtnErrorMsgLst;
            /// <summary>
            /// Builds no CheckMsg and returns null whatever the format info or catalog ID.
            /// </summary>
            public override CheckMsg Check(string formatinfoId,  Document doc
                , object checkObject, FormatInfo sectionInfo, LayoutCollector layoutCollector, int CatalogID)
            {
                return null;
            }
            public override CheckMsg Optimize(Document doc,  object checkObject, FormatInfo sectionInfo
                , LayoutCollector layoutCollector, int CatalogID)
            {
                return null;
            }
            /// <summary>
            /// Yields null for any section info, so no detail object is produced.
            /// </summary>
            public override object GetCheckDetail(FormatInfo sectionInfo)
            {
                return null;
            }
        }
    }
