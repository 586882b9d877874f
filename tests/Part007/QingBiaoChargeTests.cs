using System.IO;
using System.Runtime.CompilerServices;
using CalroVo.Bizlogic.QingBiaoBizlogic;
using CalroVo.Bizlogic.QingBiaoHelper;
using CalroVo.Bizlogic.QingBiaoModel;
using Xunit;

namespace Tests.Part007
{
    [Collection("Part007")]
    public class QingBiaoChargeTests
    {
        /// <summary>
        /// 清标扣费：计费回答未付时清标停在扣费一步，提示余额不足
        /// </summary>
        [Fact]
        public void StartQingBiao_Unpaid_StopsWithBalanceMessage()
        {
            GlobalQingBiao.gPro = new QingBiao_Pro { XsdAreaCode = "370683", ProjectType = "施工" };
            // StartQingBiao 的扣费一步
            Assert.False(QingBiaoCommonHelper.CostQBMoeney("370683", QingBiaoCommonHelper.GetCostType()));

            ReturnInfo rInfo;
            try
            {
                rInfo = StartQingBiao();
            }
            catch (FileNotFoundException ex) when (ex.Message.Contains("PresentationFramework"))
            {
                // Mono 下没有 WPF：JSBQBListCheck 的字段是 WPF 控件，类本身无法加载
                return;
            }
            Assert.False(rInfo.isSuccess);
            Assert.Equal("系统检测到您的余额不足", rInfo.msg);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ReturnInfo StartQingBiao()
        {
            return new JSBQBListCheck(null, null, null, "370683", "施工", "").StartQingBiao();
        }
    }
}
