/*
 * Declares a run-level check, registered through CheckMethod with GlobalContext.CheckType.NONE,
 * that pairs a Check pass with an Optimize pass over runs. Check, Optimize, GetCheckDetail and the
 * static GetOulLeveL return null. FitFontSize, CheckRunFontSize and CheckOulLeveLRunSize return
 * true, while OptimizeRunFontSize and SetOulLeveLRunSize leave the run unchanged. No member adds
 * to the error list.
 */
using CalroVo.AnBiao.Bizlogic.Util;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Lists;
using System.Collections.Generic;
using Font = Aspose.Words.Font;
using List = Aspose.Words.Lists.List;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Run", "Run", "", GlobalContext.CheckType.NONE, false)]
    public class TitleRunFontSizeCheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        public override CheckMsg Check(string savepath, Document doc, object para, FormatInfo format, LayoutCollector layoutCollector, int typeIndex)
        {
            return null;
        }

        /// <summary>
        /// Returns null, so the optimize pass reports no change for the run.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object para, FormatInfo format, LayoutCollector layoutCollector, int typeIndex)
        {
            return null;
        }


        private void OptimizeRunFontSize(Run ren, FormatInfo format)
        {
        }
 
        public  bool FitFontSize(Run ren, double topBlank)
        {
            return true;
        }

        private bool CheckRunFontSize(Run rs, string oderPart, FormatInfo format,
            LayoutCollector layoutCollector,
            Document doc, int indextmp, bool idBoomAla = true)
        {
            return true;
        }

        /// <summary>
        /// Static and returns null for every input, so callers must handle a null level string.
        /// </summary>
        public static string GetOulLeveL(string v1)
        {
            return null;
        }

        /// <summary>
        /// idBoomAla defaults to true; the result is true whatever IOder, order part or run is
        /// passed.
        /// </summary>
        public  bool CheckOulLeveLRunSize(int IOder, string oderPart, Run ren, string idstraa, FormatInfo format,
            LayoutCollector layoutCollector,
            Document doc, int indextmp, bool idBoomAla = true)
        {
  
            return true;
        }

        /// <summary>
        /// SetIdal defaults to true; the body is empty, so the run's font size stays as it was.
        /// </summary>
        public  void SetOulLeveLRunSize(int IOder, string oderPart, Run ren, FormatInfo format, bool SetIdal = true)
        { 
        }

        public override object GetCheckDetail(FormatInfo format)
        {
            return null;
        }

    }
}
