/*
 * A CheckBase subclass tagged with a CheckMethod attribute, shaped like the plain alignment check.
 * Its CheckFooterErrorExist takes authorDoc before tsDocPath and adds a startTOCScanNodeIndex
 * argument. Its ExistHeaderFooterContent also receives the document, a layout collector and a
 * section index. None of these values is read. The three overrides return null, and the footer
 * helpers return true with a null error point or do nothing.
 */
using System.Timers;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Util;
using Aspose.Words;
using Aspose.Words.Tables;
using Aspose.Words.Layout;
using Aspose.Words.Drawing;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 公文正文页码是否对齐(去掉首页和目录)
    /// 按章节校验 如果没有章节信息则为整个正文
    /// </summary>
    [CheckMethod("Section", "Section", "", CalroVo.AnBiao.Core.Model.GlobalContext.CheckType.NONE, false)]
    public class PageNumAlignmentWithoutFirstAndCatalogCheckClass : CheckBase
    {
        /// <summary>
        /// 执行检查
        /// </summary>
        /// <param name="entireDocContent">正文范围编辑器传入的值为DocumentBuilder，检查时为list数组集合</param>
        public override CheckMsg Check(string tsDocPath, Document authorDoc, object entireDocContent, FormatInfo formatInfo, LayoutCollector layoutCollector, int mark)
        {
            // Returns null regardless of the document or mark, so no CheckMsg reaches the caller.
            return null;
        }

        /// <summary>
        /// 格式自动优化
        /// </summary>
        /// <param name="entireDocContent">Document,bool</param>
        public override CheckMsg Optimize(Document authorDoc, object entireDocContent, FormatInfo formatInfo, LayoutCollector layoutCollector, int mark)
        {
            // Nothing in authorDoc is altered and the result is null.
            return null;
        }
        /// <summary>
        /// 获取检查详情
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // Every call yields null, independent of formatInfo.
            return null;
        }

        /// <summary>
        /// 检查值错误是否存在
        /// </summary>
        /// <param name="tsDocPath">附加文件地址</param>
        /// <param name="authorDoc">正文值</param>
        /// <param name="hdf">页眉页脚</param>
        /// <param name="isOddPageFooter">是否为类偶数页页脚 true:类偶数页页脚;false:类奇数页页脚</param>
        /// <param name="stpointErrorPoint">错误块值</param>
        public bool CheckFooterErrorExist(Document authorDoc, string tsDocPath, HeaderFooter hdf, bool isOddPageFooter, out DocErrorPoint stpointErrorPoint, FormatInfo formatInfo, LayoutCollector layoutCollector,
            int startTOCScanNodeIndex)
        {
            // Assigning the out value is required by C#; null signals that no error block was
            // built.
            stpointErrorPoint = null;
            // True is returned even for a null hdf, and startTOCScanNodeIndex has no effect on it.
            return true;
        }

        /// <summary>
        /// Empty private body; the document and footer pass through unchanged.
        /// </summary>
        private void AdjustFooter(Document authorDoc, HeaderFooter hdf)
        {

        }

        /// <summary>
        /// 判断hdf内是否包含页眉
        /// </summary>
        public bool ExistHeaderFooterContent(HeaderFooter hdf, Document authorDoc, LayoutCollector layoutCollector, int sectionIndex)
        {
            // True for every combination of hdf, document, collector and sectionIndex, since none
            // is inspected.
            return true;
        }
    }
}
