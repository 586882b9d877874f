/*
 * Overrides the base analysis page's deviation-total step for the HeNan build. It reads a ratio
 * from the posted JSON and hands it, with this analysis's BaoJiaFenXiId, to the HeNan bill-item
 * data class, returning that class's string result unchanged.
 */
using System;
using System.Data;

using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.Global;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.Json;
using System.Data.SQLite;
using Alvorio.FuZhu.PingBiao.Core;
using Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi;
using Alvorio.FuZhu.PingBiao.DQHeNanS.Bizlogic2;


namespace Alvorio.FuZhu.PingBiao.DQHeNanS.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : BidGroupPriceHeightAnalysis
    {

         #region 报价得分匹配

        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            DataRow JsonDR = (DataRow)JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // An absent or non-numeric ScoreCuoShiBJRatio_Hid makes this throw before the data
                // class is created, and the catch passes the exception up.
                decimal BphCuoShiBJRatio = Convert.ToDecimal(JsonDR["ScoreCuoShiBJRatio_Hid"].ToString());

                return  new DB_PingBiao_Tb_QingDanItem_HeNan().GetBphCuoShiCalcuate(this.BaoJiaFenXiId, BphCuoShiBJRatio);
	            }
            catch (Exception es)
            {
                throw es;
            }
		}
        #endregion


	}
}
