/*
 * Runs a threshold check for one bid section and saves both its input and its result on the
 * section. GetBphCuoShiCalcuate first stores the threshold. It then reads a numerator and a
 * denominator from one query on V_PingBiao_QingDanItem_Bph and reduces them with rows from a
 * second, stricter query. If the relative gap between the two values exceeds the threshold, the
 * numerator becomes the result; otherwise the result is zero. The result is stored on the section
 * and also returned as a string.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.Global;

namespace Alvorio.FuZhu.PingBiao.DQAnHuiS.Bizlogic2
{
    public class DB_PingBiao_Tb_QingDanItem_AnHui
    {
        /// <summary>
        /// Runs the SQL built in this class and returns the rows as a DataView. Both queries of the
        /// calculation use it.
        /// </summary>
        private DBOperateBase aDBOp = new DBOperateBase();
        /// <summary>
        /// Reads and writes the section's extension values. Here it saves the threshold on entry
        /// and the computed total at the end.
        /// </summary>
        private DB_PingBiao_BiaoDuan aDB_PingBiao_BiaoDuan = new DB_PingBiao_BiaoDuan();

        #region 查询-投标均价百分百分析-批量百分百分析-开始计算
        /*******************************************************************************
         * Summery: 查询操作
         ******************************************************************************/
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            string strSql;
            DataView dataTable;
            DataView dataTable2;

            // 分母 分子
            decimal BphDuoShiBJRatioP2, BphDuoShiBJRatioP1;

            decimal BphDuoShiBJRatioP1P2;
            string BiaoDuanGuidValue;
            string result;

            try
            {
                // The threshold is written before any query runs, so this call has already
                // happened even when a later step throws.
                aDB_PingBiao_BiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "Bph_CuoShiBJRatio", BphCuoShiBJRatio.ToString());

                // The GUID is pasted into the SQL text, so its single quotes are doubled first.
                BiaoDuanGuidValue = EscapeSqlValue(BiaoDuanGuid);

                strSql = "";
                // Both provider branches build identical SQL text.
                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    strSql = "select QingDanItemGuid from V_PingBiao_QingDanItem_Bph where P2State = 1 and FXState = 1 and (QingDanProperty=2 or QingDanProperty=4) and BiaoDuanGuid='" + BiaoDuanGuidValue + "'";
                }
                else if (GlobalContent.DBType == ProviderType.Sqlite)
                {
                    strSql = "select QingDanItemGuid from V_PingBiao_QingDanItem_Bph where P2State = 1 and FXState = 1 and (QingDanProperty=2 or QingDanProperty=4) and BiaoDuanGuid='" + BiaoDuanGuidValue + "'";
                }

                dataTable = aDBOp.ExecuteDataView(strSql);

                //获取分子的值
                BphDuoShiBJRatioP1 = 0;
                // The numerator comes from the first row's first column. It stays 0 when there are
                // no rows or the cell is blank.
                if (dataTable.Count != 0 && dataTable[0][0].ToString() != "")
                {
                    BphDuoShiBJRatioP1 = Convert.ToDecimal(dataTable[0][0].ToString());
                }

                //获取分母的值
                BphDuoShiBJRatioP2 = 1;
                // The denominator comes from the first row's second column and defaults to 1. A
                // zero read here, or produced by the later subtraction, makes the decimal division
                // below throw.
                if (dataTable.Count != 0 && dataTable[0][1].ToString() != "")
                {
                    BphDuoShiBJRatioP2 = Convert.ToDecimal(dataTable[0][1].ToString());
                }

                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    strSql = "select * from V_PingBiao_QingDanItem_Bph where P1State = 1 and P2State = 1 and FXState = 1 and (QingDanProperty=2 or QingDanProperty=4) and BiaoDuanGuid='" + BiaoDuanGuidValue + "'";
                }
                else if (GlobalContent.DBType == ProviderType.Sqlite)
                {
                    strSql = "select * from V_PingBiao_QingDanItem_Bph where P1State = 1 and P2State = 1 and FXState = 1 and (QingDanProperty=2 or QingDanProperty=4) and BiaoDuanGuid='" + BiaoDuanGuidValue + "'";
                }

                // The second query also requires P1State = 1. Changing RowFilter narrows this one
                // view in turn to QingDanProperty 2 and then 4, and each subtraction uses only the
                // first matching row.
                dataTable2 = aDBOp.ExecuteDataView(strSql);

                dataTable2.RowFilter = "QingDanProperty=2";
                if (dataTable2.Count != 0 && dataTable2[0][0].ToString() != "")
                {
                    BphDuoShiBJRatioP1 = BphDuoShiBJRatioP1 - Convert.ToDecimal(dataTable2[0][0].ToString());
                }

                dataTable2.RowFilter = "QingDanProperty=4";
                if (dataTable2.Count != 0 && dataTable2[0][0].ToString() != "")
                {
                    BphDuoShiBJRatioP2 = BphDuoShiBJRatioP2 - Convert.ToDecimal(dataTable2[0][0].ToString());
                }

                // Worked example: numerator 80, denominator 100 and threshold 0.1 give
                // |100-80|/100 = 0.2, which is above 0.1, so the result is 80. With a numerator of
                // 95 the gap is 0.05 and the result stays 0.
                BphDuoShiBJRatioP1P2 = 0;

                //计算分子除以分母 大于偏离值
                if (Math.Abs(BphDuoShiBJRatioP2 - BphDuoShiBJRatioP1) / BphDuoShiBJRatioP2 > BphCuoShiBJRatio)
                {
                    BphDuoShiBJRatioP1P2 = BphDuoShiBJRatioP1P2 + BphDuoShiBJRatioP1;
                }

                // The result is saved under a key separate from the threshold's, so the section
                // keeps both values.
                aDB_PingBiao_BiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "Bph_CuoShiBJTotalRatio", BphDuoShiBJRatioP1P2.ToString());

                result = BphDuoShiBJRatioP1P2.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Doubles each single quote, for example a'b becomes a''b. A null input is returned as
        /// null.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
