/*
 * Computes and stores a deviation value for one bid section. The ratio is saved to the section's
 * extended values first. Two queries on the item table then supply a quote average and a
 * comparison average, and each is reduced by a matching row from the limit query. The outcome is
 * saved as the BphCuoShiValue extended value and also returned as a string.
 */
using System;
using System.Linq;
using System.Data;

using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;

namespace Alvorio.FuZhu.PingBiao.HeiLongJiangS.Bizlogic2
{
    public class DB_PingBiao_Tb_QingDanItem_HeiLongJiang
    {
        #region 变量
        private DBOperateBase DB;         
        /// <summary>
        /// 标段
        /// </summary>
        private DB_PingBiao_BiaoDuan DB_BiaoDuan;
        #endregion

        public DB_PingBiao_Tb_QingDanItem_HeiLongJiang()
        {
            DB = new DBOperateBase();
            DB_BiaoDuan = new DB_PingBiao_BiaoDuan();
        }


        /// <summary>
        /// 计算偏差合格率
        /// </summary>
        /// <returns></returns>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            // The ratio is written before any calculation, so it stays saved even if a later step
            // throws.
            try
            {
                //更新BphCuoShiBJRatio
                DB_BiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, PingBiao.Core.Common.P.BiaoDuanExt.BphCuoShiBJRatio, BphCuoShiBJRatio.ToString());

                 #region 合理限价与报价均值偏差合格面限制清单表计算
                string SqlString = "";
                DataView dv;
                DataView dv1;
                // Single quotes are doubled so the guid fits inside the quoted SQL literal, and a
                // null guid becomes an empty string.
                string SafeBiaoDuanGuid = (BiaoDuanGuid ?? "").Replace("'", "''");

                if (Core.Global.GlobalContent.DBType == Core.DB.DBCommon.ProviderType.Access2007)
                {
                    SqlString = string.Format(@"select * from Tb_QingDanItem_HeiLongJiang where BiaoDuanGuid='{0}' and XuHao3='{1}'",
                                                        SafeBiaoDuanGuid, PingBiao.Core.Common.P.PingBiao.QDXuHao3);
                }
                else if (Core.Global.GlobalContent.DBType == Core.DB.DBCommon.ProviderType.Sqlite)
                {
                    SqlString = string.Format(@"select * from Tb_QingDanItem_HeiLongJiang where BiaoDuanGuid='{0}' and XuHao3*1='{1}'",
                                                        SafeBiaoDuanGuid, PingBiao.Core.Common.P.PingBiao.QDXuHao3);
                }

                dv = (DataView)DB.ExecuteDataView(SqlString);

                decimal BaoJiaAverageValue = 0;
                // Only the first row is read, taking its first and second columns; a missing row
                // or an empty cell keeps the default.
                if (dv.Count > 0)
                {
                    if (dv[0][0].ToString() != "")
                    {
                        BaoJiaAverageValue = Convert.ToDecimal(dv[0][0].ToString());
                    }
                }

                // This starts at 1, not 0, because it is the divisor in the deviation test below.
                decimal WeiFanBaoJiaAverageValue = 1;
                if (dv.Count > 0)
                {
                    if (dv[0][1].ToString() != "")
                    {
                        WeiFanBaoJiaAverageValue = Convert.ToDecimal(dv[0][1].ToString());
                    }
                }

                //获取合理限价
                if (Core.Global.GlobalContent.DBType == Core.DB.DBCommon.ProviderType.Access2007)
                {
                    SqlString = string.Format(@"select * from Tb_QingDanItem_HeiLongJiang where BiaoDuanGuid='{0}' and XuHao3='{1}'",
                                                    SafeBiaoDuanGuid, Core.Common.P.PingBiao.QDXuHao3LiMit);
                }
                else if (Core.Global.GlobalContent.DBType == Core.DB.DBCommon.ProviderType.Sqlite)
                {
                    SqlString = string.Format(@"select * from Tb_QingDanItem_HeiLongJiang where BiaoDuanGuid='{0}' and XuHao3*1='{1}'",
                                                    SafeBiaoDuanGuid, Core.Common.P.PingBiao.QDXuHao3LiMit);
                }
                dv1 = (DataView)DB.ExecuteDataView(SqlString);

                // This filter keeps rows whose XuHao3 is 0, and the first column of the first such
                // row is subtracted from the quote average.
                dv1.RowFilter = string.Format(" XuHao3='{0}'", "0");
                if (dv1.Count > 0)
                {
                    if (dv1[0][0].ToString() != "")
                    {
                        BaoJiaAverageValue = BaoJiaAverageValue - Convert.ToDecimal(dv1[0][0].ToString());
                    }
                }

                // Setting RowFilter again replaces the earlier filter instead of combining with
                // it, so this picks the first row with XuHao1 equal to 0 from the whole result.
                dv1.RowFilter = string.Format(" XuHao1='{0}'", "0");
                if (dv1.Count > 0)
                {
                    if (dv1[0][0].ToString() != "")
                    {
                        WeiFanBaoJiaAverageValue = WeiFanBaoJiaAverageValue - Convert.ToDecimal(dv1[0][0].ToString());
                    }
                }

                decimal BphCuoShiValue = 0;
                // This tests the relative gap against the comparison average. For example, with a
                // quote average of 100, a comparison of 120 and a ratio of 0.1, |120-100|/120 ≈
                // 0.167 > 0.1, so the value becomes 100. With a ratio of 0.2 it stays 0. A
                // comparison average of zero after subtraction throws DivideByZeroException.
                if (Math.Abs(WeiFanBaoJiaAverageValue - BaoJiaAverageValue) / WeiFanBaoJiaAverageValue > BphCuoShiBJRatio)
                {
                    BphCuoShiValue = BphCuoShiValue + BaoJiaAverageValue;
                }

                // The result is saved even when it is 0, which overwrites any earlier value stored
                // for the section.
                DB_BiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiValue", BphCuoShiValue.ToString());
                #endregion

                return BphCuoShiValue.ToString();
            }
            catch (Exception ex)
            {
                // Conversion, query or division failures all reach the caller, and the ratio
                // written at the start is not undone here.
                throw ex;
            }
        }
    }
}
