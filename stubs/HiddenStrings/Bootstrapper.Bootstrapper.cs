// Stand-in for the obfuscator's start-up call `Bootstrapper.Bootstrapper.Initialize()` used by 002
// (Alvorio.FuZhu.PingBiao): there is no string table to load here, so it does nothing.
namespace Bootstrapper
{
    /// <summary>
    /// 混淆器启动调用（替身）
    /// </summary>
    public static class Bootstrapper
    {
        /// <summary>
        /// 混淆器初始化：此处无事可做
        /// </summary>
        public static void Initialize()
        {
        }
    }
}
