/*
 * Registers a run-level check over run, table-run and shape-run targets with the CheckMethod
 * attribute. Check, Optimize and GetCheckDetail each return null without reading their arguments.
 * CheckSpecialCharacter returns true for every run, and none of the overrides calls it.
 */
using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using Aspose.Words.Layout;
using System.CodeDom;
using System.ComponentModel.Design.Serialization;
using Aspose.Words.Drawing;
using Aspose.Words.Tables;
using SaveFormat = Aspose.Words.SaveFormat;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Run;TableRun;ShapeRun", "Run;TableRun", true)]
    public class forwardlookupSpecialCharacterCheckClass : CheckBase
    {
        /// <summary>
        /// Returns null whatever the run or layout data passed in.
        /// </summary>
        public override CheckMsg Check(string formatinfoId, Document doc, object checkObject, FormatInfo sectionInfo
            , LayoutCollector layoutCollector, int CatalogID)
        {
            return null;
        }

        /// <summary>
        /// Returns null without editing the document or the run.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object checkObject, FormatInfo sectionInfo
            , LayoutCollector layoutCollector, int CatalogID)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo sectionInfo)
        {
            return null;
        }

        /// <summary>
        /// Returns true for every input, including a null run or null format info, because neither
        /// argument is read.
        /// </summary>
        public bool CheckSpecialCharacter(Run run, FormatInfo sectionInfo)
        {
            return true;
        }
    }
}
