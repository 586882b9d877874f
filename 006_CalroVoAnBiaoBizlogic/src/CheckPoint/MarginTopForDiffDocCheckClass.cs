/*
 * Runs the first-page header top-margin comparison only for documents whose type path matches the
 * required document type configured in the configuration center; for any other type the recorded
 * detail entry is forced to PASSED. The comparison and the PASSED or WARING entry follow the same
 * pattern as the general margin check, but with a single first-page pair and a message worded for
 * letter and reply documents. Check, Optimize and GetCheckDetail otherwise do no more than report.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Model;
using System;
using CalroVo.AnBiao.Util;
using static CalroVo.AnBiao.Core.Model.DocErrorPoint;
using Aspose.Words.Drawing;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Section", "Section", "差异化文档/函复版心上边距", GlobalContext.CheckType.NONE, false)]
    public class MarginTopForDiffDocCheckClass : CheckBase
    {
        public override CheckMsg Check(string tplname, Document doc, dynamic allSpec, FormatInfo info, LayoutCollector layoutCollector, int pagesSpaceDel)
        {
            var configReqDoctype = info.GetAssertValue(AnbiaoDocFormatEnum.REQ_DOC_TYPE_ASSERT);
            bool isNeedCheckForDiffDoctype = false;
            // The flag stays false unless DocHelper reports that the document's type path matches
            // the configured type, so a mismatch yields PASSED even for values "3.7cm" and
            // "3.5cm", and the message is still written.
            if (DocHelper.CheckIsSpecifiedDocType(info.GetDocTypePath(), configReqDoctype))
            {
                isNeedCheckForDiffDoctype = true;
            }

            // 获取任务中配置的第一页页眉上边距要求值
            string firstpageHeaderMarginTopConfigValue = info.GetGDTaskCheckItemAssertValue(AnbiaoDocFormatEnum.FIRST_DOC_HEADER_MARGIN_TOP);

            // 获取配置中心中配置的第一页页眉上边距要求值
            string firstpageHeaderMarginTopAssertValueMsg = info.GetAssertValue(AnbiaoDocFormatEnum.FIRST_DOC_HEADER_MARGIN_TOP_ASSERT);

            // 添加到任务的格式详情中
            info.AddFormatDetailInfo(info.GetPath(),
                                         "",
                                         !isNeedCheckForDiffDoctype || string.Equals(firstpageHeaderMarginTopConfigValue, firstpageHeaderMarginTopAssertValueMsg)
                                             ? CheckResultTypeEnum.PASSED
                                             : CheckResultTypeEnum.WARING,
                                         string.Format("函、复文版心上边距：版心上边距要求{0}，实际版心上边距{1}",
                                         firstpageHeaderMarginTopAssertValueMsg, firstpageHeaderMarginTopConfigValue),
                                         AnbiaoDocFormatEnum.FIRST_DOC_HEADER_MARGIN_TOP_ASSERT,
                                         "EditablePage");
            // Pass is returned whether or not the comparison matched; only the detail entry
            // differs.
            return CheckMsg.Pass;
        }

        public override CheckMsg Optimize(Document doc, dynamic allSpec, FormatInfo info, LayoutCollector layoutCollector, int pagesSpaceDel)
        {
            return CheckMsg.Pass;
        }

        public override object GetCheckDetail(FormatInfo info)
        {
            return new
            {
                FIRST_DOC_HEADER_MARGIN_TOP = info.GetGDTaskCheckItemAssertValue(AnbiaoDocFormatEnum.FIRST_DOC_HEADER_MARGIN_TOP),
            };
        }
    }
}
