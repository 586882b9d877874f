/*
 * Parses a JSON string into a data row, reads its "BphCuoShiBJRatio" field as a decimal, and
 * returns the JiangXi clearing-item model's recalculation for that ratio and a key from the
 * resource string table.
 */
using System;
using System.Data;

using Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi;

namespace Alvorio.FuZhu.PingBiao.DQJiangXi.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : BidGroupPriceHeightAnalysis
    {
        /// <summary>
        /// 偏离标准率计算模块
        /// </summary>
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            DataRow dr = Alvorio.FuZhu.PingBiao.Core.Json.JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // A missing field or a non-numeric value throws here, and the catch passes the
                // exception on to the caller.
                decimal BphCuoShiBJRatio = Convert.ToDecimal(dr["BphCuoShiBJRatio"].ToString());

                return new Alvorio.FuZhu.PingBiao.DQJiangXi.Bizlogic2.DB_PingBiao_Tb_QingDanItem_JiangXi().GetBphCuoShiCalcuate(ResourceLookup.ResourceStrings.MxyffIRKp(5004), BphCuoShiBJRatio);
            }
            catch (Exception err) { throw err; }
        }
    }
}
