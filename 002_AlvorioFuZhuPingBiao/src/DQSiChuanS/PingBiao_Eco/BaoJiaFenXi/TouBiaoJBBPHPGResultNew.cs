using Alvorio.FuZhu.PingBiao.DQSiChuanS.Bizlogic2;
using System;

namespace Alvorio.FuZhu.PingBiao.DQSiChuanS.PingBiao_Eco.BaoJiaFenXi
{
    /// <summary>
    /// Overrides the base result page with a fixed bid section key for this region.
    /// </summary>
    public class TouBiaoJBBPHPGResultNew : Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi.TouBiaoJBBPHPGResult
    {
        /// <summary>
        /// 设置标段剔除情况底标价对比比例
        /// </summary>
        public override void SetBphBJRatio(string JsonObject)
        {
            try
            {
                // The JsonObject argument is ignored; the ratio is set for the one section key
                // hard-coded here.
                new DB_PingBiao_Tb_QingDanItem_SiChuan().SetBphBJCompareRatio("8e29a247-16f7-4e88-96db-fb65214bc653");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取剔除情况底标价对比比例
        /// </summary>
        public override string GetBphBJPrice(string JsonObject)
        {
            try
            {
                // Reads summed bid-item prices for the same fixed section; JsonObject is not used.
                return new Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS.DB_PingBiao_Tb_QingDanItem().GetBphFenBuBJ("8e29a247-16f7-4e88-96db-fb65214bc653");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
