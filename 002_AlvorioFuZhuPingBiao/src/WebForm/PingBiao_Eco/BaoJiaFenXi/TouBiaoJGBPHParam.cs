/*
 * Returns values from DB_PingBiao_Tb_QingDanItem, and saves one: the two priced parts, their
 * ratios and the total height percent. Every method builds a new data object and the class keeps
 * no state, so calls can run in any order. Only SetBphBJTotalHeightPercent reads JsonObject. The
 * getters depend only on their resource-supplied argument. The two part getters use the same data
 * methods whose results TouBiaoJBBPHPGResult.GetBphBJPrice adds together.
 */
using System;
using System.Data;
using System.Reflection;
using Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS;
using Alvorio.FuZhu.PingBiao.Core.Json;

namespace Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi
{
    public class TouBiaoJGBPHParam : Core.IFactory.IFactoryBase
    {
        public object GetObjectByJson(string JsonObject)
        {
            // DeclaringType is TouBiaoJGBPHParam even when this runs on a derived instance,
            // because GetCurrentMethod reports the method actually executing, and this method is
            // not virtual.
            object obj = GetObjectByJsonBase(JsonObject, MethodBase.GetCurrentMethod().DeclaringType.FullName);
            return obj;
        }

        /// <summary>
        /// 获取措施项报价
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string GetBphCuoShiCalcuate(string JsonObject)
        {
            try
            {
                // Reads the stored value through GetBphCuoShiBJ, one of the two values that
                // GetBphBJPrice in TouBiaoJBBPHPGResult sums; no coefficient is applied here,
                // unlike BidGroupPriceHeightAnalysis.BtnBphCuoShiCalcuate.
                string strRet = new DB_PingBiao_Tb_QingDanItem().GetBphCuoShiBJ(ResourceLookup.ResourceStrings.MxyffIRKp(250));
                return strRet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 获取措施项比例
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string GetBphCuoShiRatio(string JsonObject)
        {
            try
            {
                string ratio = new DB_PingBiao_Tb_QingDanItem().GetBphCuoShiRatio(ResourceLookup.ResourceStrings.MxyffIRKp(262));
                return ratio;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 获取分部报价
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string GetBphFenBuCalcuate(string JsonObject)
        {
            try
            {
                // Likewise reads GetBphFenBuBJ, the other value that GetBphBJPrice adds.
                string strRet = new DB_PingBiao_Tb_QingDanItem().GetBphFenBuBJ(ResourceLookup.ResourceStrings.MxyffIRKp(274));
                return strRet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 获取分部比例系数
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string GetBphFenBuRatio(string JsonObject)
        {
            try
            {
                string ratio = new DB_PingBiao_Tb_QingDanItem().GetBphFenBuRatio(ResourceLookup.ResourceStrings.MxyffIRKp(286));
                return ratio;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 获取标段总高
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string GetBphBJTotalHeightPercent(string JsonObject)
        {
            try
            {
                string retString = new DB_PingBiao_Tb_QingDanItem().GetBphBJTotalHeightPercent(ResourceLookup.ResourceStrings.MxyffIRKp(298));
                return retString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 保存标段总高
        /// </summary>
        /// <param name="JsonObject"></param>
        public virtual void SetBphBJTotalHeightPercent(string JsonObject)
        {
            // The JSON becomes a row before the try, so a parse or cast failure propagates without
            // passing through the catch.
            DataRow row = (DataRow)JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // The percent must parse as a decimal in the current culture, so "85.5" gives
                // 85.5m; an empty or DBNull cell throws FormatException, and the data class is
                // never called, so nothing is saved.
                decimal totalRatio = Convert.ToDecimal(row[ResourceLookup.ResourceStrings.MxyffIRKp(310)].ToString());
                new DB_PingBiao_Tb_QingDanItem().SetBphBJTotalHeightPercent(ResourceLookup.ResourceStrings.MxyffIRKp(360), totalRatio);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

}
