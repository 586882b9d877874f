/*
 * Hands title paragraphs to the shared CheckTitle routine with one of two flag values. Each entry
 * point first requires doc.HasTitle on the paragraph. Only then does it call IsCheckParagraph with
 * the "df" key and the per-instance rtnErrorMsgLst. Check passes rootPath with false, while
 * Optimize passes null with true.
 */
namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    using Aspose.Words;
    using Aspose.Words.Layout;
    using CalroVo.AnBiao.Core.Model;
    using System.Collections.Generic;
    
    [CheckMethod("Paragraph", "Paragraph", true)]
    public partial class TitleFontBordenCheckClass : CheckBase
    {
        //创建错误集合类（存储验证错误信息）
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// 标题字体边框校验(必选)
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
                // The cast yields null if the value IsCheckParagraph left in paragraph is not a
                // Paragraph. page may also have been changed by that ref call.
                this.CheckTitle(rootPath, doc, check, paragraph as Paragraph, page, false);
            }

            // Whatever CheckTitle finds or changes, the returned CheckMsg is the one created at
            // the top and never passed on.
            return msg;
        }

        /// <summary>
        /// 标题字体边框优化(必选)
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
                // When optimizing, rootPath is not available, so null is passed in its place and
                // the flag is set to true.
                this.CheckTitle(null, doc, check, paragraph as Paragraph, page, true);
            }

            return msg;
        }


        public override object GetCheckDetail(FormatInfo check)
        {
            // A null result means this check exposes no detail data.
            return null;
        }
        
        /// <summary>
        /// The body is empty; rtnErrorMsgLst is already created by its initializer, so lists are
        /// never shared between instances.
        /// </summary>
        public TitleFontBordenCheckClass()
        {
        }
    }
}
