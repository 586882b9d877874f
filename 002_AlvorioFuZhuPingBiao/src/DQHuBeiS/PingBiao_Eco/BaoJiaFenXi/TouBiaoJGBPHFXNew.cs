/*
 * Overrides the base analysis page's deviation-total step for the HuBei build. It passes the
 * ScoreCuoShiBJRatio_Hid value from the posted JSON, with this analysis's BaoJiaFenXiId, to
 * DB_PingBiao_Tb_QingDanItem_HuBei.GetBphCuoShiCalcuate and returns that method's string total.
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
using Alvorio.FuZhu.PingBiao.DQHuBeiS.Bizlogic2;


namespace Alvorio.FuZhu.PingBiao.DQHuBeiS.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : BidGroupPriceHeightAnalysis
    {

          #region 报价得分匹配

        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            DataRow JsonDR = (DataRow)JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                decimal BphCuoShiBJRatio = Convert.ToDecimal(JsonDR["ScoreCuoShiBJRatio_Hid"].ToString());
                
                // BaoJiaFenXiId fills the section-id parameter, so the ratio and the total are
                // stored as extension values under this id.
                return  new DB_PingBiao_Tb_QingDanItem_HuBei().GetBphCuoShiCalcuate(this.BaoJiaFenXiId, BphCuoShiBJRatio);  
	       }
            catch (Exception es)
            {
                throw es;
            }
        }
	
        #endregion
		
		
	}
}
