/*
 * Holds shared state and helpers for the format checks: enums for check types, results, states,
 * underline kinds and value types, a configuration object, a table from template option text to
 * numbers, and a resource table. Resource looks a key up in that table and falls back to the key
 * itself. i18n builds on Resource and formats the looked-up text only when arguments are given.
 * The dictionaries and the configuration are static fields that any caller can change, so their
 * contents are shared by every thread.
 */
using System.Collections.Generic;

namespace CalroVo.AnBiao.Core.Model
{
    /// <summary>
    /// 暗标检查的全局上下文：检查类型、结果、状态等枚举，资源文本，表格缩进/行距选项的取值字典。
    /// </summary>
    public static class GlobalContext
    {
        /// <summary>
        /// 检查类型（CheckMethod 特性的排版类型）
        /// </summary>
        public enum CheckType
        {
            NONE,
            ChartSize,
            CheckDotColumn,
            FontSize,
            ParagraphShading,
            ShapeAlignment,
            TableFirstIndent,
            TableIndent,
            TableLineSpacing,
            TableShading,
            TableShadingColor,
            TableWrapStyle,
            TitleShading
        }

        /// <summary>
        /// 错误点的检查结果
        /// </summary>
        public enum CheckResult
        {
            OK,
            ERROR
        }

        /// <summary>
        /// 检查状态
        /// </summary>
        public enum CheckState
        {
            unknown,
            ok,
            error
        }

        /// <summary>
        /// 下划线类型
        /// </summary>
        public enum Underline
        {
            NONE,
            SINGLE,
            DOUBLE,
            DOTTED,
            WAVY
        }

        /// <summary>
        /// 检查项取值的类型
        /// </summary>
        public enum CheckItemValueType
        {
            YESORNO,
            COLOR,
            MULTISELECT,
            TEXT
        }

        /// <summary>
        /// 版本类型
        /// </summary>
        public enum VersionType
        {
            VERSION_STANDARD,
            VERSION_MY
        }

        /// <summary>
        /// 暗标配置
        /// </summary>
        public class AnBiaoConfig
        {
            /// <summary>
            /// A new configuration starts as the standard version, and g_tAnBiaoConfig is created
            /// with this default.
            /// </summary>
            public VersionType versionType = VersionType.VERSION_STANDARD;
        }

        /// <summary>
        /// 当前暗标配置
        /// </summary>
        public static AnBiaoConfig g_tAnBiaoConfig = new AnBiaoConfig();

        /// <summary>
        /// 模板选项文本 -> 数值（字符数、磅数）。表格缩进取字符数，表格行距取磅数。
        /// </summary>
        public static Dictionary<string, string> dic = new Dictionary<string, string>
        {
            { "0字符/0厘米", "0" },
            { "1字符/0.37厘米", "1" },
            { "2字符/0.74厘米", "2" },
            { "3字符/1.11厘米", "3" },
            { "0字符", "0" },
            { "1字符", "1" },
            { "2字符", "2" },
            { "3字符", "3" },
            { "0厘米", "0" },
            { "0.37厘米", "1" },
            { "0.74厘米", "2" },
            { "1.11厘米", "3" },
            { "单倍行距", "12" },
            { "1.5倍行距", "18" },
            { "2倍行距", "24" },
            { "固定值12磅", "12" },
            { "固定值18磅", "18" },
            { "固定值20磅", "20" },
            { "固定值22磅", "22" },
            { "固定值24磅", "24" },
            { "固定值28磅", "28" }
        };

        /// <summary>
        /// 资源文本表：键 -> 文本。由宿主程序在启动时填充；未填充的键原样返回。
        /// </summary>
        public static Dictionary<string, string> resources = new Dictionary<string, string>();

        /// <summary>
        /// 取资源文本，没有该键时返回键本身
        /// </summary>
        public static string Resource(string key)
        {
            string text;
            // The null check comes first because Dictionary.TryGetValue throws
            // ArgumentNullException on a null key, so a null key comes back as null.
            if (key != null && resources.TryGetValue(key, out text))
            {
                return text;
            }
            // A missing key is returned unchanged. For example, Resource("Save") gives "Save" when
            // the host has not filled that entry.
            return key;
        }

        /// <summary>
        /// 自动目录各级样式在文档中保存的名称（toc 1~9）
        /// </summary>
        public static List<string> GetAutoCatalogLvStyleNameList()
        {
            // Each call builds a new list of exactly nine names, "toc 1" through "toc 9", with a
            // space before the digit, so callers may change the result.
            List<string> names = new List<string>();
            for (int i = 1; i <= 9; i++)
            {
                names.Add("toc " + i);
            }
            return names;
        }

        /// <summary>
        /// 下划线类型的中文描述
        /// </summary>
        public static string UnderlineToString(Underline underline)
        {
            switch (underline)
            {
                case Underline.NONE: return "无";
                case Underline.SINGLE: return "单线";
                case Underline.DOUBLE: return "双线";
                case Underline.DOTTED: return "点线";
                case Underline.WAVY: return "波浪线";
                // Values outside the five named members fall back to their enum name, which for an
                // undefined value such as a cast 7 is the number itself, "7".
                default: return underline.ToString();
            }
        }

        /// <summary>
        /// 多语言文本：先取资源文本，有参数时按 string.Format 填入
        /// </summary>
        public static string i18n(string format, params object[] args)
        {
            string text = Resource(format);
            // Without arguments the text is returned as it is, so literal braces in it are not
            // interpreted. With arguments, the braces must form valid placeholders or
            // string.Format throws FormatException.
            if (args == null || args.Length == 0)
            {
                return text;
            }
            // For example, i18n("Found {0} errors", 3) with no resource entry uses the key as the
            // format and returns "Found 3 errors".
            return string.Format(text, args);
        }
    }
}
