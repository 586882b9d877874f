/*
 * Declares a font-size check point over plain, table and shape runs, and adds helpers for fitting,
 * checking and updating run fonts. Check, Optimize, GetCheckDesc and GetCheckDetail return null.
 * FitFontSize and CheckRunFontSize return true. UpdateRunFontProp does nothing. None of them reads
 * its arguments or changes any state, so each call's result never depends on the run, document or
 * layout passed.
 */
using System;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// The attribute strings follow the same form as the font-name check: semicolon-separated run
    /// kinds, with colon pairs for optimize parameter keys.
    /// </summary>
    [CheckMethod(
        checkMethod: "Run;TableRun;ShapeRun",
        optimizeMethod: "Run;TableRun;ShapeRun",
        optimizeParamKeys: "TableRun:allowTableFontColor;ShapeRun:allowTableFontColor"
        )]
    public class CoverFontSizeCheckClass : CheckBase
    {
        /// <summary>
        /// Public list of DocErrorPoint entries. It stays null unless code outside this class
        /// assigns it, because no member here creates it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst;

        public override CheckMsg Check(string orgDocPath, Document srcDoc, Object inputObj, FormatInfo formatObj, LayoutCollector layout, int pageStart)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, object inputObj, FormatInfo formatObj, LayoutCollector layout, int pageStart)
        {
            return null;
        }

        /// <summary>
        /// Reports true for every run and size, so a caller treats any font size as fitting.
        /// </summary>
        public bool FitFontSize(Run run, double currFontSize)
        {
            return true;
        }

        private void UpdateRunFontProp(Run run, FormatInfo formatObj)
        {
        }

        /// <summary>
        /// isReRun defaults to true. The result is true whatever run, font name or page start is
        /// given.
        /// </summary>
        private bool CheckRunFontSize(Run run, string currFontName, FormatInfo formatObj, LayoutCollector layout, Document doc, int pageStart, bool isReRun = true)
        {
            return true;
        }

        private string GetCheckDesc(FormatInfo formatObj)
        {
            return null;
        }


        public override object GetCheckDetail(FormatInfo formatObj)
        {
            return null;
        }
    }
}
