/*
 * Saves a price-ratio tolerance for a bid section, then works out a BphMax value from one
 * tb_QingDanItem row of that section with a positive BaoJiaBiLi. Both values are stored through
 * the DB_PingBiao_BiaoDuan extension values, and BphMax is returned as a string.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.DB;
using Alvorio.FuZhu.PingBiao.Core.Global;
using DBCommon = Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using DBHelper = Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;

namespace Alvorio.FuZhu.PingBiao.DQNeiMengS.Bizlogic2
{
    public class DB_PingBiao_Tb_QingDanItem_NeiMeng
    {
        DBHelper.DBOperateBase dbOpeate;
        DB_PingBiao_BiaoDuan dbQingDan;

        public DB_PingBiao_Tb_QingDanItem_NeiMeng()
        {
            dbOpeate = new DBHelper.DBOperateBase();
            dbQingDan = new DB_PingBiao_BiaoDuan();
        }

        /// <summary>
        /// 报价单表格差值自动计算bph
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="BphCuoShiBJRatio"></param>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            string strSql = "";
            decimal bphMaxUpdate = 0;
            try
            {
                //报价单差值bph
                dbQingDan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiBJRatio", BphCuoShiBJRatio.ToString());
                // Doubling single quotes lets the guid sit inside the quoted SQL literal; a null
                // guid is concatenated as an empty string.
                string safeGuid = BiaoDuanGuid == null ? null : BiaoDuanGuid.Replace("'", "''");
                //报价单中最低报价单item	
                if (GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    //取第一个
                    strSql = "select top 1 * from tb_QingDanItem where BiaoGuid ='" + safeGuid + "' and BaoJiaBiLi > 0   ";
                }
                // Only Access2007 and Sqlite get a query, and both take one row with no ORDER BY.
                if (GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    strSql = "select * from tb_QingDanItem where BiaoGuid ='" + safeGuid + "' and BaoJiaBiLi > 0 LIMIT 1 ";
                }
                System.Data.DataView dv = dbOpeate.ExecuteDataView(strSql);
                decimal minBaojiaBiLi = 0;
                // Columns are read by position from select *, so the table's column order decides
                // which values are used.
                if (dv.Count != 0 && dv[0][0].ToString() != "")
                {
                    minBaojiaBiLi = Convert.ToDecimal(dv[0][0].ToString());
                }
                // Stays 1 when there is no row or the cell is empty, so the division below has a
                // non-zero divisor.
                decimal initOneBaojiaBilv = 1;
                if (dv.Count != 0 && dv[0][1].ToString() != "")
                {
                    initOneBaojiaBilv = Convert.ToDecimal(dv[0][1].ToString());
                }
                //分析出：基准（容许误差）
                if (Math.Abs(initOneBaojiaBilv - minBaojiaBiLi) / initOneBaojiaBilv > BphCuoShiBJRatio)
                {
                    //超过基准
                    bphMaxUpdate = bphMaxUpdate + minBaojiaBiLi;
                }
                dbQingDan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphMax", bphMaxUpdate.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bphMaxUpdate.ToString();
        }
    }
}
