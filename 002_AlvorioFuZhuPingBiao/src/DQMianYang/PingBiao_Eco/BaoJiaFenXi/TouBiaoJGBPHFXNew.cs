/*
 * Supplies two steps of the base analysis page for the MianYang build, each delegating to
 * DB_PingBiao_Tb_QingDanItem_MianYang with this analysis's BaoJiaFenXiId. GetBphFenBuList returns
 * that class's comparison view as is. BtnBphFenBuCalcuate parses a ratio from the JSON field
 * ScoreBJRatio_Hid, passes it on, and returns the string result.
 */
using System;
using System.Data;

using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.Global;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.MiveTro.Bizlogic2;
using Alvorio.FuZhu.PingBiao.Core.Json;
using System.Data.SQLite;
using Alvorio.FuZhu.PingBiao.Core;
using Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi;


namespace Alvorio.FuZhu.PingBiao.DQMianYang.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : BidGroupPriceHeightAnalysis
    {	
		
		#region 报价得分匹配

        /// <summary>
        /// 获取报价得分匹配信息
        /// </summary>
        public override DataView GetBphFenBuList(string JsonObject)
        {
            try
            {
                return new DB_PingBiao_Tb_QingDanItem_MianYang().GetQingDanCompareByBD(this.BaoJiaFenXiId);
            }
            catch (Exception es)
            {
                throw es;
            }
        }
        public override string BtnBphFenBuCalcuate(string JsonObject)
        {
            // JSON parsing sits outside the try, so its failures reach the caller without passing
            // through the catch.
            DataRow JsonDR = (DataRow)JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // An absent or non-numeric ScoreBJRatio_Hid throws here, before the data class is
                // created.
                decimal BphFenBBJRatio = Convert.ToDecimal(JsonDR["ScoreBJRatio_Hid"].ToString());
                
                    return new DB_PingBiao_Tb_QingDanItem_MianYang().GetBphFenBuCalcuate(this.BaoJiaFenXiId, BphFenBBJRatio);
         
            }
            catch (Exception es)
            {
                throw es;
            }
        }
	#endregion


	}
}
