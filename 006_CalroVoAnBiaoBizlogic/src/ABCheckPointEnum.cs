/*
 * Gathers static string-to-string lookup tables for font size, font name, alignment, page color
 * and title level, with static helpers that take a Nodes value for format setup and document
 * comparison, plus one that maps a string to a check-point type code.
 */
using System.Collections.Generic;

namespace CalroVo.AnBiao.Bizlogic
{
    public class ABCheckPointEnum
    {
        /// <summary>
        /// These five dictionaries are static and shared by every caller; none has an initializer,
        /// so each stays null until assigned.
        /// </summary>
        public static Dictionary<string, string> FontSizeDic;

        public static Dictionary<string, string> FontNameDic;

        public static Dictionary<string, string> AlignmentsDic;

        public static Dictionary<string, string> PageColorDic;

        public static Dictionary<string, string> TitleLevelDic;

        // 初始化格式
        public static CalroVo.AnBiao.Core.Model.FormatInfo InitFormatInfo(CalroVo.AnBiao.Core.Model.Nodes node, ref CalroVo.AnBiao.Core.Model.FormatInfo formatInfo)
        {
            return null;
        }

        public static string InitFormatInfo(CalroVo.AnBiao.Core.Model.Nodes node, Dictionary<string, string> values)
        {
            return null;
        }

        public static void GetDiffDocInfo(string firstDoc, string secondDoc, CalroVo.AnBiao.Core.Model.Nodes node, ref CalroVo.AnBiao.Core.Model.FormatInfo formatInfo)
        {
        }

        public  static string GetCheckPointTypeCode(string objStr)
        {
            return null;
        }
    }
}
