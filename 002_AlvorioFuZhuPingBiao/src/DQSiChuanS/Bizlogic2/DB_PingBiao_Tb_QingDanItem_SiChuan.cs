/*
 * Computes two per-section scoring values from bill-of-quantities tables and stores them as
 * extension values on the section (BiaoDuan) through DB_PingBiao_BiaoDuan. GetBphCuoShiCalcuate
 * saves the ratio it is given and reads a pair of totals from sz_Tb_QingDanItem. It adjusts them
 * with sums from other tables, chosen by projectType, then keeps costZC only when the relative gap
 * between the totals exceeds the ratio, and both stores and returns that result.
 * SetBphBJCompareRatio takes the first usable result of four queries, or a default, stores it, and
 * stores the GetBphFenBuBJ value divided by it. Both methods share the helpers created in the
 * constructor and pick SQL text by GlobalContent.DBType.
 */
using System;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core.Global;
using Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;

namespace Alvorio.FuZhu.PingBiao.DQSiChuanS.Bizlogic2
{
    public class DB_PingBiao_Tb_QingDanItem_SiChuan
    {
        /// <summary>
        /// Runs the SQL text built in each method and returns either a DataView or a single string.
        /// </summary>
        private DBOperateBase dbHelp;
        /// <summary>
        /// Writes key/value extension values for a section GUID; every result of this class is
        /// persisted through it.
        /// </summary>
        private DB_PingBiao_BiaoDuan dbBiaoDuan = null;

        public DB_PingBiao_Tb_QingDanItem_SiChuan()
        {
            dbHelp = new DBOperateBase();
            dbBiaoDuan = new DB_PingBiao_BiaoDuan();
        }

        /// <summary>
        /// Doubles each single quote so a GUID placed inside a '...' literal keeps its quotes as
        /// data; null stays null, and concatenating null yields an empty string, giving
        /// BiaoDuanGuid=''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 计算错时系数（四川）
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="BphCuoShiBJRatio">错时比较系数</param>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio, string projectType)
        {
            try
            {
                #region 保存错时比较系数
                // Persisted before any query runs, so the ratio stays stored even if a later step
                // throws.
                dbBiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphJuLoungBJRatio", BphCuoShiBJRatio.ToString());
                #endregion

                string sql = "";
                // Only the Access2007 and Sqlite branches set sql; any other DBType leaves it as
                // an empty string.
                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    sql = @"SELECT Code,ChangDu,ZhiShu FROM sz_Tb_QingDanItem WHERE BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' AND ChangDu<>''";
                }
                else if (GlobalContent.DBType == ProviderType.Sqlite)
                {
                    sql = @"SELECT Code,ChangDu,ZhiShu FROM sz_Tb_QingDanItem WHERE BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' AND ChangDu<>''";
                }
                // Only the first row is read: its Code column seeds costZC and its ChangDu column
                // seeds excCostZC.
                DataView dvQingDan = (DataView)dbHelp.ExecuteDataView(sql);

                // Defaults apply when there is no row or the text is empty: costZC 0 and excCostZC
                // 1. Non-numeric text makes Convert.ToDecimal throw a FormatException.
                decimal costZC = 0;
                if (dvQingDan.Count != 0 && dvQingDan[0][0].ToString() != "")
                {
                    costZC = Convert.ToDecimal(dvQingDan[0][0].ToString());
                }
                decimal excCostZC = 1;
                if (dvQingDan.Count != 0 && dvQingDan[0][1].ToString() != "")
                {
                    excCostZC = Convert.ToDecimal(dvQingDan[0][1].ToString());
                }

                // A projectType of "108" takes the second branch; every other value, null
                // included, takes this one.
                if (projectType != "108")
                {
                    #region 房建
                    if (GlobalContent.DBType == ProviderType.Access2007)
                    {
                        sql = "SELECT YanSuanFeiYong,ExeYanSuanFeiYong FROM cc_Temp_PingBiao_DQQingDan_3 WHERE InnerType ='台账'";
                    }
                    else if (GlobalContent.DBType == ProviderType.Sqlite)
                    {
                        sql = "SELECT YanSuanFeiYong,ExeYanSuanFeiYong FROM cc_Temp_PingBiao_DQQingDan_3 WHERE InnerType ='台账'";
                    }
                    DataView dataViewCombine = (DataView)dbHelp.ExecuteDataView(sql);
                    // Adds YanSuanFeiYong to costZC and ExeYanSuanFeiYong to excCostZC, each only
                    // when the first row has non-empty text.
                    if (dataViewCombine.Count != 0 && dataViewCombine[0][0].ToString() != "")
                    {
                        costZC += Convert.ToDecimal(dataViewCombine[0][0].ToString());
                    }
                    if (dataViewCombine.Count != 0 && dataViewCombine[0][1].ToString() != "")
                    {
                        excCostZC += Convert.ToDecimal(dataViewCombine[0][1].ToString());
                    }

                    if (GlobalContent.DBType == ProviderType.Access2007)
                    {
                        sql = "SELECT * FROM cb_Combine_QingDan_SC WHERE BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' AND InnerType='清单' and (typename(DanJia) = 'text' or typename(ExeDanJia)= 'text') AND (DanJia <> '' AND ExeDanJia<>'') ";
                    }
                    else if (GlobalContent.DBType == ProviderType.Sqlite)
                    {
                        sql = "SELECT * FROM cb_Combine_QingDan_SC WHERE BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' AND InnerType='清单' and (typeof(DanJia) = 'text' or typeof(ExeDanJia)= 'text') AND (DanJia !='' AND ExeDanJia!='') ";
                    }
                    DataView dvCombineZCIsValid = (DataView)dbHelp.ExecuteDataView(sql);
                    // The RowFilter selects rows by InnerType. The first column of the first '清单'
                    // row is subtracted from costZC, and the first column of the first '定额' row
                    // from excCostZC.
                    dvCombineZCIsValid.RowFilter = "InnerType='清单'";
                    if (dvCombineZCIsValid.Count != 0 && dvCombineZCIsValid[0][0].ToString() != "")
                    {
                        costZC -= Convert.ToDecimal(dvCombineZCIsValid[0][0].ToString());
                    }
                    dvCombineZCIsValid.RowFilter = "InnerType='定额'";
                    if (dvCombineZCIsValid.Count != 0 && dvCombineZCIsValid[0][0].ToString() != "")
                    {
                        excCostZC -= Convert.ToDecimal(dvCombineZCIsValid[0][0].ToString());
                    }
                    #endregion
                }
                else
                {
                    #region 市政
                    if (GlobalContent.DBType == ProviderType.Access2007)
                    {
                        sql = "SELECT * FROM cb_Combine_QingDan_SC WHERE BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' AND InnerType='定额' and (typename(DanJia) = 'text' or typename(CaiLiaoDanJia)= 'text2') AND (DanJia <> '' AND CaiLiaoDanJia<>'') ";
                    }
                    else if (GlobalContent.DBType == ProviderType.Sqlite)
                    {
                        sql = "SELECT * FROM cb_Combine_QingDan_SC WHERE BiaoDuanGuid='" + EscapeSql(BiaoDuanGuid) + "' AND InnerType='定额' and (typeof(DanJia) = 'text' or typeof(CaiLiaoDanJia)= 'text2') AND (DanJia !='' AND CaiLiaoDanJia!='') ";
                    }
                    // The same filter-and-subtract steps as the other branch, applied to the rows
                    // this query returns.
                    DataView dvCombineDEIsValid = (DataView)dbHelp.ExecuteDataView(sql);
                    dvCombineDEIsValid.RowFilter = "InnerType='清单'";
                    if (dvCombineDEIsValid.Count != 0 && dvCombineDEIsValid[0][0].ToString() != "")
                    {
                        costZC -= Convert.ToDecimal(dvCombineDEIsValid[0][0].ToString());
                    }
                    dvCombineDEIsValid.RowFilter = "InnerType='定额'";
                    if (dvCombineDEIsValid.Count != 0 && dvCombineDEIsValid[0][0].ToString() != "")
                    {
                        excCostZC -= Convert.ToDecimal(dvCombineDEIsValid[0][0].ToString());
                    }
                    #endregion
                }

                decimal preBJScore = 0;
                // Example: with costZC 90 and excCostZC 100, the gap is |100-90|/100 = 0.1. A
                // ratio of 0.05 gives a result of 90, while a ratio of 0.2 leaves it at 0. An
                // excCostZC of 0 throws a DivideByZeroException.
                if (Math.Abs(excCostZC - costZC) / excCostZC > BphCuoShiBJRatio)
                {
                    preBJScore += costZC;
                }
                // The same string is stored under "PreLuoBiaoFen" and returned, so callers and the
                // stored value agree.
                dbBiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "PreLuoBiaoFen", preBJScore.ToString());
                return preBJScore.ToString();
            }
            catch (Exception ex)
            {
                // Any failure, including a conversion or division error, is passed on to the
                // caller.
                throw ex;
            }
        }

        public void SetBphBJCompareRatio(string BiaoDuanGuid)
        {
            string sql = "";
            string ratio = "";
            try
            {
                // Each of the four queries embeds the GUID between fixed text and returns a single
                // string.
                sql = "BphRatioQuery1" + EscapeSql(BiaoDuanGuid) + "BphRatioQuery1End";
                string ratio1 = dbHelp.ExecuteToString(sql);
                sql = "BphRatioQuery2" + EscapeSql(BiaoDuanGuid) + "BphRatioQuery2End";
                string ratio2 = dbHelp.ExecuteToString(sql);
                sql = "BphRatioQuery3" + EscapeSql(BiaoDuanGuid) + "BphRatioQuery3End";
                string ratio3 = dbHelp.ExecuteToString(sql);
                sql = "BphRatioQuery4" + EscapeSql(BiaoDuanGuid) + "BphRatioQuery4End";
                string ratio4 = dbHelp.ExecuteToString(sql);

                // The first result that is neither its own excluded value nor empty wins. For
                // example, an empty ratio1 and a usable ratio2 select ratio2, and if none is
                // usable, "DefaultRatio" is used.
                if (ratio1 != "InvalidValue1" && ratio1 != "")
                {
                    ratio = ratio1;
                }
                else if (ratio2 != "InvalidValue2" && ratio2 != "")
                {
                    ratio = ratio2;
                }
                else if (ratio3 != "InvalidValue3" && ratio3 != "")
                {
                    ratio = ratio3;
                }
                else if (ratio4 != "InvalidValue4" && ratio4 != "")
                {
                    ratio = ratio4;
                }
                else
                {
                    ratio = "DefaultRatio";
                }
                // Stored before the division, so the chosen ratio persists even if the conversion
                // below fails.
                dbBiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphRatioKey", ratio);

                // Gets the value from a new DB_PingBiao_Tb_QingDanItem. For example, 50 with a
                // ratio of "0.5" stores 100. A non-numeric ratio throws a FormatException, and a
                // ratio of zero throws a DivideByZeroException.
                decimal fenBuBJ = Convert.ToDecimal(new DB_PingBiao_Tb_QingDanItem().GetBphFenBuBJ(BiaoDuanGuid));
                decimal compareRatio = fenBuBJ / Convert.ToDecimal(ratio);
                dbBiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCompareRatioKey", compareRatio.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
