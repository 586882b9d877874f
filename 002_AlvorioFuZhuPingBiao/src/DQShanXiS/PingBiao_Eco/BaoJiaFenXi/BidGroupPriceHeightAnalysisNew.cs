/*
 * Overrides the inherited BtnBphCuoShiCalcuate so that the decimal coefficient read from the JSON
 * row goes to DB_PingBiao_Tb_QingDanItem_ShanXi rather than DB_PingBiao_Tb_QingDanItem, with its
 * own ResourceLookup.ResourceStrings keys for the field and the data argument; every other method
 * is inherited from BidGroupPriceHeightAnalysis unchanged.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS;
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi;
using Alvorio.FuZhu.PingBiao.DQShanXiS.Bizlogic2;

namespace Alvorio.FuZhu.PingBiao.DQShanXiS.PingBiao_Eco.BaoJiaFenXi
{
    public class BidGroupPriceHeightAnalysisNew : BidGroupPriceHeightAnalysis
    {
        /// <summary>
        /// 计算措施项估价
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            string strRet = "";
            DataRow row = (DataRow)JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // A missing column, an empty or DBNull cell, or text that does not parse as a
                // decimal in the current culture throws here, before the data class is created.
                decimal XiShu = Convert.ToDecimal(row[ResourceLookup.ResourceStrings.MxyffIRKp(372)].ToString());
                strRet = new DB_PingBiao_Tb_QingDanItem_ShanXi().GetBphCuoShiCalcuate(ResourceLookup.ResourceStrings.MxyffIRKp(408), XiShu);
                return strRet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
