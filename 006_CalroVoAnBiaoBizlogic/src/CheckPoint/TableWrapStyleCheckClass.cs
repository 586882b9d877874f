/*
 * Declares a Table-tagged CheckBase subclass whose CheckMethod attribute carries
 * CheckType.TableWrapStyle rather than NONE. Check, Optimize and GetCheckDetail each return null,
 * so no message or detail object comes back from any of them.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Core;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;
using System.Runtime.CompilerServices;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 表格-表格环绕方式是“嵌入式”效验类
    /// </summary>
    [CheckMethod("Table", "Table", "", GlobalContext.CheckType.TableWrapStyle, false)]
    public class TableWrapStyleCheckClass : CheckBase
    {
        public override CheckMsg Check(string fileName, Document doc, object content, FormatInfo ruleFormat, LayoutCollector layoutCollector, int m_page)
        {
            // Returns null whatever table content or rule format is supplied.
            return null;
        }
        public override CheckMsg Optimize(Document doc, object content, FormatInfo ruleFormat, LayoutCollector layoutCollector, int m_page)
        {
            // Like Check, returns null and leaves the document as it was.
            return null;
        }
        /// <summary>
        /// 获得检测项的具体内容
        /// </summary>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
