/*
 * Defines a Table-tagged CheckBase subclass with CheckType NONE that exposes a public list of
 * DocErrorPoint entries. Check and GetCheckDetail both return null without reading their arguments
 * or using that list.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Table", "Table", "", GlobalContext.CheckType.NONE, false)]
    public class TableSpaceCheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst;

        /// <summary>
        /// 执行效验
        /// </summary>
        /// <returns></returns>
        public override CheckMsg Check(string fileName, Document doc, object content, FormatInfo ruleFormat, LayoutCollector layoutCollector, int m_page)
        { return null; }

        /// <summary>
        /// 获得检测项的具体内容
        /// </summary>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // Yields no detail object for any FormatInfo, so callers must allow for a null result.
            return null;
        }
    }
}
