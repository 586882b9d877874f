/*
 * A CheckBase subclass for paragraphs whose Check, Optimize and GetCheckDetail overrides each
 * return null immediately. No input is inspected, so the document passes through unchanged and no
 * error points or details are produced.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using CalroVo.AnBiao.Core.Common;
using CalroVo.AnBiao.Core.Model;
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// The class is tagged with Paragraph twice and true, the same values as the other paragraph
    /// checks.
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class ParagraphFontEmphasisMarkCheckClass : CheckBase
    {
        /// <summary>
        /// 检查
        /// </summary>
        /// <param name="taskId">任务id</param>
        /// <param name="doc">文档</param>
        /// <param name="args">参数（目前是json格式）</param>
        /// <param name="config">配置</param>
        /// <returns></returns>
        public override CheckMsg Check(string taskId, Document doc, object args, FormatInfo config, LayoutCollector layout, int checkPointId)
        {
            // The taskId and checkPointId go unused because the method returns null at once.
            return null;
        }
        public override CheckMsg Optimize(Document doc, object args, Core.Model.FormatInfo config, LayoutCollector layout, int checkPointId)
        {
            return null;

        }
        /// <summary>
        /// The list stays empty because none of the overrides adds to it.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// 获取优化对
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public override object GetCheckDetail(FormatInfo config)
        {
            return null;
        }
    }

   
}
