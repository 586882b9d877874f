/*
 * Overrides the deviation-check button handler. The posted JSON becomes one data row, and its
 * ratio column is read as a decimal. That ratio and the current bid section guid go to the
 * ZheJiang item-list logic, and its string result is returned to the caller unchanged.
 */
using System;
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.Global;

namespace Alvorio.FuZhu.PingBiao.DQZheJiangS.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : WebForm.PingBiao_Eco.BaoJiaFenXi.BidGroupPriceHeightAnalysis
    {
        #region 按钮
        /// <summary>
        /// 偏差合格清单项判定
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            DataRow dr = JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // Convert.ToDecimal throws on an empty or non-numeric ratio, and the catch passes
                // that exception on to the caller.
                decimal BphCuoShiBJRatio = Convert.ToDecimal(dr[Core.Common.P.BiaoDuanExt.BphCuoShiBJRatio].ToString());
                string returnvalue = null;
                #region 合理限价与报价均值偏差合格面限制清单表计算
                returnvalue = new Alvorio.FuZhu.PingBiao.DQZheJiangS.Bizlogic2.DB_PingBiao_Tb_QingDanItem_ZheJiang().GetBphCuoShiCalcuate(Core.Common.P.BiaoDuanExt.BiaoDuanGuid, BphCuoShiBJRatio);
                #endregion
                return returnvalue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
