/*
 * Checks header top margins with a rule set chosen by the task's subject. For the three
 * second-continue subjects, only a first-page pair specific to that case is compared, while every
 * other subject compares both the first-page and the non-first-page pairs like the general margin
 * check. Each branch writes exactly one format-detail entry under the FIRST_DOC_HEADER_MARGIN_TOP
 * item code, PASSED on an exact string match and WARING otherwise. Check always returns Pass,
 * Optimize is a no-op, and GetCheckDetail reports all three task-side values whatever the subject.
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
    public class MarginTopForEZJCCheckClass : CheckBase
    {
        /// <summary>
        /// In the second-continue branch the non-first-page values are neither read nor compared,
        /// so they cannot turn that entry into WARING; in both branches the message lists the
        /// configuration-center value as required and the task value as actual.
        /// </summary>
        public override CheckMsg Check(string tplname, Document doc, dynamic allSpec, FormatInfo info, LayoutCollector layoutCollector, int pagesSpaceDel)
        {
            // The subject id comes from the task on the tracker and is compared with ==, an
            // ordinal value comparison for strings, so an id differing only in case falls to the
            // general branch.
            string TaskSubjectId = info.GetTracker().Task.SubjectId;

            // 审核对象为二轮续建的时候需要验证二轮续建下页眉上边距
            if (TaskSubjectId == TaskTypeHelper.SUBJECT_ID_SECOND_CONTINUE_HUANFU ||
                   TaskSubjectId == TaskTypeHelper.SUBJECT_ID_SECOND_CONTINUE_HANFU ||
                  TaskSubjectId == TaskTypeHelper.SUBJECT_ID_SECOND_CONTINUE_BUMEN)
            {
                // 获取任务中配置的二轮续建第一页页眉上边距要求值
                string secondContinueFirstpageHeaderMarginTopConfigValue = info.GetGDTaskCheckItemAssertValue(AnbiaoDocFormatEnum.SECOND_CONTINUE_FIRST_DOC_HEADER_MARGIN_TOP);

                // 获取配置中心中配置的第一页页眉上边距要求值
                string secondContinuefirstpageHeaderMarginTopAssertValueMsg = info.GetAssertValue(AnbiaoDocFormatEnum.SECOND_CONTINUE_FIRST_DOC_HEADER_MARGIN_ASSERT);

                // 添加到任务的格式详情中
                info.AddFormatDetailInfo(info.GetPath(),
                                             "",
                                               (string.Equals(secondContinueFirstpageHeaderMarginTopConfigValue, secondContinuefirstpageHeaderMarginTopAssertValueMsg))
                                                 ? CheckResultTypeEnum.PASSED
                                                 : CheckResultTypeEnum.WARING,
                                             string.Format("正文版心上边距：第一页版心上边距要求{0}，实际第一页版心上边距{1}",
                                             secondContinuefirstpageHeaderMarginTopAssertValueMsg, secondContinueFirstpageHeaderMarginTopConfigValue),
                                             AnbiaoDocFormatEnum.FIRST_DOC_HEADER_MARGIN_TOP,
                                             "EditablePage");
            }
            else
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
            }

            // Both branches end here with Pass; the entry written above is the only trace of a
            // mismatch.
            return CheckMsg.Pass;
        }

        /// <summary>
        /// Returns Pass without touching the document, so nothing is corrected automatically.
        /// </summary>
        public override CheckMsg Optimize(Document doc, dynamic allSpec, FormatInfo info, LayoutCollector layoutCollector, int pagesSpaceDel)
        {
            return CheckMsg.Pass;
        }

        public override object GetCheckDetail(FormatInfo info)
        {
            // All three task values are returned regardless of which branch Check takes, so the
            // detail also shows the second-continue value for ordinary subjects.
            return new
            {
                FIRST_DOC_HEADER_MARGIN_TOP = info.GetGDTaskCheckItemAssertValue(AnbiaoDocFormatEnum.FIRST_DOC_HEADER_MARGIN_TOP),
                NOT_FIRST_DOC_HEADER_MARGIN_TOP = info.GetGDTaskCheckItemAssertValue(AnbiaoDocFormatEnum.NOT_FIRST_DOC_HEADER_MARGIN_TOP),
                SECOND_CONTINUE_FIRST_DOC_HEADER_MARGIN_TOP = info.GetGDTaskCheckItemAssertValue(AnbiaoDocFormatEnum.SECOND_CONTINUE_FIRST_DOC_HEADER_MARGIN_TOP)
            };
        }
    }
}
