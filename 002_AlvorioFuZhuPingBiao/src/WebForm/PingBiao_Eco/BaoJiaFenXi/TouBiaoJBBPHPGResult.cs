/*
 * Reads stored values through DB_PingBiao_Tb_QingDanItem and writes one back, creating a new data
 * object on every call and keeping no fields of its own. GetBphBJPrice fetches two separate values
 * and returns their decimal sum as text. SetBphBJRatio stores a ratio taken from the JSON row, and
 * GetBphBJRatio reads it through the matching Get data method. The other methods ignore the JSON
 * and pass only their ResourceLookup.ResourceStrings argument.
 */
using System;
using System.Data;
using System.Reflection;
using Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS;
using Alvorio.FuZhu.PingBiao.Core.Json;

namespace Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJBBPHPGResult : Core.IFactory.IFactoryBase
    {
        public object GetObjectByJson(string JsonObject)
        {
            // Resolves through the base factory using this class's full type name; FullName then
            // picks the regional subclass derived from it, or this class when the region has none.
            object obj = this.GetObjectByJsonBase(JsonObject, MethodBase.GetCurrentMethod().DeclaringType.FullName);
            return obj;
        }

        /// <summary>
        /// 获取标段总高度比例
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string GetBphBJTotalHeightPercent(string JsonObject)
        {
            try
            {
                // Uses the same data method as TouBiaoJGBPHParam.GetBphBJTotalHeightPercent, each
                // with its own resource-supplied argument.
                string str = new DB_PingBiao_Tb_QingDanItem().GetBphBJTotalHeightPercent(ResourceLookup.ResourceStrings.MxyffIRKp(0));
                return str;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 计算标段总价
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string GetBphBJPrice(string JsonObject)
        {
            string StrBJDanJia;
            decimal num;
            string StrBJZongJia;
            try
            {
                // Both parts come back as strings and are parsed with the current culture; a null
                // or non-numeric result from either call throws before any total is returned.
                string StrBDZongJia = new DB_PingBiao_Tb_QingDanItem().GetBphCuoShiBJ(ResourceLookup.ResourceStrings.MxyffIRKp(12));
                StrBJDanJia = new DB_PingBiao_Tb_QingDanItem().GetBphFenBuBJ(ResourceLookup.ResourceStrings.MxyffIRKp(24));
                // Example under a culture with '.' as the decimal separator: "1200.50" and "300"
                // parse to 1200.50m and 300m and sum to 1500.50m, and decimal.ToString keeps the
                // scale, so the result is "1500.50".
                num = (Convert.ToDecimal(StrBDZongJia.ToString())) + (Convert.ToDecimal(StrBJDanJia.ToString()));
                StrBJZongJia = num.ToString();
                return StrBJZongJia;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 保存参照比例系数
        /// </summary>
        /// <param name="JsonObject"></param>
        public virtual void SetBphBJRatio(string JsonObject)
        {
            string ratio;

            try
            {
                DataRow row = (DataRow)JsonHelper.JsonToDataRow(JsonObject);
                // The ratio is passed on as the cell's raw text with no numeric conversion, unlike
                // TouBiaoJGBPHParam.SetBphBJTotalHeightPercent, which converts to decimal first; a
                // DBNull cell is passed on as an empty string.
                ratio = row[ResourceLookup.ResourceStrings.MxyffIRKp(36)].ToString();
                new DB_PingBiao_Tb_QingDanItem().SetBphBJCompareRatio(ResourceLookup.ResourceStrings.MxyffIRKp(52), ratio);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取保存的参照比例系数
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string GetBphBJRatio(string JsonObject)
        {
            try
            {
                string ratio = new DB_PingBiao_Tb_QingDanItem().GetBphBJCompareRatio(ResourceLookup.ResourceStrings.MxyffIRKp(64));
                return ratio;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
