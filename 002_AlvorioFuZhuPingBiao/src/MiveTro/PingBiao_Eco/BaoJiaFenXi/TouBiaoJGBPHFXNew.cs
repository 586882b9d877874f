/*
 * Serves the section list and the batch calculation. Both pass the inherited BiaoDuanGuid to the
 * GuangAn data class. Only the calculation reads the JSON, and only to take its threshold.
 */
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.MiveTro.Bizlogic2;
using Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi;
using System;
using System.Data;

namespace Alvorio.FuZhu.PingBiao.MiveTro.PingBiao_Eco.BaoJiaFenXi
{
    /// <summary>
    /// GuangAn override of the section list and batch calculation. Both query with the requested
    /// section GUID.
    /// </summary>
    public class TouBiaoJGBPHFXNew : BidGroupPriceHeightAnalysis
    {
        // Methods
        #region 进度管理之报价分析-投标均价百分百分析-批量百分百分析-获取标段 2
        public override DataView GetBphFenBuList(string JsonObject)
        {
            try
            {
                // JsonObject is ignored. The DataView from GetQingDanCompareByBD is returned as it
                // is.
                return new DB_PingBiao_Tb_QingDanItem_GuangAn().GetQingDanCompareByBD(BiaoDuanGuid);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
        #endregion

        #region 进度管理之报价分析-投标均价百分百分析-批量百分百分析-开始计算 2
        public override string BtnBphFenBuCalcuate(string JsonObject)
        {
            // The JSON is turned into a DataRow so the threshold can be read by column name.
            DataRow row = JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // This throws if the row has no BphCompareRatio column. A blank or null value
                // becomes an empty string, and the conversion of that also throws.
                decimal bphCompareRatio = Convert.ToDecimal(row["BphCompareRatio"].ToString());
                // The threshold and section GUID go straight to GetBphFenBuCalcuate, and its
                // string is returned unchanged.
                return new DB_PingBiao_Tb_QingDanItem_GuangAn().GetBphFenBuCalcuate(BiaoDuanGuid, bphCompareRatio);
            }
            catch (Exception exception2)
            {
                throw exception2;
            }
        }
        #endregion
    }
}
