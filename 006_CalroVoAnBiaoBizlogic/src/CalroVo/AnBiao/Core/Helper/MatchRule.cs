/*
 * Copies the catalog body shadow setting from a FormatInfo onto an Aspose.Words Run's font. When
 * the part is Buwei.段落 and the run sits directly in a Paragraph, the same setting also goes onto
 * that paragraph's break mark.
 */
using Aspose.Words;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Enums;

namespace CalroVo.AnBiao.Core.Helper
{
    /// <summary>
    /// 按目录要求设置格式
    /// </summary>
    public static class MatchRule
    {
        /// <summary>
        /// 按目录正文的要求设置 Run 的阴影；部位为段落时同时设置段落标记
        /// </summary>
        public static void SetCatalogBodyFormat(Run run, FormatInfo format, Buwei buwei)
        {
            // If any input is missing, the run is left untouched, so a FormatInfo whose
            // catalogInfo was set to null applies nothing.
            if (run == null || format == null || format.catalogInfo == null)
            {
                return;
            }
            run.Font.Shadow = format.catalogInfo.Catalog_body_paragraph_shadow;
            // The `as` cast gives null when the run's parent is not a Paragraph, and in that case
            // the paragraph mark is skipped even for 段落.
            Paragraph paragraph = run.ParentNode as Paragraph;
            if (buwei == Buwei.段落 && paragraph != null)
            {
                paragraph.ParagraphBreakFont.Shadow = format.catalogInfo.Catalog_body_paragraph_shadow;
            }
        }
    }
}
