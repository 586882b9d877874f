using Alvorio.FuZhu.PingBiao.DQSiChuanS.Bizlogic2;
using System;

namespace Alvorio.FuZhu.PingBiao.DQSiChuanS.PingBiao_Eco.BaoJiaFenXi
{
    /// <summary>
    /// Overrides the base result page with this region's data class for the requested section.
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
                new DB_PingBiao_Tb_QingDanItem_SiChuan().SetBphBJCompareRatio(BiaoDuanGuid);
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
                // Reads summed bid-item prices for the same section.
                return new Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS.DB_PingBiao_Tb_QingDanItem().GetBphFenBuBJ(BiaoDuanGuid);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
