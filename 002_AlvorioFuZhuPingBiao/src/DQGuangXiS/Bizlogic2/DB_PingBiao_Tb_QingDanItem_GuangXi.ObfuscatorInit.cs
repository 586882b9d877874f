// Stand-in for the obfuscator's init call TLAbUePkpcq9gGlGjXG(object) in its half of this partial class, which is
// not in this source: there is nothing to initialize here, so it does nothing.
namespace Alvorio.FuZhu.PingBiao.DQGuangXiS.Bizlogic2
{
    public partial class DB_PingBiao_Tb_QingDanItem_GuangXi
    {
        /// <summary>
        /// 混淆器初始化调用（替身）：不做任何事
        /// </summary>
        internal static void TLAbUePkpcq9gGlGjXG(object o)
        {
        }
    }
}
