namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    using Aspose.Words;
    using Aspose.Words.Drawing;
    using Aspose.Words.Layout;
    using CalroVo.AnBiao.Core;
    using CalroVo.AnBiao.Core.Model;
    using System;

    /// <summary>
    /// This check is registered with CheckType.ShapeAlignment, while the other checks in this
    /// folder use CheckType.NONE.
    /// </summary>
    [CheckMethod("Shape", "Shape", "", GlobalContext.CheckType.ShapeAlignment, false)]
    public class ShapeAlignmentCheckClass : CheckBase
    {
        /// <summary>
        /// 检查函数
        /// </summary>
        /// <param name="conrolTypeAndName"></param>
        /// <param name="doc"></param>
        /// <param name="format"></param>
        /// <param name="docInfoCollector"></param>
        public override CheckMsg Check(string conrolTypeAndName, Document doc, Object para, FormatInfo format, LayoutCollector docInfoCollector, int tabIndex)
        {
            return null;
        }

        /// <summary>
        /// 优化操作
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="para"></param>
        /// <param name="format"></param>
        /// <param name="docInfoCollector"></param>
        /// <returns></returns>
        public override CheckMsg Optimize(Document doc, Object para, FormatInfo format, LayoutCollector docInfoCollector, int tabIndex)
        {
            return null;
        }
        /// <summary>
        /// 检查操作的返回名称
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public override System.Object GetCheckDetail(FormatInfo format)
        {
            return null;
        }
    }
}
