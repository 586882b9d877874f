/*
 * Handles the NingXia measure-fee imbalance request: reads bphcuoshibjratio from the JSON, passes
 * it with the inherited BiaoDuanGuid to GetBphCuoShiCalcuate, and returns that method's total as a
 * string.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.DQNingXia.Bizlogic2;

namespace Alvorio.FuZhu.PingBiao.DQNingXia.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi.BidGroupPriceHeightAnalysis
    {
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            string str = "";
            // Parsing runs outside the try block, so malformed JSON fails before any calculation
            // starts.
            DataRow jsonDataRow = JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // A missing or non-numeric ratio throws here and is rethrown.
                decimal BphCuoShiBJRatio = Convert.ToDecimal(jsonDataRow["bphcuoshibjratio"].ToString());
                str = new DB_PingBiao_Tb_QingDanItem_NingXia().GetBphCuoShiCalcuate(BiaoDuanGuid, BphCuoShiBJRatio);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return str;
        }
    }
}
