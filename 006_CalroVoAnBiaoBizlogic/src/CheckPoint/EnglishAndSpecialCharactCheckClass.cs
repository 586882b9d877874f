/*
 * A check class registered through the CheckMethod attribute whose Check and GetCheckDetail both
 * return null for every input, so it yields no message and no detail.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 字母与特殊字符统一检查
    /// </summary>
    [CheckMethod("Run;TableRun;ShapeRun", "Run;TableRun;ShapeRun", "", GlobalContext.CheckType.NONE, false)]
    public class EnglishAndSpecialCharactCheckClass : CheckBase
    {
        /// <summary>
        /// Every argument, including layCol and ParaIdx, is ignored.
        /// </summary>
        public override CheckMsg Check(string section, Document doc, object para, FormatInfo formatInfo, LayoutCollector layCol, int ParaIdx)
        {
            return null;
        }

        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            return null;
        }
    }
}
