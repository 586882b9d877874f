/*
 * Computes price figures for one BiaoDuan, identified by its guid, from Tb_PingBiao_QingDanItem
 * rows linked to it through Tb_PingBiao_ZhaoBanDanWei. Results are saved as named extended values
 * on the BiaoDuan through DB_PingBiao_BiaoDuan, and the Get... accessors read those saved values
 * back. GetBphFenBuCalcuate and GetBphCuoShiCalcuate each save their input ratio and a computed
 * total. SetBphBJCompareRatio then divides the sum of those two saved totals by a chosen
 * coefficient, so both calculations must run first for that BiaoDuan. The SQL text depends on
 * GlobalContent.DBType, and quoted values go through EscapeSql.
 */
using Alvorio.FuZhu.PingBiao.Core.DB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.Global;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using System;
using System.Linq;
using System.Data;
using System.Globalization;
using DBCommon = Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;

namespace Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS
{
    /// <summary>
    /// Keeps no results in memory. Every method reads or writes the database directly, so what it
    /// returns depends on what earlier calls saved for the same BiaoDuan.
    /// </summary>
    public class DB_PingBiao_Tb_QingDanItem
    {
        /// <summary>
        /// Runs the raw SQL built below and returns a DataView, a single string, or nothing.
        /// </summary>
        private DBOperateBase db = new DBOperateBase();

        /// <summary>
        /// Reads and writes extended values for a BiaoDuan, keyed by a name string. This class uses
        /// it to pass results between methods.
        /// </summary>
        private DB_PingBiao_BiaoDuan dbBd = new DB_PingBiao_BiaoDuan();

        /// <summary>
        /// Returns the guid, qddname and Id columns of '国标' items for the BiaoDuan, in that column
        /// order. Rows are ordered by QDDID cast to decimal, so "10" sorts after "9" rather than
        /// after "1".
        /// </summary>
        public DataView GetQingDanCompareByBD(string BiaoDuanGuid)
        {
            try
            {
                string sql = "";
                if (GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    sql = "select a.guid, a.qddname,a.Id from Tb_PingBiao_QingDanItem a join Tb_PingBiao_ZhaoBanDanWei b on a.QingDanguid = b.UnID where b.BiaoDuanGuid = '" + EscapeSql(BiaoDuanGuid) + "' and a.QingDanType = '国标' order by cast(a.QDDID as decimal)";
                }
                else if (GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    sql = "select a.guid, a.qddname,a.Id from Tb_PingBiao_QingDanItem a join Tb_PingBiao_ZhaoBanDanWei b on a.QingDanguid = b.UnID where b.BiaoDuanGuid = '" + EscapeSql(BiaoDuanGuid) + "' and a.QingDanType = '国标' order by cast(a.QDDID as decimal)";
                    if (CalroVo.Bizlogic.QingBiaoModel.GlobalQingBiao.gPro.CityCode.StartsWith("") && CalroVo.Bizlogic.QingBiaoModel.GlobalQingBiao.gPro.ProjectType == "")
                    {
                        sql = sql + "";
                    }
                }
                DataView dataView = db.ExecuteDataView(sql);
                return dataView;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// For each returned row, column 0 is the candidate price, column 2 is the reference and
        /// column 1 is the weight. A row counts only when its relative deviation is above the
        /// ratio. Example: 110, 100 and 0.5 with ratio 0.05 give |110-100|/100 = 0.1 &gt; 0.05, so
        /// 55 is added.
        /// </summary>
        public string GetBphFenBuCalcuate(string BiaoDuanGuid, decimal BphFenBuBJRatio)
        {
            try
            {
                //先设置一下标段分布报价的百分比
                dbBd.SetBiaoDuanExtValue(BiaoDuanGuid, "BJProjectHeigtnPersent", BphFenBuBJRatio.ToString());

                // This running total starts at 0. With no rows, or no row past the threshold, the
                // method saves and returns "0".
                decimal PriceZJ = 0;
                decimal CuntProjecHeightPercent = 0;
                decimal PriceCalcuate = 0;
                decimal PriceAverage = 0;
                string sql = "";

                if (GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    sql = "select a.guid, a.qddname,a.Id from Tb_PingBiao_QingDanItem a join Tb_PingBiao_ZhaoBanDanWei b on a.QingDanguid = b.UnID where b.BiaoDuanGuid = '" + EscapeSql(BiaoDuanGuid) + "' and a.QingDanType = '国标' order by cast(a.QDDID as decimal)";
                }
                else if (GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    sql = "select a.guid, a.qddname,a.Id from Tb_PingBiao_QingDanItem a join Tb_PingBiao_ZhaoBanDanWei b on a.QingDanguid = b.UnID where b.BiaoDuanGuid = '" + EscapeSql(BiaoDuanGuid) + "' and a.QingDanType = '国标' order by cast(a.QDDID as decimal)";
                    if (CalroVo.Bizlogic.QingBiaoModel.GlobalQingBiao.gPro.CityCode.StartsWith("") && CalroVo.Bizlogic.QingBiaoModel.GlobalQingBiao.gPro.ProjectType == "")
                    {
                        sql = sql + "";
                    }
                }

                // This is the same query as GetQingDanCompareByBD, with the same column positions.
                DataView dataView = db.ExecuteDataView(sql);
                DataTable dt = dataView.Table;

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Parsing uses NumberStyles.Float with the current culture. A value that is
                    // not numeric throws FormatException, and the exception is rethrown. The ratio
                    // saved above stays in place, but the total is not saved.
                    PriceCalcuate = decimal.Parse(dt.Rows[i][0].ToString(), NumberStyles.Float);
                    PriceAverage = decimal.Parse(dt.Rows[i][2].ToString(), NumberStyles.Float);
                    CuntProjecHeightPercent = decimal.Parse(dt.Rows[i][1].ToString(), NumberStyles.Float);

                    // Rows whose reference value is 0 are skipped, which prevents a division by
                    // zero.
                    if (PriceAverage != 0)
                    {
                        if (Math.Abs((PriceCalcuate - PriceAverage) / PriceAverage) > Convert.ToDecimal(BphFenBuBJRatio))
                        {
                            PriceZJ = PriceZJ + PriceCalcuate * CuntProjecHeightPercent;
                        }
                    }
                }

                // Saved under the key that GetBphFenBuBJ reads and SetBphBJCompareRatio later
                // parses with Convert.ToDecimal.
                dbBd.SetBiaoDuanExtValue(BiaoDuanGuid, "BphProejectFenBuBJ", PriceZJ.ToString());

                return PriceZJ.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the ratio that GetBphFenBuCalcuate last saved for this BiaoDuan.
        /// </summary>
        public string GetBphFenBuRatio(string BiaoDuanGuid)
        {
            try
            {
                string ratio = dbBd.GetBiaoDuanExtValue(BiaoDuanGuid, "BJProjectHeigtnPersent");
                return ratio;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the ratio that GetBphCuoShiCalcuate last saved.
        /// </summary>
        public string GetBphCuoShiRatio(string BiaoDuanGuid)
        {
            try
            {
                string ratio = dbBd.GetBiaoDuanExtValue(BiaoDuanGuid, "BJCuoShiPersent");
                return ratio;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the total that GetBphCuoShiCalcuate last saved.
        /// </summary>
        public string GetBphCuoShiBJ(string BiaoDuanGuid)
        {
            try
            {
                string ratio = dbBd.GetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiBJ");
                return ratio;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the total that GetBphFenBuCalcuate last saved.
        /// </summary>
        public string GetBphFenBuBJ(string BiaoDuanGuid)
        {
            try
            {
                string ratio = dbBd.GetBiaoDuanExtValue(BiaoDuanGuid, "BphProejectFenBuBJ");
                return ratio;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the value written by SetBphBJTotalHeightPercent. This class does not compute it.
        /// </summary>
        public string GetBphBJTotalHeightPercent(string BiaoDuanGuid)
        {
            try
            {
                string ratio = dbBd.GetBiaoDuanExtValue(BiaoDuanGuid, "CountTotalPercent");
                return ratio;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves the caller's decimal as-is. It is formatted with the current culture's ToString.
        /// </summary>
        public void SetBphBJTotalHeightPercent(string BiaoDuanGuid, decimal BphBJTotalHeightPercent)
        {
            try
            {
                dbBd.SetBiaoDuanExtValue(BiaoDuanGuid, "CountTotalPercent", BphBJTotalHeightPercent.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs four lookups in priority order and keeps the first non-empty result as the
        /// coefficient. If all four are empty, a fixed message is used instead. It then divides the
        /// saved CuoShi and FenBu totals by that coefficient. Example: totals 80 and 55 with
        /// coefficient 1.5 give 135 / 1.5 = 90.
        /// </summary>
        public void SetBphBJCompareRatio(string BiaoDuanGuid, string DQArea)
        {
            string sql = "";
            string BJRatioCompare = "";

            try
            {
                if (GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    if (DQArea == "")
                    {
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio1 = db.ExecuteToString(sql);
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio2 = db.ExecuteToString(sql);
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio3 = db.ExecuteToString(sql);
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio4 = db.ExecuteToString(sql);

                        // Tests run in order ratio1, ratio2, ratio3, ratio4. A later lookup is
                        // used only when every earlier one came back empty.
                        if (ratio1 != "" && ratio1 != "")
                        {
                            BJRatioCompare = ratio1;
                        }
                        else if (ratio2 != "" && ratio2 != "")
                        {
                            BJRatioCompare = ratio2;
                        }
                        else if (ratio3 != "" && ratio3 != "")
                        {
                            BJRatioCompare = ratio3;
                        }
                        else if (ratio4 != "" && ratio4 != "")
                        {
                            BJRatioCompare = ratio4;
                        }
                        else
                        {
                            // This message text is saved in place of a number. The early return
                            // below compares against the same literal, so both must stay
                            // identical.
                            BJRatioCompare = "未填市、县级系数";
                        }
                    }
                    else
                    {
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio1 = db.ExecuteToString(sql);
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio2 = db.ExecuteToString(sql);
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio3 = db.ExecuteToString(sql);
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio4 = db.ExecuteToString(sql);

                        if (ratio1 != "" && ratio1 != "")
                        {
                            BJRatioCompare = ratio1;
                        }
                        else if (ratio2 != "" && ratio2 != "")
                        {
                            BJRatioCompare = ratio2;
                        }
                        else if (ratio3 != "" && ratio3 != "")
                        {
                            BJRatioCompare = ratio3;
                        }
                        else if (ratio4 != "" && ratio4 != "")
                        {
                            BJRatioCompare = ratio4;
                        }
                        else
                        {
                            BJRatioCompare = "未填市、县级系数";
                        }
                    }
                }
                else if (GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    if (DQArea == "")
                    {
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio1 = db.ExecuteToString(sql);
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio2 = db.ExecuteToString(sql);
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio3 = db.ExecuteToString(sql);
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio4 = db.ExecuteToString(sql);

                        if (ratio1 != "" && ratio1 != "")
                        {
                            BJRatioCompare = ratio1;
                        }
                        else if (ratio2 != "" && ratio2 != "")
                        {
                            BJRatioCompare = ratio2;
                        }
                        else if (ratio3 != "" && ratio3 != "")
                        {
                            BJRatioCompare = ratio3;
                        }
                        else if (ratio4 != "" && ratio4 != "")
                        {
                            BJRatioCompare = ratio4;
                        }
                        else
                        {
                            BJRatioCompare = "未填市、县级系数";
                        }
                    }
                    else
                    {
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio1 = db.ExecuteToString(sql);
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio2 = db.ExecuteToString(sql);
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio3 = db.ExecuteToString(sql);
                        sql = "" + EscapeSql(BiaoDuanGuid) + "";
                        string ratio4 = db.ExecuteToString(sql);

                        if (ratio1 != "" && ratio1 != "")
                        {
                            BJRatioCompare = ratio1;
                        }
                        else if (ratio2 != "" && ratio2 != "")
                        {
                            BJRatioCompare = ratio2;
                        }
                        else if (ratio3 != "" && ratio3 != "")
                        {
                            BJRatioCompare = ratio3;
                        }
                        else if (ratio4 != "" && ratio4 != "")
                        {
                            BJRatioCompare = ratio4;
                        }
                        else
                        {
                            BJRatioCompare = "未填市、县级系数";
                        }
                    }
                }

                // Stored before the division, so the chosen coefficient persists even if the
                // conversion below throws. With no coefficient filled in, only the message is
                // stored; there is nothing to divide by.
                dbBd.SetBiaoDuanExtValue(BiaoDuanGuid, "BphBJCompareRatio", BJRatioCompare);
                // Returns before Convert.ToDecimal runs, because the message text cannot be
                // parsed.
                if (BJRatioCompare == "未填市、县级系数")
                    return;

                // Both totals come from earlier calculation runs. A value that does not parse as a
                // decimal throws FormatException.
                decimal BphBJCuoShiRatio = Convert.ToDecimal(GetBphCuoShiBJ(BiaoDuanGuid));
                decimal BphBJFenBuRatio = Convert.ToDecimal(GetBphFenBuBJ(BiaoDuanGuid));
                // A coefficient of 0 throws DivideByZeroException, and then the computed value is
                // not saved.
                decimal BphBJCompareValue = (BphBJCuoShiRatio + BphBJFenBuRatio) / Convert.ToDecimal(BJRatioCompare);

                // The quotient is saved with the current culture's decimal formatting.
                dbBd.SetBiaoDuanExtValue(BiaoDuanGuid, "", BphBJCompareValue.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the coefficient, or the message text, that SetBphBJCompareRatio saved.
        /// </summary>
        public string GetBphBJCompareRatio(string BiaoDuanGuid)
        {
            try
            {
                string ratio = dbBd.GetBiaoDuanExtValue(BiaoDuanGuid, "BphBJCompareRatio");
                return ratio;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Takes the first row's column 0 as the candidate and column 1 as the base. It subtracts
        /// an amount from a second query from each, then compares the relative gap with the ratio.
        /// Example: base 100, candidate 80, ratio 0.1 gives |100-80|/100 = 0.2 &gt; 0.1, so 80 is
        /// saved and returned. Otherwise the result is 0.
        /// </summary>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            try
            {
                //先设置一下标段措施报价的百分比
                dbBd.SetBiaoDuanExtValue(BiaoDuanGuid, "BJCuoShiPersent", BphCuoShiBJRatio.ToString());

                string sql = "";
                if (GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    sql = "select a.guid, a.qddname,a.Id from Tb_PingBiao_QingDanItem a join Tb_PingBiao_ZhaoBanDanWei b on a.QingDanguid = b.UnID where b.BiaoDuanGuid = '" + EscapeSql(BiaoDuanGuid) + "' and a.QingDanType = '国标' order by cast(a.QDDID as decimal)";
                }
                else if (GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    // Only the first row is read below, so the ORDER BY decides which row is used.
                    // This branch orders by QDDID without the decimal cast used for Access.
                    sql = "select a.guid, a.qddname,a.Id from Tb_PingBiao_QingDanItem a join Tb_PingBiao_ZhaoBanDanWei b on a.QingDanguid = b.UnID where b.BiaoDuanGuid = '" + EscapeSql(BiaoDuanGuid) + "' and a.QingDanType = '国标' order by a.QDDID";
                }

                DataView dataView = db.ExecuteDataView(sql);

                // If there are no rows or the cell is empty, the candidate stays 0.
                decimal PriceCalcuate = 0;
                if (dataView.Count != 0 && dataView[0][0].ToString() != "")
                {
                    PriceCalcuate = Convert.ToDecimal(dataView[0][0].ToString());
                }

                // The base defaults to 1 instead of 0, so the division below has a non-zero
                // divisor when no value is found.
                decimal PriceZJ = 1;
                if (dataView.Count != 0 && dataView[0][1].ToString() != "")
                {
                    PriceZJ = Convert.ToDecimal(dataView[0][1].ToString());
                }

                if (GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    sql = "" + EscapeSql(BiaoDuanGuid) + "";
                }
                else if (GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    sql = "" + EscapeSql(BiaoDuanGuid) + "";
                }

                DataView itemView = db.ExecuteDataView(sql);

                itemView.RowFilter = "";
                // Both adjustments read cell [0][0] of the same second query, so the same amount
                // is subtracted from candidate and base.
                if (itemView.Count != 0 && itemView[0][0].ToString() != "")
                {
                    PriceCalcuate = PriceCalcuate - Convert.ToDecimal(itemView[0][0].ToString());
                }

                itemView.RowFilter = "";
                if (itemView.Count != 0 && itemView[0][0].ToString() != "")
                {
                    PriceZJ = PriceZJ - Convert.ToDecimal(itemView[0][0].ToString());
                }

                decimal PriceRatioCuoShi = 0;

                // If the subtraction leaves the base at 0, this division throws
                // DivideByZeroException and nothing is saved after the ratio.
                if (Math.Abs(PriceZJ - PriceCalcuate) / PriceZJ > BphCuoShiBJRatio)
                {
                    // The sum starts at 0, so the result is either 0 or the adjusted candidate.
                    PriceRatioCuoShi = PriceRatioCuoShi + PriceCalcuate;
                }

                // Saved under the key that GetBphCuoShiBJ reads and SetBphBJCompareRatio parses.
                dbBd.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiBJ", PriceRatioCuoShi.ToString());

                return PriceRatioCuoShi.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Every path that finishes without an exception returns "0". The SQLite branch resets its
        /// count to 0, and the Access branch never changes it. So the final statement also runs on
        /// every path.
        /// </summary>
        public string CheckTableExist(string tableName)
        {
            int existCitycode = 0;
            string sql = "";
            try
            {
                if (GlobalContent.DBType == DBCommon.ProviderType.Access2007)
                {
                    sql = "" + tableName;
                    db.ExecuteNonQuery(sql);
                }
                else if (GlobalContent.DBType == DBCommon.ProviderType.Sqlite)
                {
                    // The table name is escaped here because it sits inside a single-quoted
                    // literal in sqlite_master's name filter.
                    sql = "select count(1) as cou from sqlite_master where type ='table' and name= '" + EscapeSql(tableName) + "'";
                    // Convert.ToInt32 parses the count string. A count above 0 means a table with
                    // that name exists.
                    existCitycode = Convert.ToInt32(db.ExecuteToString(sql));
                    if (existCitycode > 0)
                    {
                        sql = "" + tableName;
                        db.ExecuteNonQuery(sql);
                        // Resetting the count here makes the statement at the end run for an
                        // existing table too.
                        existCitycode = 0;
                    }
                }

                if (existCitycode == 0)
                {
                    sql = "" + tableName + "";
                    db.ExecuteNonQuery(sql);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return existCitycode.ToString();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example,
        /// a'b becomes a''b. Null is returned unchanged, and string concatenation treats it as
        /// empty text.
        /// </summary>
        private static string EscapeSql(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }
    }
}
