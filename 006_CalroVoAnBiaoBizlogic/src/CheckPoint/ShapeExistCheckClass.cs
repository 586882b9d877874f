/*
 * Defines a CheckBase check whose Check, Optimize and GetCheckDetail overrides each return null
 * without reading or changing the document, so callers get a null CheckMsg or detail back.
 */
using System;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;

using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Bizlogic.Util;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// Registered with "Paragraph" as both of its first two attribute arguments, CheckType.NONE and
    /// a final flag of false.
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", "", GlobalContext.CheckType.NONE, false)]
    public class ShapeExistCheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst;
        public override CheckMsg Check(string conrolTypeAndName, Document doc, Object para, FormatInfo format,
            LayoutCollector docInfoCollector, int tabIndex)
        {
            return null;
        }

        public override CheckMsg Optimize(Document doc, Object para, FormatInfo format, LayoutCollector docInfoCollector, int tabIndex)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo format)
        {
            return null;
        }
    }
}
