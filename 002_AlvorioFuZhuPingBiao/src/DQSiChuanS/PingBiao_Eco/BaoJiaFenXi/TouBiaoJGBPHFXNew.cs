/*
 * Handles the SiChuan variant of the same request, reading both BphCuoShiBJRatio and
 * Bac2PriceMoshi from the JSON payload and passing them with the inherited BiaoDuanGuid to the
 * SiChuan data class, whose string result is returned unchanged.
 */
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.Global;
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.DQSiChuanS.Bizlogic2;
using System;
using System.Data;

namespace Alvorio.FuZhu.PingBiao.DQSiChuanS.PingBiao_Eco.BaoJiaFenXi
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
                decimal BphCuoShiBJRatio = (decimal)Convert.ToDecimal(dataRow["BphCuoShiBJRatio"].ToString());
                // Bac2PriceMoshi is passed on as raw text; a payload without this column makes the
                // DataRow lookup throw before any calculation.
                string Bac2PriceMoshi = dataRow["Bac2PriceMoshi"].ToString();
                Result = new DB_PingBiao_Tb_QingDanItem_SiChuan().GetBphCuoShiCalcuate(BiaoDuanGuid, BphCuoShiBJRatio, Bac2PriceMoshi);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Result;
        }
    }
}
