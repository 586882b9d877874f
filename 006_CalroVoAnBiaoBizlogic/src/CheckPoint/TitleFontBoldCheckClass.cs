/*
 * Sends title paragraphs to the shared CheckTitle routine, in a mode chosen by its last argument.
 * Check and Optimize use the same gate: first doc.HasTitle on the paragraph, then IsCheckParagraph
 * with the "df" key and this instance's rtnErrorMsgLst. Because && short-circuits,
 * IsCheckParagraph runs only for titles. The two methods differ only in the arguments they pass to
 * CheckTitle.
 */
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    using Aspose.Words;
    using Aspose.Words.Layout;
    using CalroVo.AnBiao.Core.Model;
    using System.Collections.Generic;

    [CheckMethod("Paragraph", "Paragraph", true)]
    public partial class TitleFontBoldCheckClass : CheckBase
    {
        //创建错误集合类（存储验证错误信息）
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// 标题加粗校验(必选)
        /// </summary>
        /// <param name="rootPath">系统资料路径</param>
        /// <param name="doc">当前文档</param>
        /// <param name="paragraph">当前段落</param>
        /// <param name="check">格式验证数据实体</param>
        /// <param name="layoutCollector"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public override CheckMsg Check(string rootPath, Document doc, object paragraph, FormatInfo check, LayoutCollector layoutCollector, int page)
        {
            //实例化返回值
            CheckMsg msg = new CheckMsg();

            //检查当前段落样式中是否包含标题样式
            if (doc.HasTitle(paragraph as Paragraph) && this.IsCheckParagraph(ref paragraph, ref layoutCollector, ref page, "df", ref rtnErrorMsgLst))
            {
                // IsCheckParagraph took paragraph and page by ref, so this call gets whatever
                // values it left in them. The flag is false here and true in Optimize.
                this.CheckTitle(rootPath, doc, check, paragraph as Paragraph, page, false);
            }

            // msg is never handed to CheckTitle, so the caller always gets this newly built
            // CheckMsg.
            return msg;
        }

        /// <summary>
        /// 标题加粗优化(必选)
        /// </summary>
        /// <param name="doc">当前文档</param>
        /// <param name="paragraph">当前段落</param>
        /// <param name="check">格式验证数据实体</param>
        /// <param name="layoutCollector"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, object paragraph, FormatInfo check, LayoutCollector layoutCollector, int page)
        {
            //实例化返回值
            CheckMsg msg = new CheckMsg();

            //检查当前段落样式中是否包含标题样式
            if (doc.HasTitle(paragraph as Paragraph) && this.IsCheckParagraph(ref paragraph, ref layoutCollector, ref page, "df", ref rtnErrorMsgLst))
            {
                // Passes no root path, and the trailing true is the only other difference from the
                // call in Check.
                this.CheckTitle(null, doc, check, paragraph as Paragraph, page, true);
            }

            return msg;
        }


        public override object GetCheckDetail(FormatInfo check)
        {
            // This check supplies no detail object.
            return null;
        }

        /// <summary>
        /// The field initializer runs before this body, so each instance starts with its own empty
        /// rtnErrorMsgLst.
        /// </summary>
        public TitleFontBoldCheckClass()
        {
        }
    }
}
