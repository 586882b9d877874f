/*
 * Exposes JSON-driven entry points, and each one makes a single call on a newly created
 * DB_PingBiao_Tb_QingDanItem and returns what that call gives back. The two Btn methods first turn
 * the JSON into a DataRow and read a decimal coefficient from it. The other data methods pass only
 * a string taken from ResourceLookup.ResourceStrings. The class holds no fields, so calls share no
 * state and need no order. GetObjectByJson is the factory entry, and the remaining methods are
 * virtual so that a subclass such as BidGroupPriceHeightAnalysisNew can swap the data source for
 * one of them.
 */
using System;
using System.Data;
using System.Reflection;
using Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS;
using Alvorio.FuZhu.PingBiao.Core.Json;

namespace Alvorio.FuZhu.PingBiao.WebForm.PingBiao_Eco.BaoJiaFenXi
{
    public class BidGroupPriceHeightAnalysis : Core.IFactory.IFactoryBase
    {
        public object GetObjectByJson(string JsonObject)
        {
            // Resolves by the declaring type's name; FullName then picks the regional subclass
            // derived from it, or this class when the region has none.
            object obj = GetObjectByJsonBase(JsonObject, MethodBase.GetCurrentMethod().DeclaringType.FullName);
            return obj;
        }


        /// <summary>
        /// 计算措施项估价
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string BtnBphCuoShiCalcuate(string JsonObject)
        {
            string strRet = "";
            DataRow row = (DataRow)JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // Convert.ToDecimal parses the cell's text with the current culture, so "1.05"
                // gives 1.05m. A DBNull cell becomes an empty string and throws FormatException,
                // as does text like "abc".
                decimal XiShu = Convert.ToDecimal(row[ResourceLookup.ResourceStrings.MxyffIRKp(76)].ToString());
                // The coefficient goes to the data class unchanged, and the result comes back
                // already formatted as a string; BidGroupPriceHeightAnalysisNew replaces this call
                // with DB_PingBiao_Tb_QingDanItem_ShanXi.
                strRet = new DB_PingBiao_Tb_QingDanItem().GetBphCuoShiCalcuate(ResourceLookup.ResourceStrings.MxyffIRKp(112), XiShu);
                return strRet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 获取措施项系数
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string GetBphCuoShiRatio(string JsonObject)
        {
            try
            {
                // The result depends only on the resource-supplied argument, not on JsonObject.
                string ratio = new DB_PingBiao_Tb_QingDanItem().GetBphCuoShiRatio(ResourceLookup.ResourceStrings.MxyffIRKp(124));
                return ratio;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 获取标段清单对比列表
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual DataView GetBphFenBuList(string JsonObject)
        {
            try
            {
                // Apart from the factory entry, this is the only method here that does not return
                // text: callers get a DataView of rows to bind or iterate.
                DataView dt = new DB_PingBiao_Tb_QingDanItem().GetQingDanCompareByBD(ResourceLookup.ResourceStrings.MxyffIRKp(136));
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 计算分部估价
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string BtnBphFenBuCalcuate(string JsonObject)
        {
            string strRet = "";
            DataRow row = (DataRow)JsonHelper.JsonToDataRow(JsonObject);
            try
            {
                // Follows the same steps as BtnBphCuoShiCalcuate, but the coefficient comes from a
                // different field and goes to GetBphFenBuCalcuate, with the same parse failures.
                decimal XiShu = Convert.ToDecimal(row[ResourceLookup.ResourceStrings.MxyffIRKp(148)].ToString());
                strRet = new DB_PingBiao_Tb_QingDanItem().GetBphFenBuCalcuate(ResourceLookup.ResourceStrings.MxyffIRKp(182), XiShu);
                return strRet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 获取分部系数
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string GetBphFenBuRatio(string JsonObject)
        {
            try
            {
                string ratio = new DB_PingBiao_Tb_QingDanItem().GetBphFenBuRatio(ResourceLookup.ResourceStrings.MxyffIRKp(194));
                return ratio;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 校验表是否存在
        /// </summary>
        /// <param name="JsonObject"></param>
        /// <returns></returns>
        public virtual string TableCheck(string JsonObject)
        {
            try
            {
                // The existence check runs in the data class, and its answer comes back as a
                // string rather than a bool.
                string retString = new DB_PingBiao_Tb_QingDanItem().CheckTableExist(ResourceLookup.ResourceStrings.MxyffIRKp(206));
                return retString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
