/*
 * Computes a price-deviation check for one section and saves both its input ratio and its result
 * as section extension values. It reads two numbers from a list-item query, subtracts adjustments
 * from a second query, and compares their relative gap with the ratio. The SQL text is chosen by
 * database provider, and the database reads go through a shared DBOperateBase. The value writes go
 * through DB_PingBiao_BiaoDuan.
 */
using System;
using Alvorio.FuZhu.PingBiao.Core.DB;
using System.Data.SqlClient;
using System.Data.OleDb;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.Json;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.Global;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using DBCommon = Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;


namespace Alvorio.FuZhu.PingBiao.DQJiangSu.Bizlogic2
{
    public class DB_PingBiao_Tb_QingDanItem_JiangSu
    {

        /// <summary>
        /// Runs the two read queries; each one comes back as a DataView.
        /// </summary>
        private DBOperateBase db = new DBOperateBase();
        /// <summary>
        /// Writes the ratio and the computed failure value as extension values of the section.
        /// </summary>
        private DB_PingBiao_BiaoDuan dbss = new DB_PingBiao_BiaoDuan();

        /// <summary>
        /// Returns the failure value as a string, either 0 or the adjusted first count. Any
        /// exception is rethrown to the caller.
        /// </summary>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            string strSql = "";
            DataView ddifferentDv;
            decimal ProductCount = 0;
            decimal AvgProductCount = 1;
            DataView dtv;
            decimal FailValue;
            string strReturn;
            // Doubles single quotes so that the guid can sit inside the quoted SQL literals below.
            // A null guid becomes an empty string here, though the unescaped original still goes
            // to SetBiaoDuanExtValue.
            string safeGuid = (BiaoDuanGuid ?? "").Replace("'", "''");

            try
            {
                // The ratio is stored under BPHCSJSYZ before any query runs, so it is saved even
                // if the calculation later throws.
                dbss.SetBiaoDuanExtValue(BiaoDuanGuid, "BPHCSJSYZ", BphCuoShiBJRatio.ToString());

                if (Alvorio.FuZhu.PingBiao.Core.Global.GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                    strSql = "SELECT distinct Tb_PingBiao_QingDanItem.Name ,Tb_PingBiao_QingDanItem.OptionValue " +
                             "FROM Tb_PingBiao_QingDanItem INNER JOIN " +
                             "Tb_PingBiao_ZhaoBiaoWenjian ON Tb_PingBiao_QingDanItem.ZhaoBiaoWenJianGuid = Tb_PingBiao_ZhaoBiaoWenjian.ZhaoBiaoWenJianGuid " +
                             "WHERE (Tb_PingBiao_QingDanItem.Name like '%保障的项目名称%' or Tb_PingBiao_QingDanItem.Name like '%保障的服务名称%') " +
                             "and Tb_PingBiao_ZhaoBiaoWenjian.AddressGuid='" + safeGuid + "'";
                else if (Alvorio.FuZhu.PingBiao.Core.Global.GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                    strSql = "SELECT distinct Tb_PingBiao_QingDanItem.Name ,Tb_PingBiao_QingDanItem.OptionValue " +
                             "FROM Tb_PingBiao_QingDanItem INNER JOIN " +
                             "Tb_PingBiao_ZhaoBiaoWenjian ON Tb_PingBiao_QingDanItem.ZhaoBiaoWenJianGuid = Tb_PingBiao_ZhaoBiaoWenjian.ZhaoBiaoWenJianGuid " +
                             "WHERE (Tb_PingBiao_QingDanItem.Name like '%保障的项目名称%' or Tb_PingBiao_QingDanItem.Name like '%保障的服务名称%') " +
                             "and Tb_PingBiao_ZhaoBiaoWenjian.AddressGuid='" + safeGuid + "'";

                dtv = (DataView)db.ExecuteDataView(strSql);

                // Only the first row is read. If there are no rows or a cell is empty, the
                // defaults stay in place: 0 for the first count and 1 for the second.
                if (dtv.Count > 0 && dtv[0][0].ToString() != "")
                    ProductCount = Convert.ToDecimal(dtv[0][0].ToString());
                if (dtv.Count > 0 && dtv[0][1].ToString() != "")
                    AvgProductCount = Convert.ToDecimal(dtv[0][1].ToString());

                // The second query is built from resource strings wrapped around the escaped guid.
                if (Alvorio.FuZhu.PingBiao.Core.Global.GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                    strSql = ResourceLookup.ResourceStrings.MxyffIRKp(8330) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(8496);
                else if (Alvorio.FuZhu.PingBiao.Core.Global.GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                    strSql = ResourceLookup.ResourceStrings.MxyffIRKp(8580) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(8746);

                ddifferentDv = (DataView)db.ExecuteDataView(strSql);

                // The row filter narrows the second result, and the first cell of the first
                // matching row is subtracted from ProductCount.
                ddifferentDv.RowFilter = ResourceLookup.ResourceStrings.MxyffIRKp(8830);
                if (ddifferentDv.Count > 0 && ddifferentDv[0][0].ToString() != "")
                    ProductCount = ProductCount - Convert.ToDecimal(ddifferentDv[0][0].ToString());

                // The same filter-then-subtract step is applied to AvgProductCount with a
                // different filter.
                ddifferentDv.RowFilter = ResourceLookup.ResourceStrings.MxyffIRKp(8872);
                if (ddifferentDv.Count > 0 && ddifferentDv[0][0].ToString() != "")
                    AvgProductCount = AvgProductCount - Convert.ToDecimal(ddifferentDv[0][0].ToString());

                FailValue = 0;
                // Example with counts 80 and 100 and a ratio of 0.1: the gap is |100−80|/100 =
                // 0.2, which is above 0.1, so FailValue becomes 80. An AvgProductCount of zero
                // here throws DivideByZeroException.
                if (Math.Abs(AvgProductCount - ProductCount) / AvgProductCount > BphCuoShiBJRatio)
                {
                    FailValue = FailValue + ProductCount;
                }

                // The result is saved under a resource-string key and is also returned.
                dbss.SetBiaoDuanExtValue(BiaoDuanGuid, ResourceLookup.ResourceStrings.MxyffIRKp(8912), FailValue.ToString());
                strReturn = FailValue.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return strReturn;
        }
    }
}
