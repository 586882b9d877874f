/*
 * Overrides two page actions so that each one hands the inherited BiaoDuanGuid to a data-layer
 * call. The price lookup and the ratio update go to different data classes.
 */
using System;
using Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS;
using Alvorio.FuZhu.PingBiao.MiveTro.Bizlogic2;

namespace Alvorio.FuZhu.PingBiao.MiveTro.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJBBPHPGResultNew : WebForm.PingBiao_Eco.BaoJiaFenXi.TouBiaoJBBPHPGResult
    {
        #region 进度管理之报价分析-投标均价百分百分析-批量百分百分析-开始计算 3
        /// <summary>
        /// JsonObject is not read here. The result depends only on the section GUID.
        /// </summary>
        public override string GetBphBJPrice(string JsonObject)
        {
            string str;

            try
            {
                // The string from GetBphFenBuBJ is returned unchanged.
                str = new DB_PingBiao_Tb_QingDanItem().GetBphFenBuBJ(BiaoDuanGuid);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return str;
        }
        #endregion

        #region 进度管理之报价分析-投标均价百分百分析-投标报价-百分百比较 3
        /// <summary>
        /// JsonObject is unused. The whole comparison runs in SetBphBJCompareRatio on the GuangAn
        /// data class.
        /// </summary>
        public override void SetBphBJRatio(string JsonObject)
        {
            try
            {
                new DB_PingBiao_Tb_QingDanItem_GuangAn().SetBphBJCompareRatio(BiaoDuanGuid);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
