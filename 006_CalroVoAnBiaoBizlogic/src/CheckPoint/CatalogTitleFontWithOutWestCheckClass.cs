using System;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Layout;
using Aspose.Words.Markup;
using Newtonsoft.Json;
using CalroVo.AnBiao.Bizlogic.Utility;
using CalroVo.AnBiao.Core.Model;

namespace CalroVo.AnBiao.Bizlogic.CheckPoint
{
    /// <summary>
    /// 目录和目录标题的字体设置： 方正仿宋简体 三号 加粗
    /// 西文也是方正仿宋简体
    /// </summary>
    [CheckMethod("Paragraph;StructuredDocumentTag;Doc", "Paragraph;StructuredDocumentTag;Doc", "", GlobalContext.CheckType.NONE, false)]
    public class CatalogTitleFontWithOutWestCheckClass : CheckBase
    {
        /// <summary>
        /// Per-instance list, created with the object and not cleared by any code shown, so entries
        /// stay for as long as this check instance is reused.
        /// </summary>
        public List<DocErrorPoint> rtnErrorMsgLst = new List<DocErrorPoint>();

        /// <summary>
        /// 检查段落内容的字体设置
        /// </summary>
        /// <param name="bBookMark">是否判定书签</param>
        /// <param name="validateContent"></param>
        /// <param name="layout"></param>
        /// <param name="formatInfo"></param>
        /// <param name="doc"></param>
        /// <param name="nPageIndex"></param>
        /// <param name="FormatInfo_SetTitle"></param>
        /// <param name="run"></param>
        /// <param name="para"></param>
        public CheckMsg JudgeCatalogFont(bool bBookMark, string validateContent, LayoutCollector layout, FormatInfo formatInfo, Document doc, int nPageIndex, FormatInfo FormatInfo_SetTitle, Run run = null, Paragraph para = null)
        {
            // Returns null whatever the arguments, so callers must treat a null CheckMsg as "no
            // result".
            return null;
        }

        /// <summary>
        /// 进行格式的检查
        /// </summary>
        /// <param name="docPath"></param>
        /// <param name="doc"></param>
        /// <param name="formatInfo"></param>
        /// <param name="layout"></param>
        /// <returns></returns>
        public override CheckMsg Check(string docPath, Document doc, object checkPara, FormatInfo formatInfo, LayoutCollector layout, int nPageIndex)
        {
            // Returns null for every document, so callers of Check must accept a null CheckMsg.
            return null;

        }

        /// <summary>
        /// Returns null as well; any caller must accept a null result, as with Check.
        /// </summary>
        public override CheckMsg Optimize(Document doc, object checkPara, FormatInfo formatInfo, LayoutCollector layout, int nPageIndex)
        {
            return null;
        }
        
        /// <summary>
        /// 设置标题行的格式
        /// </summary>
        /// <param name="pf"></param>
        /// <param name="run"></param>
        /// <param name="name"></param>
        public static void SetTitleForamt(ParagraphFormat pf, Run run, string name)
        {
            
        }

        /// <summary>
        /// 错误信息输出
        /// </summary>
        private static void OutErrorMessage(object s, object e, object m)
        {
            try
            {
               
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Callers must accept null as the settings detail for this check.
        /// </summary>
        public override object GetCheckDetail(FormatInfo formatInfo)
        {
            
            return null;
        }
    }
}
