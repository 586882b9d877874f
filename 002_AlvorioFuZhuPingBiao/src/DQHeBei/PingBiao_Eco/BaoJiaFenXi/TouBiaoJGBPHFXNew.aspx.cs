/*
 * Handles the page's percentage deviation request by reading the ratio from the posted JSON row,
 * passing it with the inherited BiaoDuanGuid to the DQHeBei business layer, and returning that
 * string result unchanged.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.Json;

namespace Alvorio.FuZhu.PingBiao.DQHeBei.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi.BidGroupPriceHeightAnalysis
    {
        #region 百分数偏离值计算
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            string rValue = "", m_encrypt = "";
            DataRow dr = (DataRow)JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // Convert.ToDecimal parses with the current culture, so a non-numeric value throws
                // FormatException, which reaches the caller through the catch.
                decimal m_BphCuoShiBJRatio = Convert.ToDecimal(dr["BphCuoShiBJRatio"].ToString());

                m_encrypt = new Alvorio.FuZhu.PingBiao.DQHeBei.Bizlogic2.DB_PingBiao_Tb_QingDanItem_DQHeBei().GetBphCuoShiCalcuate(BiaoDuanGuid, m_BphCuoShiBJRatio);


                rValue = m_encrypt;
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return rValue;
        }
        #endregion
    }
}
