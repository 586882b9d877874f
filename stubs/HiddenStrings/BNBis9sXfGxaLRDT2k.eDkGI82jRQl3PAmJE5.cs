// Stand-in for the obfuscator's start-up calls `BNBis9sXfGxaLRDT2k.eDkGI82jRQl3PAmJE5.pxM1xMn75F()` and
// `OHF1RScywi()` used by 006 (CalroVo.AnBiao.Bizlogic, ModuleBootstrap and RuntimeSupport.RuntimeGuard):
// there is no string table to load here, so they do nothing.
namespace BNBis9sXfGxaLRDT2k
{
    /// <summary>
    /// 混淆器启动调用（替身）
    /// </summary>
    public static class eDkGI82jRQl3PAmJE5
    {
        /// <summary>
        /// 混淆器初始化：此处无事可做
        /// </summary>
        public static void pxM1xMn75F()
        {
        }

        /// <summary>
        /// 混淆器运行时检查：此处无事可做
        /// </summary>
        public static void OHF1RScywi()
        {
        }
    }
}
