/*
 * Declares a table and shape run check whose Check and GetCheckDetail return null. Because the
 * class declares no Optimize override, any call to Optimize goes to the CheckBase member.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Tables;
using CalroVo.AnBiao.Bizlogic.CheckPoint;
using System.Runtime;
using System.Security.Cryptography;
using System.Security.Policy;
using static System.Net.Mime.MediaTypeNames;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("TableRun;ShapeRun", "TableRun;ShapeRun", "", CalroVo.AnBiao.Core.Model.GlobalContext.CheckType.NONE, false)]
    public class TableShapeRunFontSizeForRangeCheckClass : CheckBase
    {


        /// <summary>
        /// 字体大小检查
        /// </summary>
        public override CheckMsg Check(string CheckDataFile, Document doc, object remark, CalroVo.AnBiao.Core.Model.FormatInfo formatInfo, LayoutCollector context, int commentEnabled)
        {
            // Returns null for every input, including a null doc or formatInfo.
            return null;
        }


        public override object GetCheckDetail(CalroVo.AnBiao.Core.Model.FormatInfo formatInfo)
        {
            // Returns null regardless of formatInfo.
            return null;
        }
    }
}
