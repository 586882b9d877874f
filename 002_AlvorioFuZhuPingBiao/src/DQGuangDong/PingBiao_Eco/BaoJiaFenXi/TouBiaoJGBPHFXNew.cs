/*
 * Handles the price-deviation measure calculation for a bid group. It turns the posted JSON into a
 * DataRow and reads a ratio from one column. It passes that ratio and a fixed resource key to the
 * Guangdong query class and returns that class's string unchanged.
 */
using System;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.DB;
using Alvorio.FuZhu.PingBiao.Core.Json;

namespace Alvorio.FuZhu.PingBiao.DQGuangDong.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew: Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi.BidGroupPriceHeightAnalysis
    {
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            DataRow dr = (System.Data.DataRow)JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                   // Convert.ToDecimal on the column text throws FormatException when the text is
                   // empty or not numeric, so a blank ratio field fails here before any query
                   // runs.
                   decimal BphCuoShiBHRatio = Convert.ToDecimal(dr[ResourceLookup.ResourceStrings.MxyffIRKp(35276)].ToString());
                   string strHasValue = new Alvorio.FuZhu.PingBiao.DQGuangDong.Bizlogic2.DB_PingBiao_Tb_QingDanItem_GuangDong().GetBphCuoShiCalcuate(ResourceLookup.ResourceStrings.MxyffIRKp(35312), BphCuoShiBHRatio);
                       return strHasValue;
                }
                catch (Exception ck) { throw ck; }
            
        }
    }
}
