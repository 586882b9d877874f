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
    /// 大纲错误类型
    /// </summary>
    public enum OutlineErrorType
    {
        /// <summary>
        /// 层级跳跃（如一级后直接三级）
        /// </summary>
        InvalidHierarchy,
        /// <summary>
        /// 孤立的级别（没有上级）
        /// </summary>
        OrphanedLevel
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
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attribute = field == null ? null : field.GetCustomAttribute<DescriptionAttribute>();
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }
}
