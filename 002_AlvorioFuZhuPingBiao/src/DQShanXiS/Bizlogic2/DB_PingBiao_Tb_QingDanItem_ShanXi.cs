/*
 * Computes a deviation result for one bid section and stores it. The method first saves the given
 * ratio on the section. It then uses the global database type (Access 2007 or SQLite) to choose
 * SQL that loads two base values, B1 and B2, and an item list whose filtered values are subtracted
 * from them. If the relative gap exceeds the ratio, the result is B1, otherwise 0, and it is saved
 * and returned as text.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core.Global;

namespace Alvorio.FuZhu.PingBiao.DQShanXiS.Bizlogic2
{
    public class DB_PingBiao_Tb_QingDanItem_ShanXi
    {
        /// <summary>
        /// 报标点数据库函数
        /// </summary>
        Alvorio.FuZhu.PingBiao.Core.DB.DBHelper.DBOperateBase dbBase = new Alvorio.FuZhu.PingBiao.Core.DB.DBHelper.DBOperateBase();
        /// <summary>
        /// 报标段数据库操作
        /// </summary>
        Alvorio.FuZhu.PingBiao.Core.BaseDB.DB_PingBiao_BiaoDuan dbBiaoDuan = new Alvorio.FuZhu.PingBiao.Core.BaseDB.DB_PingBiao_BiaoDuan();
        /// <summary>
        /// 获取报价偏离计算方法
        /// </summary>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            try
            {
                string strSql = "";   //Sql语句
                DataView dv,
                    dvItems;
                // B2 defaults to 1 so an empty first query still leaves a non-zero divisor.
                decimal B1 = 0, B2 = 1;

                // Runs before any query, so the ratio stays stored even if a later step throws.
                dbBiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiBJRatio", BphCuoShiBJRatio.ToString());

                // Doubles single quotes because the GUID is concatenated into the SQL text.
                string safeGuid = BiaoDuanGuid == null ? null : BiaoDuanGuid.Replace("'", "''");

                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    strSql = ResourceLookup.ResourceStrings.MxyffIRKp(456) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(1242);
                }
                else if (GlobalContent.DBType == ProviderType.Sqlite)
                {
                    strSql = ResourceLookup.ResourceStrings.MxyffIRKp(1248) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(2034);
                }
                dv = (DataView)dbBase.ExecuteDataView(strSql);
                if (dv.Count != 0 && dv[0][0].ToString() != "")
                {
                    B1 = Convert.ToDecimal(dv[0][0].ToString());
                }
                if (dv.Count != 0 && dv[0][1].ToString() != "")
                {
                    B2 = Convert.ToDecimal(dv[0][1].ToString());
                }

                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    strSql = ResourceLookup.ResourceStrings.MxyffIRKp(2040) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(2206);
                }
                else if (GlobalContent.DBType == ProviderType.Sqlite)
                {
                    strSql = ResourceLookup.ResourceStrings.MxyffIRKp(2288) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(2454);
                }
                dvItems = (DataView)dbBase.ExecuteDataView(strSql);

                // Both filters narrow the same item view, and only its first matching row's first
                // column is subtracted.
                dvItems.RowFilter = ResourceLookup.ResourceStrings.MxyffIRKp(2536);
                if (dvItems.Count != 0 && dvItems[0][0].ToString() != "")
                {
                    B1 = B1 - Convert.ToDecimal(dvItems[0][0].ToString());
                }

                dvItems.RowFilter = ResourceLookup.ResourceStrings.MxyffIRKp(2578);
                if (dvItems.Count != 0 && dvItems[0][0].ToString() != "")
                {
                    B2 = B2 - Convert.ToDecimal(dvItems[0][0].ToString());
                }

                decimal StrD = 0;
                // Example: B1=90, B2=100, ratio 0.05 gives 10/100=0.1 > 0.05, so the result is 90;
                // with ratio 0.2 it stays 0. If B2 ends at zero, the division throws
                // DivideByZeroException.
                if (Math.Abs(B2 - B1) / B2 > BphCuoShiBJRatio)
                {
                    StrD = StrD + B1;
                }

                // The same value is both stored and returned, so the caller and the saved section
                // data agree.
                dbBiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, ResourceLookup.ResourceStrings.MxyffIRKp(2618), StrD.ToString());
                return StrD.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
