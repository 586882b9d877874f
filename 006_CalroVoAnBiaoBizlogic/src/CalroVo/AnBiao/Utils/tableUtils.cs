/*
 * Answers whether a paragraph sits in a row's first table cell by handing it to a new CheckBase
 * instance on each call.
 */
using Aspose.Words;
using CalroVo.AnBiao.Bizlogic;

namespace CalroVo.AnBiao.Utils
{
    /// <summary>
    /// 表格相关的段落判断
    /// </summary>
    public static class tableUtils
    {
        /// <summary>
        /// 段落是否在表格某行的第一个单元格中
        /// </summary>
        public static bool IfParaInFirstCell(Paragraph paragraph)
        {
            return new CheckBase().IfParaInFirstCell(paragraph);
        }
    }
}
