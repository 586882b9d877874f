/*
 * Handles the Guizhou price-deviation button. The override unpacks the ratio, which arrives as a
 * serialized DataRow, and passes it with the inherited BiaoDuanGuid to the Guizhou data-access
 * calculation, returning that string unchanged.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi;

namespace Alvorio.FuZhu.PingBiao.DQGuiZhouS.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : BidGroupPriceHeightAnalysis
    {
        #region step3 新增方法

        /// <summary>
        /// 按偏浮超差计算报价偏差
        /// </summary>
        /// <param name="JsonObject">json兑现DataRow序列化:技术标评审的偏浮超差%</param>
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            try
            {
                string result = "";

                DataRow dr = Core.Json.JsonHelper.JsonToDataRow(JsonObject);

                // The JSON must carry a BphCuoShiBJRatio field. A missing column or non-numeric
                // text throws, and the catch rethrows it to the caller.
                decimal BphCuoShiBJRatio = Convert.ToDecimal(dr["BphCuoShiBJRatio"].ToString());//偏浮超差%数字

                result = new Alvorio.FuZhu.PingBiao.DQGuiZhouS.Bizlogic2.DB_PingBiao_Tb_QingDanItem_GuiZhou().GetBphCuoShiCalcuate(BiaoDuanGuid, BphCuoShiBJRatio);

                return result;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        #endregion
    }
}
