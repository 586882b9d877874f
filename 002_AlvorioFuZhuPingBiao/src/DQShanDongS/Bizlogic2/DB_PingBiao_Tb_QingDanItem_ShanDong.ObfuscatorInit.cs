// Stand-in for the obfuscator's init call GBNqBllPpkUBX2fcwrc(object) in its half of this partial class, which is
// not in this source: there is nothing to initialize here, so it does nothing.
namespace Alvorio.FuZhu.PingBiao.DQShanDongS.Bizlogic2
{
    public partial class DB_PingBiao_Tb_QingDanItem_ShanDong
    {
        /// <summary>
        /// 混淆器初始化调用（替身）：不做任何事
        /// </summary>
        internal static void GBNqBllPpkUBX2fcwrc(object o)
        {
        }
    }
}
