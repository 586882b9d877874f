namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    using Aspose.Words;
    using Aspose.Words.Layout;
    using CalroVo.AnBiao.Core.Model;
    using System.Collections.Generic;

    /// <summary>
    /// Registered with the same CheckMethod arguments as the bold and border heading checks.
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", true)]
    public class TitleFirstLineIndentLevel9CheckClass : CheckBase
    {
        //创建错误集合类（存储验证错误信息）
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// 标题首行缩进校验(必选)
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
            // Every paragraph gets an empty CheckMsg; no heading is looked at here, not even
            // through HasTitle.
            return msg;
        }

        /// <summary>
        /// 标题首行缩进优化(必选)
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
            // The optimize pass likewise touches nothing and always returns an empty result.
            return msg;
        }
        public override object GetCheckDetail(FormatInfo check)
        {
            // Callers always get null as the detail for this check.
            return null;
        }

        public TitleFirstLineIndentLevel9CheckClass()
        {
        }
    }
}
