/*
 * Computes a bid section's price deviation against a ratio threshold and stores both the ratio and
 * the result as extension values of that section. GetBphCuoShiCalcuate first saves the ratio, so
 * it is kept even if a later step throws. It then runs a header query and a detail query, each
 * chosen by database type, and subtracts two filtered detail values from the header values. It
 * writes BphCuoShiBJ as the result only when its relative gap from FuZhuFenQuanJi exceeds the
 * ratio; otherwise the result is 0.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.DQHeBei.Bizlogic2;
using DBHelper = Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using DBCommon = Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
namespace Alvorio.FuZhu.PingBiao.DQHeBei.Bizlogic2
{
    public class DB_PingBiao_Tb_QingDanItem_DQHeBei
    {
        private DBHelper.DBOperateBase m_db = new DBHelper.DBOperateBase();
        private DB_PingBiao_BiaoDuan m_BiaoDuanDal = new DB_PingBiao_BiaoDuan();

        #region step3 新增方法

        /// <summary>
        /// 按偏浮超差计算标段报价偏差，结果写入标段扩展值
        /// </summary>
        /// <param name="BiaoDuanGuid">标段GUID</param>
        /// <param name="BphCuoShiBJRatio">偏浮超差（技术标评审）</param>
        /// <returns>计算结果</returns>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            try
            {
                //设置标段的当前偏浮超差BphCuoShiBJRatio入库
                m_BiaoDuanDal.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiBJRatio", BphCuoShiBJRatio.ToString());

                // Quotes are doubled once here, and the escaped value is reused in all four query
                // strings.
                string safeBiaoDuanGuid = EscapeSqlValue(BiaoDuanGuid);
                string sql = "";
                if (Core.Global.GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    sql = string.Concat(ResourceLookup.ResourceStrings.MxyffIRKp(28548), safeBiaoDuanGuid, ResourceLookup.ResourceStrings.MxyffIRKp(29338));
                }
                else if (Core.Global.GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    sql = string.Concat(ResourceLookup.ResourceStrings.MxyffIRKp(29344), safeBiaoDuanGuid, ResourceLookup.ResourceStrings.MxyffIRKp(30134));
                }
                DataView dvHeader = m_db.ExecuteDataView(sql);

                // With no rows or an empty first column, BphCuoShiBJ stays 0 and FuZhuFenQuanJi
                // stays 1. The divisor below is therefore 1 unless the detail subtraction changes
                // it.
                decimal BphCuoShiBJ = 0;
                if (dvHeader.Count != 0 && dvHeader[0][0].ToString() != "")
                {
                    BphCuoShiBJ = Convert.ToDecimal(dvHeader[0][0].ToString());
                }
                decimal FuZhuFenQuanJi = 1;
                if (dvHeader.Count != 0 && dvHeader[0][1].ToString() != "")
                {
                    FuZhuFenQuanJi = Convert.ToDecimal(dvHeader[0][1].ToString());
                }

                if (Core.Global.GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    sql = string.Concat(ResourceLookup.ResourceStrings.MxyffIRKp(30140), safeBiaoDuanGuid, ResourceLookup.ResourceStrings.MxyffIRKp(30306));
                }
                else if (Core.Global.GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    sql = string.Concat(ResourceLookup.ResourceStrings.MxyffIRKp(30382), safeBiaoDuanGuid, ResourceLookup.ResourceStrings.MxyffIRKp(30548));
                }
                DataView dvDetail = m_db.ExecuteDataView(sql);

                // RowFilter must be set before Count and the first row are read. Only the first
                // matching row's first column is used, and the second filter replaces this one.
                dvDetail.RowFilter = ResourceLookup.ResourceStrings.MxyffIRKp(30624);
                if (dvDetail.Count != 0 && dvDetail[0][0].ToString() != "")
                {
                    BphCuoShiBJ -= Convert.ToDecimal(dvDetail[0][0].ToString());
                }
                dvDetail.RowFilter = ResourceLookup.ResourceStrings.MxyffIRKp(30666);
                if (dvDetail.Count != 0 && dvDetail[0][0].ToString() != "")
                {
                    FuZhuFenQuanJi -= Convert.ToDecimal(dvDetail[0][0].ToString());
                }

                decimal result = 0;
                // Example: BphCuoShiBJ 110, FuZhuFenQuanJi 100 and ratio 0.05 give |100-110|/100 =
                // 0.1 > 0.05, so the result is 110. A gap exactly equal to the ratio yields 0, and
                // a zero FuZhuFenQuanJi throws DivideByZeroException, which the catch rethrows.
                if (Math.Abs(FuZhuFenQuanJi - BphCuoShiBJ) / FuZhuFenQuanJi > BphCuoShiBJRatio)
                {
                    result += BphCuoShiBJ;
                }
                m_BiaoDuanDal.SetBiaoDuanExtValue(BiaoDuanGuid, ResourceLookup.ResourceStrings.MxyffIRKp(30706), result.ToString());

                return result.ToString();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Doubles each single quote; null input returns null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
