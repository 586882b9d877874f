/*
 * A document check derived from CheckBase and tagged with a CheckMethod attribute. None of its
 * members reads or changes its arguments. Check, Optimize and GetCheckDetail each return null.
 * CheckFooterErrorExist reports true with a null error point, AdjustFooter has an empty body, and
 * ExistHeaderFooterContent returns true.
 */
using CalroVo.AnBiao.Core.Model;
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Drawing;
using CalroVo.AnBiao.Util;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 公文正文页码是否对齐
    /// 按章节校验 如果没有章节信息则为整个正文
    /// </summary>
    [CheckMethod("Section", "Section", "", CalroVo.AnBiao.Core.Model.GlobalContext.CheckType.NONE, false)]
    public class PageNumAlignmentCheckClass : CheckBase
    {
        /// <summary>
        /// 执行检查
        /// </summary>
        /// <param name="entireDocContent">正文范围编辑器传入的值为DocumentBuilder，检查时为list数组集合</param>
        public override CheckMsg Check(string tsDocPath, Document authorDoc, object entireDocContent, FormatInfo formatInfo, LayoutCollector layoutCollector, int mark)
        {
            // Returns null without touching the path, document, layout collector or mark, so a
            // caller receives no CheckMsg.
            return null;
        }

        /// <summary>
        /// 格式自动优化
        /// </summary>
        /// <param name="entireDocContent">Document,bool</param>
        public override CheckMsg Optimize(Document authorDoc, object entireDocContent, FormatInfo formatInfo, LayoutCollector layoutCollector, int mark)
        {
            // authorDoc is left unmodified and no optimisation message comes back.
            return null;
        }
        /// <summary>
        /// 获取检查详情
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            // The result is null for any formatInfo, including null.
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
        public bool CheckFooterErrorExist(string tsDocPath, Document authorDoc, HeaderFooter hdf, bool isOddPageFooter, out DocErrorPoint stpointErrorPoint, FormatInfo formatInfo,
            LayoutCollector layoutCollector)
        {
            // The out parameter must be assigned before returning; null means no error point is
            // produced.
            stpointErrorPoint = null;
            // The result is true whatever hdf and isOddPageFooter hold.
            return true;
        }

        /// <summary>
        /// Private with an empty body, so authorDoc and hdf stay unchanged.
        /// </summary>
        private void AdjustFooter(Document authorDoc, HeaderFooter hdf)
        {

        }

        /// <summary>
        /// 判断hdf内是否包含页眉
        /// </summary>
        public bool ExistHeaderFooterContent(HeaderFooter hdf)
        {
            // The result is true for any hdf, even null, because the argument is never read.
            return true;
        }
    }
}
