/*
 * Compares the header top-margin values stored on the task's check items against the required
 * values from the configuration center, and records one format-detail entry. That entry is PASSED
 * only when both the first-page pair and the non-first-page pair match, and WARING otherwise.
 * Check never rejects the document: it returns CheckMsg.Pass in every case, so the outcome lives
 * only in the detail entry. Optimize changes nothing, and GetCheckDetail exposes the two task-side
 * values.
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
    [CheckMethod("Section", "Section", "版心边距", GlobalContext.CheckType.NONE, false)]
    public class MarginTopCheckClass : CheckBase
    {
        public override CheckMsg Check(string tplname, Document doc, dynamic allSpec, FormatInfo info, LayoutCollector layoutCollector, int pagesSpaceDel)
        {
            // 获取任务中配置的第一页页眉上边距要求值
            string firstpageHeaderMarginTopConfigValue = info.GetGDTaskCheckItemAssertValue(AnbiaoDocFormatEnum.FIRST_DOC_HEADER_MARGIN_TOP);

            // 获取任务中配置的非第一页页眉上边距要求值
            string notFirstpageHeaderMarginTopConfigValue = info.GetGDTaskCheckItemAssertValue(AnbiaoDocFormatEnum.NOT_FIRST_DOC_HEADER_MARGIN_TOP);

            // 获取配置中心中配置的第一页页眉上边距要求值
            string firstpageHeaderMarginTopAssertValueMsg = info.GetAssertValue(AnbiaoDocFormatEnum.FIRST_DOC_HEADER_MARGIN_TOP_ASSERT);

            // 获取配置中心中配置的非第一页页眉上边距要求值
            string notFirstpageHeaderMarginTopAssertValueMsg = info.GetAssertValue(AnbiaoDocFormatEnum.NOT_FIRST_DOC_HEADER_MARGIN_TOP_ASSERT);

            // 添加到任务的格式详情中
            info.AddFormatDetailInfo(info.GetPath(),
                                         "",
                                         (string.Equals(firstpageHeaderMarginTopConfigValue, firstpageHeaderMarginTopAssertValueMsg) && string.Equals(notFirstpageHeaderMarginTopConfigValue, notFirstpageHeaderMarginTopAssertValueMsg))
                                             ? CheckResultTypeEnum.PASSED
                                             : CheckResultTypeEnum.WARING,
                                         string.Format("正文版心上边距：第一页版心上边距要求{0}，实际第一页版心上边距{1}；非第一页版心上边距要求{2}，实际非第一页版心上边距{3}",
                                         firstpageHeaderMarginTopAssertValueMsg, firstpageHeaderMarginTopConfigValue, notFirstpageHeaderMarginTopAssertValueMsg, notFirstpageHeaderMarginTopConfigValue),
                                         AnbiaoDocFormatEnum.FIRST_DOC_HEADER_MARGIN_TOP,
                                         "EditablePage");
            // The result type above carries the verdict; the returned message is Pass even when
            // the entry is WARING.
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
                NOT_FIRST_DOC_HEADER_MARGIN_TOP = info.GetGDTaskCheckItemAssertValue(AnbiaoDocFormatEnum.NOT_FIRST_DOC_HEADER_MARGIN_TOP)
            };
        }
    }
}
