/*
 * Defines a ShapeRun check deriving from CheckBase that overrides only Check and GetCheckDetail,
 * both returning null, so Optimize is whatever CheckBase provides.
 */
using System;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;

using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Bizlogic.Util;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("ShapeRun", "ShapeRun", "", GlobalContext.CheckType.NONE, false)]
    public class ShapeRunFontBothEAndWCheckClass : CheckBase
    {
        /// <summary>
        /// The document, paragraph object, format, layout collector and tab index are all ignored.
        /// </summary>
        public override CheckMsg Check(string conrolTypeAndName, Document doc, Object para, FormatInfo format, LayoutCollector docInfoCollector, int tabIndex)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo format)
        {
            return null;
        }
    }
}
