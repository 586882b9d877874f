/*
 * Defines the two heading-numbering match errors, each with a Description text, and a helper that
 * reads an enum value's DescriptionAttribute by reflection, falling back to the value's name.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace CalroVo.AnBiao.Core.OrderModel
{
    /// <summary>
    /// 标题序号的匹配错误
    /// </summary>
    public enum MatchErrorState
    {
        [Description("标题序号错误")]
        Num,
        [Description("同级首个标题序号错误")]
        SuNum
    }

    /// <summary>
    /// 枚举工具
    /// </summary>
    public static class EcObject
    {
        /// <summary>
        /// 枚举值的 Description 说明，没有时为名称
        /// </summary>
        public static string GetEnumDesc(Enum value)
        {
            if (value == null)
            {
                return "";
            }
            // GetField looks up the value's name. For an undefined value such as
            // (MatchErrorState)5 the name is "5", no field is found, and the method returns "5".
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attribute = field == null ? null : field.GetCustomAttribute<DescriptionAttribute>();
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}
