/*
 * Overrides the base class's BtnBphCuoShiCalcuate. It turns the JSON into a DataRow, reads its
 * BphCuoShiBJRatio field, and passes that ratio with a fixed resource string to the LiaoNing item
 * database class, returning that call's string unchanged.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi;
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.DQLiaoNing.Bizlogic2;

namespace Alvorio.FuZhu.PingBiao.DQLiaoNing.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : BidGroupPriceHeightAnalysis
    {
        /// <summary>
        /// 检查报价偏离状况
        /// </summary>
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            try
            {
                DataRow dr = JsonHelper.JsonToDataRow(JsonObject);
                // A missing column or non-numeric text throws here, and the exception is rethrown.
                decimal BphCuoShiBJRatio = Convert.ToDecimal(dr["BphCuoShiBJRatio"].ToString());

                string StrD = new DB_PingBiao_Tb_QingDanItem_LiaoNing().GetBphCuoShiCalcuate(ResourceLookup.ResourceStrings.MxyffIRKp(2680), BphCuoShiBJRatio);
                return StrD;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
