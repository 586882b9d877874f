/*
 * Overrides the inherited calculation handler. It reads BphCuoShiBJRatio from the JSON-encoded row
 * and passes it, with the inherited ID, to the JiangSu query class. The string that class returns
 * is passed straight back to the caller.
 */
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.DB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.Global;
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.DQJiangSu.Bizlogic2;
using System;
using System.Data;

namespace Alvorio.FuZhu.PingBiao.DQJiangSu.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi.BidGroupPriceHeightAnalysis
    {
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            string result11 = "";
            DataRow dr = (DataRow)JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // The ratio is parsed from the cell's string form, so a missing column or
                // non-numeric text throws here, and the catch rethrows it to the caller.
                decimal BphCuoShiBJRatio = Convert.ToDecimal(dr["BphCuoShiBJRatio"].ToString());
                result11 = new DB_PingBiao_Tb_QingDanItem_JiangSu().GetBphCuoShiCalcuate(ID, BphCuoShiBJRatio);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result11;
        }
    }
}
