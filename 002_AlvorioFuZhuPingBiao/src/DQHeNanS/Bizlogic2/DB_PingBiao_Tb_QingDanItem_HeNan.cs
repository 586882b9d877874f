/*
 * Computes a deviation value for one bid section from its Tb_QingDanItem rows and stores both the
 * input ratio and the result as section extension values through DB_PingBiao_BiaoDuan.
 * GetBphCuoShiCalcuate first saves the ratio, then reads the first row of an IsJiaShenIn=1 grouped
 * query and the lowest-average row of an IsJiaShenIn=2 query. It subtracts the second from the
 * first, compares the relative gap to the ratio, and stores and returns the outcome. The SQL text
 * is built for Sqlite or Access2007.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.Global;


namespace Alvorio.FuZhu.PingBiao.DQHeNanS.Bizlogic2
{
    public class DB_PingBiao_Tb_QingDanItem_HeNan
    {
        #region 全局变量池
        private DBOperateBase dbOperate = null;
        private DB_PingBiao_BiaoDuan biaoDuan;
        #endregion 全局变量池

        #region 构造函数
        public DB_PingBiao_Tb_QingDanItem_HeNan()
        {
            biaoDuan = new DB_PingBiao_BiaoDuan();
            dbOperate = new Alvorio.FuZhu.PingBiao.Core.DB.DBHelper.DBOperateBase();
        }
        #endregion 构造函数

        #region 业务逻辑实现
        /// <summary>
        /// 获得标段报价偏离程度计算结果
        /// </summary>
        /// <returns>偏离值</returns>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            string strSql = "";
            DataView fcv0 = null;
            // m_Condition1 starts at 1, not 0: when neither query returns rows, the final test
            // computes |1 - 0| / 1 = 1, so any ratio below 1 still yields m_Sum 0 without dividing
            // by zero.
            decimal m_Total = 0, m_Condition1 = 1;
            DataView fcv1 = null;
            decimal m_Sum = 0;
            // Single quotes are doubled so the GUID can sit inside the SQL string literals; for
            // example a'b becomes a''b, and a null GUID becomes an empty string.
            string safeGuid = (BiaoDuanGuid ?? "").Replace("'", "''");
            try
            {
                // The ratio is saved before any query runs, so it stays stored even when a later
                // step throws.
                biaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "1CuoShiBJRatio", BphCuoShiBJRatio.ToString());
                if (GlobalContent.DBType == Alvorio.FuZhu.PingBiao.Core.DB.DBCommon.ProviderType.Sqlite)
                {
                    strSql = "select WeiBiaoID as 各投标人, avg(cast(Total as numeric)) as 单价 from Tb_QingDanItem where BiaoDuanGuid='" + safeGuid + "' and CStr(WeiBiaoID)>'' and cast(QingDanType as float)=1 and IsJiaShenIn=1 group by WeiBiaoID having count(WeiBiaoID)>0 ";
                }
                else if (GlobalContent.DBType == Alvorio.FuZhu.PingBiao.Core.DB.DBCommon.ProviderType.Access2007)  
                {
                    strSql = "select WeiBiaoID as 各投标人, avg(cast(Total as numeric)) as 单价 from Tb_QingDanItem where BiaoDuanGuid='" + safeGuid + "' and Cstr(WeiBiaoID)>'' and cast(QingDanType as float)=1 and IsJiaShenIn=1 group by WeiBiaoID having count(WeiBiaoID)>0 ";
                }
                fcv0 = (DataView)dbOperate.ExecuteDataView(strSql);
                if (fcv0.Count > 0)
                {
                    // Only the first grouped row is read: its column 0 feeds m_Total and its
                    // column 1, the average, feeds m_Condition1, while empty values leave the
                    // defaults.
                    if (Convert.ToString(fcv0[0][0]) != "")  //不管是否确定报价名称，总之要不为空
                    {
                        m_Total = Convert.ToDecimal(fcv0[0][0].ToString());
                    }
                }
                if (fcv0.Count > 0)
                {
                    if (Convert.ToString(fcv0[0][1]) != "")
                    {
                        m_Condition1 = Convert.ToDecimal(fcv0[0][1].ToString());
                    }
                }

                if (GlobalContent.DBType == Alvorio.FuZhu.PingBiao.Core.DB.DBCommon.ProviderType.Sqlite)  
                {
                    // Ascending order on the average puts the bidder with the lowest average
                    // first, and only that row is used below.
                    strSql = "select WeiBiaoID as 各投标人, avg(cast(Total as decimal)) as 单价 from Tb_QingDanItem where BiaoDuanGuid='" + safeGuid + "' and CStr(WeiBiaoID)>'' and cast(QingDanType as float)=1 and IsJiaShenIn=2 group by WeiBiaoID order by avg(cast(Total as decimal))";
                }
                else if (GlobalContent.DBType == Alvorio.FuZhu.PingBiao.Core.DB.DBCommon.ProviderType.Access2007)
                {
                    strSql = "select WeiBiaoID as 各投标人, avg(cast(Total as decimal)) as 单价 from Tb_QingDanItem where BiaoDuanGuid='" + safeGuid + "' and Cstr(WeiBiaoID)>'' and cast(QingDanType as float)=1 and IsJiaShenIn=2 group by WeiBiaoID order by avg(cast(Total as decimal))";
                }
                fcv1 = (DataView)dbOperate.ExecuteDataView(strSql);
                fcv1.RowFilter = "";
                if (fcv1.Count > 0)
                {
                    if (Convert.ToString(fcv1[0][0]) != "")
                    {
                        // Both running values subtract the same first-row column 0, so the gap
                        // m_Condition1 - m_Total stays the same, though the denominator in the
                        // test below shifts.
                        m_Total -= Convert.ToDecimal(fcv1[0][0].ToString());
                    }
                }
                fcv1.RowFilter = "";
                if (fcv1.Count > 0)
                {
                    if (Convert.ToString(fcv1[0][0]) != "")
                    {
                        m_Condition1 -= Convert.ToDecimal(fcv1[0][0].ToString());
                    }
                }
                // Example: m_Condition1 100, m_Total 90 and ratio 0.05 give 10 / 100 = 0.1 > 0.05,
                // so m_Sum becomes 90; at or below the ratio it stays 0. A zero m_Condition1
                // throws DivideByZeroException.
                if (Math.Abs(m_Condition1 - m_Total) / m_Condition1 > BphCuoShiBJRatio) //且要不符合条件时才需要重新计算
                {
                    m_Sum += m_Total;
                }

                // The stored extension value is the same string that is returned, so later readers
                // see the same result as this caller.
                biaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "55BphCuoShiCalculate", m_Sum.ToString());
            }
            catch (Exception e)
            {
                throw e;
            }
            return m_Sum.ToString();
        }
        #endregion 业务逻辑实现

    }
}
