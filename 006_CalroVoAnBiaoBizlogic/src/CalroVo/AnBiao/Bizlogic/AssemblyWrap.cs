/*
 * Exposes the assembly that contains CheckBase, so callers can look up check types inside it.
 */
using System.Reflection;

namespace CalroVo.AnBiao.Bizlogic
{
    /// <summary>
    /// 检查点所在的程序集
    /// </summary>
    public static class AssemblyWrap
    {
        /// <summary>
        /// 本程序集（检查点类都在其中）
        /// </summary>
        public static Assembly CheckAssembly
        {
            get { return typeof(CheckBase).Assembly; }
        }
    }
}
