/*
 * Computes a value for one BiaoDuanGuid from the first stored row of the base_bph sheet. It first
 * saves the given ratio as an extended value. It then takes the row's first two columns as a bid
 * value and a reference value. If their relative deviation exceeds the ratio, the result is the
 * bid value; otherwise it is 0. The result is saved as BphCuoShiBphValue and returned as a string.
 */
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.DB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.Global;
using System;
using System.Data;

namespace Alvorio.FuZhu.PingBiao.DQJiangXi.Bizlogic2
{
    public class DB_PingBiao_Tb_QingDanItem_JiangXi
    {
        DBOperateBase dbo = new DBOperateBase();
        DB_PingBiao_BiaoDuan db_biaoDuan = new DB_PingBiao_BiaoDuan();
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            string result = "";
            try
            {
                // The ratio is stored before the query runs, so it stays saved even if a later
                // step throws.
                db_biaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiBJRatio", BphCuoShiBJRatio.ToString());
                string execSqlBph = "";
                // Access 2007 and SQLite build identical text, ordered by BPH_ROWIND so index 0 is
                // the lowest row.
                if (ProviderType.Access2007 == GlobalContent.DBType)
                {
                    execSqlBph = "SELECT * FROM BPH_EXCEL_CONFIGDATA WHERE BPH_BIAODUANGUID='" + EscapeSql(BiaoDuanGuid) + "' AND BPH_SHEETNAME='base_bph' ORDER BY BPH_ROWIND";
                }
                else if (ProviderType.Sqlite == GlobalContent.DBType)
                {
                    execSqlBph = "SELECT * FROM BPH_EXCEL_CONFIGDATA WHERE BPH_BIAODUANGUID='" + EscapeSql(BiaoDuanGuid) + "' AND BPH_SHEETNAME='base_bph' ORDER BY BPH_ROWIND";
                }
                DataView dvBph = (DataView)dbo.ExecuteDataView(execSqlBph);
                // An empty view or empty cell leaves the bid at 0 and the reference at 1, which
                // gives a deviation of 1.
                decimal TBBjValue2 = 0;
                if (dvBph.Count > 0 && dvBph[0][0].ToString() != "")
                {
                    TBBjValue2 = Convert.ToDecimal(dvBph[0][0].ToString());
                }
                decimal LocalOriginator2 = 1;
                if (dvBph.Count > 0 && dvBph[0][1].ToString() != "")
                {
                    LocalOriginator2 = Convert.ToDecimal(dvBph[0][1].ToString());
                }
                decimal temp2 = 0;
                // Example: reference 100, bid 85 gives 15/100 = 0.15. With a ratio of 0.1 the
                // result is 85; with 0.15 or 0.2 it stays 0, because the test is strictly greater.
                if (Math.Abs(LocalOriginator2 - TBBjValue2) / LocalOriginator2 > BphCuoShiBJRatio)
                {
                    temp2 = temp2 + TBBjValue2;
                }
                db_biaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiBphValue", temp2.ToString());
                result = temp2.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Doubles single quotes so the GUID cannot end the SQL string literal. A null value is
        /// returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
