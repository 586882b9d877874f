using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.DQAnHuiS.Bizlogic2;

namespace Alvorio.FuZhu.PingBiao.DQAnHuiS.PingBiao_Eco.BaoJiaFenXi
{
    /// <summary>
    /// AnHui override of the batch measure-cost calculation. It reads the threshold from the JSON
    /// and hands it to the AnHui data layer with the requested section GUID.
    /// </summary>
    public class TouBiaoJGBPHFXNew : WebForm.PingBiao_Eco.BaoJiaFenXi.BidGroupPriceHeightAnalysis
    {
        //计算
        #region 进度管理之报价分析-投标均价百分百分析-批量百分百分析-开始计算
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            string result;

            DataRow aDataRow = JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // BphCompareRatio must be present and parse as a decimal, otherwise the exception
                // propagates to the caller.
                decimal bphCompareRatio = Convert.ToDecimal(aDataRow["BphCompareRatio"].ToString());

                result = new DB_PingBiao_Tb_QingDanItem_AnHui().GetBphCuoShiCalcuate(BiaoDuanGuid, bphCompareRatio);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }
        #endregion
    }
}
