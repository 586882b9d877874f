/*
 * Declares a check registered through the CheckMethod attribute whose three overrides each return
 * null without reading the document, rule or format information, so callers get no message or
 * detail from it.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using Newtonsoft.Json;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 2.3.2.6	文件篇-文件内容-字符缩放
    /// </summary>
    [CheckMethod("Run", "Run", "", GlobalContext.CheckType.NONE, false)]
    public class FontScalingCheckClass: CheckBase
    {
        /// <summary>
        /// Returns null whatever file name, document, rule, layout collector or page count is
        /// passed.
        /// </summary>
        public override CheckMsg Check(string FileName, Document doc, dynamic formatRule, FormatInfo formatInfo, LayoutCollector layoutCollector = null, int pagecount = 0)
        {
            return null;
        }
        /// <summary>
        /// Returns null and leaves the document unchanged.
        /// </summary>
        public override CheckMsg Optimize(Document doc, dynamic formatRule, FormatInfo formatInfo, LayoutCollector layoutCollector = null, int wordtotal = 0)
        {
            return null;
        }

        /// <summary>
        /// Starts empty for each instance, and no method in this class adds to it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();
        /// <summary>
        /// Returns null for any format information passed.
        /// </summary>
        public override dynamic GetCheckDetail(FormatInfo _formatInfo)
        {
            return null;
        }
    }
}
