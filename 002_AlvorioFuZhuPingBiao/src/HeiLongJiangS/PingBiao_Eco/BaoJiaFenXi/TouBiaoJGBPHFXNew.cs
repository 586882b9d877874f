/*
 * Overrides the price analysis button handler: it reads the ratio from the posted JSON, passes it
 * to the HeiLongJiang clearing-item logic and returns that result string.
 */
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.Core.Global;
using Alvorio.FuZhu.PingBiao.Core.DB;
using System;
using System.Data;

namespace Alvorio.FuZhu.PingBiao.HeiLongJiangS.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi.BidGroupPriceHeightAnalysis
    {
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            string re = "";
            DataRow rowJson = (DataRow)JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                decimal BphCuoShiBJRatio = Convert.ToDecimal(rowJson[Needjs_Web_Param.BphCuoShiBJRatio].ToString());
                // The section guid passed is DBCommon.NullGuid, not a value from the JSON.
                re = new Alvorio.FuZhu.PingBiao.HeiLongJiangS.Bizlogic2.DB_PingBiao_Tb_QingDanItem_HeiLongJiang().GetBphCuoShiCalcuate(DBCommon.NullGuid, BphCuoShiBJRatio);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return re;
        }
    }
}
