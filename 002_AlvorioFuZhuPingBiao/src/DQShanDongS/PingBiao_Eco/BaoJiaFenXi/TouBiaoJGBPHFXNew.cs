/*
 * Handles the ShanDong price-analysis request: the JSON payload is turned into a DataRow, its
 * BphCuoShiBJRatio field is parsed as a decimal, and the section's GetBphCuoShiCalcuate result is
 * returned as a string.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.DQShanDongS.Bizlogic2;
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;

namespace Alvorio.FuZhu.PingBiao.DQShanDongS.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi.BidGroupPriceHeightAnalysis
    {
        /// <summary>
        /// 错视最终底标价计算
        /// </summary>
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            string Result = "";
            DataRow dataRow = JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // A missing or non-numeric ratio throws here and is rethrown to the caller.
                decimal BphCuoShiBJRatio = (decimal)Convert.ToDecimal(dataRow["BphCuoShiBJRatio"].ToString());
                Result = new DB_PingBiao_Tb_QingDanItem_ShanDong().GetBphCuoShiCalcuate(BiaoDuanGuid, BphCuoShiBJRatio);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Result;
        }
    }
}
