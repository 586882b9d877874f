/*
 * Declares a paragraph check registered through the five-argument CheckMethod form, with
 * "Paragraph", "Paragraph", an empty string, CheckType.TitleShading and false. The last flag is
 * false here, where the two scaling classes pass true. The overrides Check, Optimize and
 * GetCheckDetail return null for every argument, and none of them touches the Document, the
 * LayoutCollector or the FormatInfo. So invoking this check, in any order and any number of times,
 * leaves the document unchanged and yields no message. The rtnErrorMsgLst field is initialized to
 * null and is not assigned anywhere in this class. The private error helpers and
 * IsDefaultEffectAllCheck have empty bodies, and each method carries NoInlining.
 */
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Lists;
using Aspose.Words.Tables;
using System;
using System.Collections.Generic;
using CalroVo.AnBiao.Core.Model;
using static CalroVo.AnBiao.Core.Model.GlobalContext;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    ///3级标题底纹设置检查- 标题底纹检查（前端写的3级标题底纹检查）
    /// </summary>
    [CheckMethod("Paragraph", "Paragraph", "", CheckType.TitleShading, false)]
    public class TitleShadingCheckClass : CheckBase
    {
        /// <summary>
        /// 接收对外响应结果
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = null;

        /// <summary>
        /// Main函数
        /// </summary>
        /// <param name="in_sDocPath"></param>
        /// <param name="in_oDoc">文档对象</param>
        /// <param name="in_oFormatInfo">格式要求对象</param>
        /// <param name="in_collector">可视化的文档</param>
        /// <param name="in_nPageIndex">检查的页码</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override CheckMsg Check(string in_sDocPath, Document in_oDoc, object in_nEffectRange, FormatInfo in_oFormatInfo, LayoutCollector in_collector, int in_nPageIndex)
        {
            // Because no argument is read, a null in_oDoc, in_oFormatInfo or in_collector causes
            // no exception here. The method returns null whatever page index is passed, and any
            // code that uses the returned CheckMsg must check for null before reading from it.
            return null;
        }

        /// <summary>
        /// 优化结果输出
        /// </summary>
        /// <param name="in_oDoc"></param>
        /// <param name="in_oEffectRange"></param>
        /// <param name="in_oFormatInfo"></param>
        /// <param name="in_collector"></param>
        /// <param name="in_nPageIndex"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override CheckMsg Optimize(Document in_oDoc, object in_oEffectRange, FormatInfo in_oFormatInfo, LayoutCollector in_collector, int in_nPageIndex)
        {
            // Null is returned without writing any shading or other formatting to in_oDoc. The
            // paragraphs, the layout that in_collector tracks, and the in_nPageIndex value seen by
            // later steps are all unchanged by this call.
            return null;
        }

        /// <summary>
        /// 输出错误信息
        /// </summary>
        /// <param name="in_sDocPath"></param>
        /// <param name="in_oDoc"></param>
        /// <param name="in_oFormatInfo"></param>
        /// <param name="in_oParagraph"></param>
        /// <param name="in_nPageIndex"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddBusinessLogicError(string in_sDocPath, Document in_oDoc, FormatInfo in_oFormatInfo, Paragraph in_oParagraph, int in_nPageIndex, bool in_nType)
        {
        }

        /// <summary>
        /// 添加非业务数据错误
        /// </summary>
        /// <param name="in_sDocPath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddUnBusinessLogicError(string in_sDocPath, Paragraph paragh, Font font, string sContext, FormatInfo formatInfo, Document in_oDoc, int in_nPageIndex, Run run = null)
        {
        }

        /// <summary>
        /// 根据默认应用到整个文档判断是否不需要进行该项检查
        /// </summary>
        /// <param name="currentParaFont"></param>
        /// <param name="paragh"></param>
        /// <param name="formatInfo"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void IsDefaultEffectAllCheck(Font currentParaFont, Paragraph paragh, FormatInfo formatInfo)
        {
        }

        /// <summary>
        /// 获得试卷信息
        /// </summary>
        /// <returns></returns>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Object GetCheckDetail(FormatInfo in_oFormatInfo)
        {
            // 返回对象
            return null;
        }
    }
}
