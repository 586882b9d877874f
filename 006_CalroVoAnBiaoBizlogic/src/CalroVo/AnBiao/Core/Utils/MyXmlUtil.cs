using System.Collections.Generic;
using System.Linq;
using Aspose.Words;

namespace CalroVo.AnBiao.Core.Utils
{
    /// <summary>
    /// 模板中各级标题的字体要求
    /// </summary>
    public class LevelFontInfo
    {
        /// <summary>
        /// 大纲级别
        /// </summary>
        public OutlineLevel OutlineLevel { get; set; }
        /// <summary>
        /// 中文字体
        /// </summary>
        public string ChineseFontName { get; set; }
        /// <summary>
        /// 西文字体
        /// </summary>
        public string EnglishFontName { get; set; }
        /// <summary>
        /// 字号（磅）
        /// </summary>
        public double FontSize { get; set; }
    }

    /// <summary>
    /// 模板格式数据的读取
    /// </summary>
    public static class MyXmlUtil
    {
        /// <summary>
        /// 取该大纲级别的字体要求，没有时返回 null
        /// </summary>
        public static LevelFontInfo LevelFontForeach(OutlineLevel outlineLevel, IEnumerable<LevelFontInfo> fontInfos)
        {
            if (fontInfos == null)
            {
                return null;
            }
            return fontInfos.FirstOrDefault(f => f != null && f.OutlineLevel == outlineLevel);
        }
    }
}
