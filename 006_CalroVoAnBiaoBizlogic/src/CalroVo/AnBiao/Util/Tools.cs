/*
 * Helpers for footer table text and hex colors. GetFooterIndentPosition splits each footer
 * paragraph's plain text at cell markers and records one FooterPositions per piece. HexToArgb
 * parses a hex color string and adds full opacity when no alpha digits are given.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Aspose.Words;
using Aspose.Words.Layout;

namespace CalroVo.AnBiao.Util
{
    /// <summary>
    /// 页脚与颜色的工具方法
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// 页脚各段落中（表格）单元格的文字与位置，按阅读顺序；单元格以 '\a' 分隔
        /// </summary>
        public static List<FooterPositions> GetFooterIndentPosition(HeaderFooter hf, LayoutCollector layoutCollector, Document document)
        {
            List<FooterPositions> positions = new List<FooterPositions>();
            if (hf == null)
            {
                return positions;
            }
            for (int i = 0; i < hf.Paragraphs.Count; i++)
            {
                // Carriage returns and line feeds are removed so that only '\a' separates the
                // pieces. A paragraph without '\a' yields a single piece.
                string lineStr = hf.Paragraphs[i].ToString(SaveFormat.Text).Replace("\r", "").Replace("\n", "");
                string[] cells = lineStr.Split('\a');
                for (int j = 0; j < cells.Length; j++)
                {
                    // Example: the text "A\aB\a" splits into "A", "B" and "", giving cellindex 0,
                    // 2, 4 and endindex 1, 3, 5. Only the last, empty piece has isEmpty and
                    // isLastpara set.
                    positions.Add(new FooterPositions
                    {
                        value = cells[j],
                        paraindex = i,
                        cellindex = j * 2,
                        endindex = j * 2 + 1,
                        isEmpty = cells[j].Trim().Length == 0,
                        isLastpara = j == cells.Length - 1
                    });
                }
            }
            return positions;
        }

        /// <summary>
        /// 十六进制颜色（#RRGGBB 或 #AARRGGBB，可无 #）转为 Color；空或无法解析时为 Color.Empty
        /// </summary>
        public static Color HexToArgb(string hex)
        {
            if (string.IsNullOrWhiteSpace(hex))
            {
                return Color.Empty;
            }
            string value = hex.Trim().TrimStart('#');
            int argb;
            if (!int.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
            {
                return Color.Empty;
            }
            // Six or fewer digits get alpha 0xFF, so "#FF0000" becomes 0xFFFF0000, which is opaque
            // red, and "F00" is read as 0x000F00 rather than expanded. Eight digits keep their own
            // alpha, and values above 0x7FFFFFFF parse into the negative int range that FromArgb
            // accepts.
            if (value.Length <= 6)
            {
                argb = unchecked((int)0xFF000000) | argb;
            }
            return Color.FromArgb(argb);
        }
    }
}
