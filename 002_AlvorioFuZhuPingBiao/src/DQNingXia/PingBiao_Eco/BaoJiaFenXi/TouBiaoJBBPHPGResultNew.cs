/*
 * NingXia override of the bid-price imbalance result handlers: both methods pass the inherited
 * BiaoDuanGuid to query classes, returning the per-division average or having the NingXia class
 * store the compare ratio, and rethrow any failure.
 */
using System;
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.DQNingXia.Bizlogic2;
using Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS;

namespace Alvorio.FuZhu.PingBiao.DQNingXia.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJBBPHPGResultNew : Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi.TouBiaoJBBPHPGResult
    {

        public override string GetBphBJPrice(string JsonObject)
        {
            try
            {
                string result = new DB_PingBiao_Tb_QingDanItem().GetBphFenBuBJ(BiaoDuanGuid);//按照分部的平均
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// The stored ratio ends up in the bid section's extension values rather than being
        /// returned.
        /// </summary>
        public override void SetBphBJRatio(string JsonObject)
        {
            try
            {
                new DB_PingBiao_Tb_QingDanItem_NingXia().SetBphBJCompareRatio(BiaoDuanGuid);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
