/*
 * Computes bid-evaluation figures for one section and saves them as named extended values through
 * a DB_PingBiao_BiaoDuan instance. Query text comes from helper methods for Access 2007 or SQLite,
 * with the section guid quote-escaped and spliced in. SetBphBJCompareRatio stores the first global
 * list entry and the ratio of an amount to it. GetQingDanCompareByBD returns a section's rows.
 * GetBphFenBuCalcuate sums a product over rows whose relative deviation exceeds a given ratio,
 * then stores and returns that sum.
 */
using Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.Global;
using CalroVo.Bizlogic.QingBiaoModel;
using System;
using System.Data;
using System.Globalization;

namespace Alvorio.FuZhu.PingBiao.MiveTro.Bizlogic2
{
    public partial class DB_PingBiao_Tb_QingDanItem_GuangAn
    {
        /// <summary>
        /// Runs each assembled SQL string and returns the result, which callers cast to DataView.
        /// </summary>
        private DBOperateBase dbOperate = new DBOperateBase();

        /// <summary>
        /// Every stored result goes through this instance as a keyed extended value of the section.
        /// </summary>
        private DB_PingBiao_BiaoDuan biaoDuan = new DB_PingBiao_BiaoDuan();

        public DB_PingBiao_Tb_QingDanItem_GuangAn()
        {
        }

        public void SetBphBJCompareRatio(string BiaoDuanGuid)
        {
            string text = "";
            try
            {
                // Index 0 is read whenever the list holds at least one entry. Otherwise text
                // stays empty, an empty value is stored under the key, and the division below
                // throws a FormatException.
                if (GlobalQingBiao.gDate.listKzjBj_TbZj.Count > 0)
                {
                    text = GlobalQingBiao.gDate.listKzjBj_TbZj[0];
                }
                // The raw entry is saved before the division, so it persists even when the
                // division below fails.
                biaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, this.GetSetBphBJCompareRatio_Key1(), text);
                decimal d = Convert.ToDecimal(new DB_PingBiao_Tb_QingDanItem().GetBphFenBuBJ(BiaoDuanGuid));
                // Example: an amount of 1200 against an entry of "1000" gives 1.2. An entry of "0"
                // throws DivideByZeroException.
                decimal d2 = d / Convert.ToDecimal(text);
                biaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "中标价超基准价比例", d2.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataView GetQingDanCompareByBD(string BiaoDuanGuid)
        {
            DataView result = null;
            try
            {
                string guid = EscapeSqlValue(BiaoDuanGuid);
                string empty = string.Empty;
                // For any provider other than Access2007 or Sqlite, the query text stays empty and
                // is still passed to ExecuteDataView.
                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    empty = empty + this.GetQingDanCompareByBD_Access2007Only1() + guid + this.GetQingDanCompareByBD_Access2007Only1_1();
                }
                else
                {
                    if (GlobalContent.DBType == ProviderType.Sqlite)
                    {
                        empty = empty + this.GetQingDanCompareByBD_SqliteOnly1() + guid + this.GetQingDanCompareByBD_SqliteOnly1_1();
                        // Project type "024" appends one more fragment, but only on the SQLite
                        // path.
                        if (GlobalQingBiao.gPro.ProjectType == "024")
                        {
                            empty = empty + this.GetQingDanCompareByBD_QiaoLiangYang1();
                        }
                    }
                }
                result = (DataView)dbOperate.ExecuteDataView(empty);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        public string GetBphFenBuCalcuate(string BiaoDuanGuid, decimal BphFenBuBJRatio)
        {
            try
            {
                // The ratio is saved before the query runs, so it persists even if querying or
                // parsing fails.
                biaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "百分比。分部分项含全措施清单合价/质量金", BphFenBuBJRatio.ToString());
                string guid = EscapeSqlValue(BiaoDuanGuid);
                string sql = "";
                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    sql = sql + this.GetBphFenBuCalcuate_Access2007Only1() + guid + this.GetBphFenBuCalcuate_Access2007Only1_1();
                }
                else
                {
                    if (GlobalContent.DBType == ProviderType.Sqlite)
                    {
                        sql = sql + this.GetBphFenBuCalcuate_SqliteOnly1() + guid + this.GetBphFenBuCalcuate_SqliteOnly1_1();
                        if (GlobalQingBiao.gPro.ProjectType == this.GetBphFenBuCalcuate_ProjectType1())
                        {
                            sql = sql + this.GetBphFenBuCalcuate_QiaoLiangYang1();
                        }
                    }
                }
                DataView dataView = (DataView)dbOperate.ExecuteDataView(sql);
                DataTable dataTable = dataView.Table;
                decimal d = default(decimal);
                // Column 0 is compared against column 2, and column 1 is the multiplier. Example:
                // 110, 5 and 100 with ratio 0.05 give a deviation of 0.1, which adds 550. A
                // deviation exactly equal to the ratio adds nothing, and rows whose column 2 is
                // zero are skipped.
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // Parsing uses the current culture, and NumberStyles.Float accepts exponents.
                    // A DBNull cell becomes an empty string and throws FormatException.
                    decimal d2 = decimal.Parse(dataTable.Rows[i][0].ToString(), NumberStyles.Float);
                    decimal d3 = decimal.Parse(dataTable.Rows[i][2].ToString(), NumberStyles.Float);
                    decimal d4 = decimal.Parse(dataTable.Rows[i][1].ToString(), NumberStyles.Float);
                    if (d3 != decimal.Zero)
                    {
                        decimal d6 = (d2 - d3) / d3;
                        bool flag = Math.Abs(d6) > Convert.ToDecimal(BphFenBuBJRatio);
                        if (flag)
                        {
                            d += d2 * d4;
                        }
                    }
                }
                // The total is zero when no row qualifies or the table is empty.
                biaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "工程量误差项造价", d.ToString());
                string result = d.ToString();
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private static string EscapeSqlValue(string value)
        {
            // Doubling single quotes keeps the value inside a single-quoted SQL literal. Null
            // passes through, and concatenation then treats it as empty.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
