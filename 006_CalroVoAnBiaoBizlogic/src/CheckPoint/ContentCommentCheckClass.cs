/*
 * Paragraph check registered through the CheckMethod attribute that overrides CheckBase's check,
 * optimize and detail hooks; each hook returns null whatever it is given, so it yields no message
 * or detail.
 */
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    [CheckMethod("Paragraph", "Paragraph", "", GlobalContext.CheckType.NONE, false)]
    public class ContentCommentCheckClass : CheckBase
    {
        /// <summary>
        /// 检查书中注释是否符合要求
        /// </summary>
        public override Bizlogic.CheckMsg Check(string rule, Aspose.Words.Document doc, object node, Core.Model.FormatInfo result, Aspose.Words.Layout.LayoutCollector LayoutCollector, int pageIndex)
        {
            // Null is returned without reading the rule, document, node or page, so callers get no
            // CheckMsg here.
            return null;
        }
        /// <summary>
        /// 规范文档中书中注释
        /// </summary>
        public override Bizlogic.CheckMsg Optimize(Aspose.Words.Document doc, object node, Core.Model.FormatInfo result, Aspose.Words.Layout.LayoutCollector LayoutCollector, int pageIndex)
        {
            // The document is left unchanged.
            return null;
        }
        /// <summary>
        /// 模板更新后获取数据点检查文本 每个段落获取一次
        /// </summary>
        public override object GetCheckDetail(FormatInfo result)
        {
            // No detail is built for any FormatInfo.
            return null;
        }

        public ContentCommentCheckClass() {}
    }
}
