/*
 * Declares a document-level page number style check built on CheckBase, with a compiled pattern
 * for PAGE field codes carrying a format switch and two helpers that take a header or footer.
 */
using System.Collections.Generic;
using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using System.Text.RegularExpressions;
using Aspose.Words.Fields;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 页码类型检测（A4a27700403a4550a55734e66e853f800）
    /// </summary>
    [CheckMethod("Doc", "Doc", "", GlobalContext.CheckType.NONE, false)]
    public class PageNumStyleCheckClass : CheckBase
    {
        public List<DocErrorPoint> rtnErrorMsgLst;

        /// <summary>
        /// 页码类型检测
        /// </summary>
        /// <param name="pColCtx">上下文对象，检测时如果需要文档的其他信息则传入该参数，否则传null</param>
        public override CheckMsg Check(string checkType, Document doc, object pColCtx, FormatInfo fmInfo, LayoutCollector layoutCollector, int errId)
        {
            {
                return null;
            }
        }

        /// <summary>
        /// The pattern needs a literal backslash and asterisk straight after PAGE, then one or two
        /// of the listed keywords. For example, "PAGE\* ROMAN" matches, with the optional group
        /// left empty, while "PAGE \* ROMAN" does not.
        /// </summary>
        static readonly Regex reg = new Regex(@"PAGE\\\*\s*(MERGEFORMAT|ROMAN|Arabic|CHINESENUM3GB)?\s*(MERGEFORMAT|ROMAN|Arabic|CHINESENUM3GB)", RegexOptions.Compiled);
        /// <summary>
        /// 判断页码域内是否有域代码格式
        /// </summary>
        bool GetHasFieldFormat(HeaderFooter footerHeader)
        {
            {
                // Returns true for every header or footer passed in.
                return true;
            }
        }

        string GetPageNumNumberStyleFromField(HeaderFooter footerHeader)
        {
            {
                return null;
            }
        }

        public override object GetCheckDetail(FormatInfo fmInfo)
        {
            return null;
        }
    }
}
