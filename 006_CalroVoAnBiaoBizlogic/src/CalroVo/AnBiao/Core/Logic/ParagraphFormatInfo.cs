/*
 * Describes the language zones of a document body. Each ParagraphFormatInfo covers an inclusive
 * range of paragraph indexes and carries one LangFormatInfo with the language type, Chinese and
 * English font names, size and underline expected there. CommonData.getLangZoneByParaIndex matches
 * a paragraph's index against these ranges.
 */
namespace CalroVo.AnBiao.Core.Logic
{
    /// <summary>
    /// 语言类型
    /// </summary>
    public enum LANGTYPE
    {
        /// <summary>
        /// 中文（东亚）
        /// </summary>
        FAREAST,
        /// <summary>
        /// 英文
        /// </summary>
        ASCII,
        /// <summary>
        /// 其他西文
        /// </summary>
        OTHERASSIC
    }

    /// <summary>
    /// 一个语言区域的字体要求
    /// </summary>
    public class LangFormatInfo
    {
        public LANGTYPE LangType { get; set; }
        public string LangName { get; set; }
        public string ChinaFontName { get; set; }
        public string EnglishFontName { get; set; }
        public double FontSize { get; set; }
        public Aspose.Words.Underline Underline { get; set; }
    }

    /// <summary>
    /// 正文中一段段落（按段落序号 StartIndex~EndIndex）的语言区域及其字体要求
    /// </summary>
    public class ParagraphFormatInfo
    {
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public LangFormatInfo FormatInfo { get; set; } = new LangFormatInfo();
    }
}
