/*
 * Overrides the price-deviation button handler for this region. It parses the JSON request into a
 * DataRow, reads the ratio, and returns the result of the region's GetBphCuoShiCalcuate.
 */
using Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi;
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.Core;
using Alvorio.FuZhu.PingBiao.DQNeiMengS.Bizlogic2;

namespace Alvorio.FuZhu.PingBiao.DQNeiMengS.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : BidGroupPriceHeightAnalysis
    {
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            string strReturn;

            DataRow dr = JsonHelper.JsonToDataRow(JsonObject);

            #region 业务逻辑返回值

            try
            {
                // If the BphCuoShiBJRatio field is missing or not numeric, an exception is thrown
                // and then rethrown. The section guid passed on comes from a resource string, not
                // from the request.
                decimal BphCuoShiBJRatio = Convert.ToDecimal(dr["BphCuoShiBJRatio"].ToString());
                
                //价格偏离错误检测
                strReturn = new DQNeiMengS.Bizlogic2.DB_PingBiao_Tb_QingDanItem_NeiMeng().GetBphCuoShiCalcuate(ResourceLookup.ResourceStrings.MxyffIRKp(8974), BphCuoShiBJRatio);

            #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strReturn;
        }
    }
}
