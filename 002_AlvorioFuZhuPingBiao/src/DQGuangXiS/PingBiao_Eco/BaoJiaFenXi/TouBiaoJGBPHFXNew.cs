/*
 * Parses the JSON request into a DataRow, reads one field from it as a decimal ratio, and passes
 * that ratio to the GuangXi list-item data class, returning the string it produces. The three
 * static helpers repeat the same parse, field lookup and decimal conversion on values passed as
 * object.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.Json;
using Alvorio.FuZhu.PingBiao.DQGuangXiS.Bizlogic2;

namespace Alvorio.FuZhu.PingBiao.DQGuangXiS.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHFXNew : WebForm.PingBiao_Eco.BaoJiaFenXi.BidGroupPriceHeightAnalysis
    {
        public override string BtnBphCuoShiCalcuate(string JsonObject)
        {
            string result;

            try
            {
                DataRow dataRow = JsonHelper.JsonToDataRow(JsonObject);
                // The field is converted through its string form, so a missing column, a null
                // value or non-numeric text throws before the data class is called.
                decimal BphCuoShiBJRatio = Convert.ToDecimal(dataRow[ResourceLookup.ResourceStrings.MxyffIRKp(33008)].ToString());
                result = new DB_PingBiao_Tb_QingDanItem_GuangXi().GetBphCuoShiCalcuate(ResourceLookup.ResourceStrings.MxyffIRKp(33044), BphCuoShiBJRatio);
            }
            catch (Exception ex)
            {
                // Any failure from parsing, lookup or the calculation is rethrown to the caller
                // rather than turned into a result string.
                throw ex;
            }

            return result;
        }

        internal static object ParseJsonRow5(object o)
        {
            return JsonHelper.JsonToDataRow((string)o);
        }

        internal static object GetRowValue2(object o, object @as)
        {
            return ((DataRow)o)[(string)@as];
        }

        internal static decimal ParseDecimal(object o)
        {
            // A non-string argument fails the cast with InvalidCastException before any conversion
            // is tried.
            return Convert.ToDecimal((string)o);
        }
    }
}
