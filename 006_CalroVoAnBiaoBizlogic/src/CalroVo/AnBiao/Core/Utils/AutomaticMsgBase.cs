/*
 * Stores one automatic-check rule: its rule value and a table of message templates keyed by code,
 * which GetText formats with up to four exception texts.
 */
using System.Collections.Generic;

namespace CalroVo.AnBiao.Core.Utils
{
    /// <summary>
    /// 一条自动检查消息规则：规则值（msg）与按编码取的提示文本。
    /// </summary>
    public class AutomaticMsgBase
    {
        /// <summary>
        /// 规则值，如 "true"、"1,2;3"、缩进字符数
        /// </summary>
        public string msg { get; set; }

        /// <summary>
        /// 提示文本：编码 -> 文本，文本中 {0}~{3} 为例外说明的位置
        /// </summary>
        public Dictionary<string, string> Texts { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// 按编码取提示文本并填入例外说明；没有该编码时返回编码本身
        /// </summary>
        public string GetText(string code, string exceptionTxt1 = "", string exceptionTxt2 = "", string exceptionTxt3 = "", string exceptionTxt4 = "")
        {
            string text;
            if (code == null || !Texts.TryGetValue(code, out text))
            {
                // An unknown code is itself used as the format string, so its braces are also
                // formatted. A null code yields null.
                text = code;
            }
            if (text == null)
            {
                return null;
            }
            // Null arguments become empty strings. A template with a placeholder beyond {3}, or
            // with stray braces, makes string.Format throw FormatException.
            return string.Format(text, exceptionTxt1 ?? "", exceptionTxt2 ?? "", exceptionTxt3 ?? "", exceptionTxt4 ?? "");
        }
    }
}
