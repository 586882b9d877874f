/*
 * Keeps one process-wide table of check-point parameter values, looked up by class name and value
 * type through GetParamValue.
 */
using System.Collections.Generic;
using CalroVo.AnBiao.Core.Model;
using CalroVo.AnBiao.Util;

namespace CalroVo.AnBiao.App
{
    /// <summary>
    /// 应用的检查项参数：检查点类名与取值类型 -> 参数值
    /// </summary>
    public static class Default
    {
        /// <summary>
        /// 参数表，键为“类名|取值类型”
        /// </summary>
        public static Dictionary<string, string> Params { get; } = new Dictionary<string, string>();

        /// <summary>
        /// 取检查点的参数值，没有时返回 null
        /// </summary>
        public static string GetParamValue(GlobalContext.CheckItemValueType valueType, ClassInfo classInfo)
        {
            string value;
            // A null classInfo gives an empty class part, so value type X looks up "|X". The enum
            // is printed by its member name.
            string key = (classInfo == null ? "" : classInfo.className) + "|" + valueType;
            return Params.TryGetValue(key, out value) ? value : null;
        }
    }
}
