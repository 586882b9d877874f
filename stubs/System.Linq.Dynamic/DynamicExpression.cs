// Stand-in for System.Linq.Dynamic.DynamicExpression of the old System.Linq.Dynamic package,
// which is not served: the parsing is done by System.Linq.Dynamic.Core.
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;

namespace System.Linq.Dynamic
{
    /// <summary>
    /// 动态表达式解析（交给 System.Linq.Dynamic.Core）
    /// </summary>
    public static class DynamicExpression
    {
        /// <summary>
        /// 把字符串表达式解析为以 T 为参数（可用成员名直接引用，或 it）、返回 S 的 Lambda；@0、@1… 取自 values
        /// </summary>
        public static Expression<Func<T, S>> ParseLambda<T, S>(string expression, params object[] values)
        {
            return DynamicExpressionParser.ParseLambda<T, S>(ParsingConfig.Default, false, expression, values ?? new object[0]);
        }
    }
}
