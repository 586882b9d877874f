/*
 * Computes and stores a quote-deviation value for one bid section. The method saves the given
 * ratio, reads two totals from a provider-specific query, and subtracts amounts from a second
 * query filtered two ways. It then stores and returns the first total when its relative gap from
 * the second exceeds the ratio, and otherwise 0.
 */
using System;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using System.Data;
using System.Data.OleDb;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.DB;
using Alvorio.FuZhu.PingBiao.Core.Global;
using DBCommon = Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;

namespace Alvorio.FuZhu.PingBiao.DQGuangDong.Bizlogic2
{
    public class DB_PingBiao_Tb_QingDanItem_GuangDong
    {
        /// <summary>
        /// Runs the SQL queries that return DataViews.
        /// </summary>
        DBOperateBase dd = new DBOperateBase();
        /// <summary>
        /// Writes the section's extended values: the ratio and the computed deviation.
        /// </summary>
        DB_PingBiao_BiaoDuan biaoDuanDb = new DB_PingBiao_BiaoDuan();

        /// <summary>
        /// 计算定额话标段汇总中的报价偏差值
        /// </summary>
        /// <param name="BiaoDuanGuid">标段的guid</param>
        /// <param name="BphCuoShiBJRatio">存疑标界值</param>
        /// <returns>返回计算后值</returns>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid,decimal BphCuoShiBJRatio)
        {

            try
            {


                // The ratio is saved before any query runs, so it stays stored even if a later
                // step throws.
                biaoDuanDb.SetBiaoDuanExtValue(BiaoDuanGuid, "报价偏差系数(Bphpcxs)", BphCuoShiBJRatio.ToString());

                // The guid is concatenated into SQL text, so its quotes are doubled first.
                string guid = EscapeSqlValue(BiaoDuanGuid);
                string sql = "";

                if (GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    sql = ResourceLookup.ResourceStrings.MxyffIRKp(35360) + guid + ResourceLookup.ResourceStrings.MxyffIRKp(36150);
                }
                else if (GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    sql = ResourceLookup.ResourceStrings.MxyffIRKp(36156) + guid + ResourceLookup.ResourceStrings.MxyffIRKp(36946);
                }


                DataView dv = dd.ExecuteDataView(sql);

                decimal dbSGTYSPrice = 0;
                if (dv.Count > 0 && dv[0][0].ToString() != "")
                {
                    dbSGTYSPrice = Convert.ToDecimal(dv[0][0].ToString());
                }

                // Starting at 1 rather than 0 keeps the divisor nonzero when the query returns no
                // value.
                decimal dbBJPricewithoutTax = 1;
                if (dv.Count > 0 && dv[0][1].ToString() != "")
                {
                    dbBJPricewithoutTax = Convert.ToDecimal(dv[0][1].ToString());
                }

                if (GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    sql = ResourceLookup.ResourceStrings.MxyffIRKp(36952) + guid + ResourceLookup.ResourceStrings.MxyffIRKp(37118);
                }
                else if (GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    sql = ResourceLookup.ResourceStrings.MxyffIRKp(37208) + guid + ResourceLookup.ResourceStrings.MxyffIRKp(37374);
                }

                DataView dvYuSuan = dd.ExecuteDataView(sql);

                // The same result set is filtered twice, and only the first matching row's first
                // column is subtracted each time.
                dvYuSuan.RowFilter = ResourceLookup.ResourceStrings.MxyffIRKp(37464);
                if (dvYuSuan.Count > 0 && dvYuSuan[0][0].ToString() != "")
                {
                    dbSGTYSPrice = dbSGTYSPrice - Convert.ToDecimal(dvYuSuan[0][0].ToString());
                }

                dvYuSuan.RowFilter = ResourceLookup.ResourceStrings.MxyffIRKp(37506);
                if (dvYuSuan.Count > 0 && dvYuSuan[0][0].ToString() != "")
                {
                    dbBJPricewithoutTax = dbBJPricewithoutTax - Convert.ToDecimal(dvYuSuan[0][0].ToString());
                }

                decimal dbBphPianCha = 0;
                // Example: totals 90 and 100 with ratio 0.05 give |100-90|/100 = 0.1 > 0.05, so
                // the result is 90; with ratio 0.15 it is 0.
                bool re = Math.Abs(dbBJPricewithoutTax - dbSGTYSPrice) / dbBJPricewithoutTax > BphCuoShiBJRatio;
                if (re)
                {
                    dbBphPianCha = dbBphPianCha + dbSGTYSPrice;
                }

                // Stored as text, matching what is returned.
                biaoDuanDb.SetBiaoDuanExtValue(BiaoDuanGuid, "报价偏差值", dbBphPianCha.ToString());

                return dbBphPianCha.ToString();

            } catch (Exception ex)

            {
                throw ex;
            }
        }

        /// <summary>
        /// Doubles each single quote for use inside a quoted SQL literal; null passes through as
        /// null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
