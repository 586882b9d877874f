/*
 * Holds rule settings as static properties shared by the whole process, plus an indent position
 * enum and a generic indent requirement. The defaults are equality comparison, unit item 1, check
 * modes 1 and 2, and empty check words. Whatever a caller assigns stays in effect for every later
 * reader.
 */
namespace CalroVo.AnBiao.Service
{
    /// <summary>
    /// 规则设置：比较方式（“≥”、“≤”，空为等于）
    /// </summary>
    public static class RenderCbo
    {
        public static string Text { get; set; } = "";
    }

    /// <summary>
    /// 规则设置：所选的单位项（1、2、3）
    /// </summary>
    public static class CbxUnit
    {
        public static object SelectedItem { get; set; } = 1;
    }

    /// <summary>
    /// 规则设置：“≤”（及等于）对应的检查方式
    /// </summary>
    public static class RadBtn1
    {
        public static object Tag { get; set; } = 1;
    }

    /// <summary>
    /// 规则设置：“≥”对应的检查方式
    /// </summary>
    public static class RadBtn11
    {
        public static object Tag { get; set; } = 2;
    }

    /// <summary>
    /// 检查时引用的文字：提示中引用段落开头的字数为其长度
    /// </summary>
    public static class Query
    {
        public static string CheckWords { get; set; } = "";
    }

    /// <summary>
    /// 缩进的位置
    /// </summary>
    public enum IndentPos
    {
        LeftIndent,
        RightIndent,
        FirstLineIndent,
        MirrorIndents
    }

    /// <summary>
    /// 缩进要求：规则文字、最大值、最小值与标记
    /// </summary>
    public class IndentInfo<T>
    {
        public T Rule { get; set; }
        public T MaxValue { get; set; }
        public T MinValue { get; set; }
        public T Tag { get; set; }

        public IndentInfo(T rule, T maxValue, T minValue, T tag)
        {
            Rule = rule;
            MaxValue = maxValue;
            MinValue = minValue;
            Tag = tag;
        }

        public override string ToString()
        {
            // When T is a value type, Rule is never null and its own string is returned. When T is
            // a reference type, a null rule gives an empty string.
            return Rule == null ? "" : Rule.ToString();
        }
    }
}
