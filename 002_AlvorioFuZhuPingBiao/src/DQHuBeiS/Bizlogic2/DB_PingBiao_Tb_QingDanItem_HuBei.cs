/*
 * Computes one deviation total for a tender section's bill items and stores both the input ratio
 * and the result as section extension values. It saves the ratio, then runs a row query and a sum
 * query chosen by GlobalContent.DBType. From their results it derives a bid figure and a base
 * figure, and keeps the bid figure only when its relative distance from the base exceeds the
 * ratio.
 */
using System;

using System.Data;
using System.Data.SqlClient;

using System.Linq;
using System.Data.OleDb;
using System.Data.SQLite;
using Alvorio.FuZhu.PingBiao.Core.DB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.Global;
using Odbc = System.Data.Odbc;
using System.Data.Odbc;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core;
using DBCommon = Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;

namespace Alvorio.FuZhu.PingBiao.DQHuBeiS.Bizlogic2
{
	public class DB_PingBiao_Tb_QingDanItem_HuBei
	{
        DBOperateBase DB = new DBOperateBase();
        DB_PingBiao_BiaoDuan BiaoDuanDB = new DB_PingBiao_BiaoDuan();


        #region 计算
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            string SumField = "";
            try
            {
                // The ratio is written before any query runs, so it stays stored even when a later
                // step throws.
                BiaoDuanDB.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiBJRatio", BphCuoShiBJRatio.ToString());
                // Doubling each single quote keeps a quote in the id from ending the SQL string
                // literal it is pasted into.
                string SafeBiaoDuanGuid = BiaoDuanGuid == null ? null : BiaoDuanGuid.Replace("'", "''");

                string sqlT = "";
                // Only the Access2007 and Sqlite providers build a query; any other DBType leaves
                // sqlT empty.
                if (GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    // Selects the section's undeleted items with ItemType '0' or empty and
                    // positive amounts. The constant first sort key leaves BidMoney ascending as
                    // the effective order.
                    sqlT = "select * from (select ItemGuid Id,ItemBidMoney as BidMoney,sig,ItemBaseMoney from PingBiao_Tb_QingDanItem where BiaoDuanGuid='" + SafeBiaoDuanGuid + "' and IsDel='0' and (ItemType='0' or ItemType='')   and ItemBidMoney >0 and ItemBaseMoney>0  ) order by cast('0' as decimal(18,2)) desc,BidMoney asc";
                }
                else if (GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    sqlT = "select id,ItemBidMoney as BidMoney,sig,ItemBaseMoney from PingBiao_Tb_QingDanItem where BiaoDuanGuid='" + SafeBiaoDuanGuid + "' and IsDel='0' and (ItemType='0' or ItemType='')  and ItemBidMoney >0 and ItemBaseMoney>0 order by cast('0' as decimal(18,2)) desc,BidMoney asc  ";
                }
                DataView dv1 = (DataView)DB.ExecuteDataView(sqlT);

                // Stays 0 when no row matches or the first column is empty; otherwise it takes row
                // 0's first column.
                decimal SumBidMoney = 0;
                if (dv1.Count != 0)
                {
                    if (dv1[0][0].ToString() != "")
                    {
                        SumBidMoney = Convert.ToDecimal(dv1[0][0].ToString());
                    }
                }
                // Starts at 1 rather than 0, and takes row 0's second column (BidMoney) when
                // present.
                decimal SumBaseMoney = 1;
                if (dv1.Count != 0)
                {
                    if (dv1[0][1].ToString() != "")
                    {
                        SumBaseMoney = Convert.ToDecimal(dv1[0][1].ToString());
                    }
                }

                string sql0 = "";
                if (GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    sql0 = "select sum(ItemBidMoney) from PingBiao_Tb_QingDanItem where BiaoDuanGuid='" + SafeBiaoDuanGuid + "' and IsDel='0' and (ItemType='0' or ItemType='')  and ItemBidMoney >0 and ItemBaseMoney>0";
                }
                else if (GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    sql0 = "select Sum(ItemBidMoney) from PingBiao_Tb_QingDanItem where BiaoDuanGuid='" + SafeBiaoDuanGuid + "' and IsDel='0' and (ItemType='0' or ItemType='') and ItemBidMoney >0 and ItemBaseMoney>0 ";
                }
                DataView dv2 = (DataView)DB.ExecuteDataView(sql0);

                // Two filtered passes adjust the figures: a sig '1' match subtracts its first
                // value from SumBidMoney, and a sig '0' match subtracts from SumBaseMoney.
                dv2.RowFilter = " sig='1' and BidMoney>0 and ItemBaseMoney > 0";
                if (dv2.Count != 0)
                {
                    if (dv2[0][0].ToString() != "")
                    {
                        SumBidMoney = SumBidMoney - Convert.ToDecimal(dv2[0][0].ToString());
                    }
                }
                dv2.RowFilter = " sig='0' and BidMoney>0 and ItemBaseMoney > 0";
                if (dv2.Count != 0)
                {
                    if (dv2[0][0].ToString() != "")
                    {
                        SumBaseMoney = SumBaseMoney - Convert.ToDecimal(dv2[0][0].ToString());
                    }
                }

                //偏离率
                decimal ScorePHLSumT = 0;
                // Compares the relative deviation |base − bid| / base with the ratio. For example,
                // base 100 and bid 80 give 0.2; with a ratio of 0.15 the total becomes 80, while a
                // ratio of 0.25 leaves it 0. A zero SumBaseMoney throws DivideByZeroException,
                // which reaches the caller.
                if (Math.Abs(SumBaseMoney - SumBidMoney) / SumBaseMoney > BphCuoShiBJRatio)
                {
                    ScorePHLSumT = ScorePHLSumT + SumBidMoney;
                }

                BiaoDuanDB.SetBiaoDuanExtValue(BiaoDuanGuid, "ScorePHLSumT_Id", ScorePHLSumT.ToString());

                SumField = ScorePHLSumT.ToString();
            }
            catch (Exception es)
            { throw es; }
            return SumField;
        }
        #endregion

	}

}
