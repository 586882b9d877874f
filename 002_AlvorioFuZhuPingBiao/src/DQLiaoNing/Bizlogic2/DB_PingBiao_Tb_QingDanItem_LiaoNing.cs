/*
 * Recomputes a deviation-checked bid total for a bid section and saves it among the section's
 * extended values. It stores the ratio, then reads a total and a standard amount with a
 * provider-specific query. A second query supplies amounts, chosen by two row filters, that are
 * subtracted from each. The relative gap between the two is then tested against the ratio.
 */
using System;
using System.Data;

namespace Alvorio.FuZhu.PingBiao.DQLiaoNing.Bizlogic2
{
    /// <summary>
    /// 数据模型： 评标-清单（扩充模型）
    /// </summary>
    public class DB_PingBiao_Tb_QingDanItem_LiaoNing
    {
        Alvorio.FuZhu.PingBiao.Core.DB.DBHelper.DBOperateBase dBOperateBase = new Core.DB.DBHelper.DBOperateBase();
        Alvorio.FuZhu.PingBiao.Core.BaseDB.DB_PingBiao_BiaoDuan biaoDuan = new Core.BaseDB.DB_PingBiao_BiaoDuan();

        /// <summary>
        /// 重新计算投标偏差率
        /// </summary>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            //为了标段的缓存更新数据，以备后需统计只用
            biaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, "BphCuoShiBJRatio", BphCuoShiBJRatio.ToString());

            try
            {
                // Quotes are doubled because the identifier is concatenated into SQL text; a null
                // identifier stays null.
                string safeGuid = BiaoDuanGuid == null ? null : BiaoDuanGuid.Replace("'", "''");
                string sql = "";
                DataView dataView;
                // Only Access 2007 and SQLite get a query; under any other provider, sql stays
                // empty when passed to ExecuteDataView.
                if (Alvorio.FuZhu.PingBiao.Core.Global.GlobalContent.DBType == Alvorio.FuZhu.PingBiao.Core.DB.DBCommon.ProviderType.Access2007)
                {
                    sql = ResourceLookup.ResourceStrings.MxyffIRKp(2728) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(3514);
                }
                else if (Alvorio.FuZhu.PingBiao.Core.Global.GlobalContent.DBType == Alvorio.FuZhu.PingBiao.Core.DB.DBCommon.ProviderType.Sqlite)
                {
                    sql = ResourceLookup.ResourceStrings.MxyffIRKp(3520) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(4306);
                }
                dataView = (DataView)dBOperateBase.ExecuteDataView(sql);

                // Stays 0 when the query returns no row or an empty first column.
                decimal BphCuoShiBJSum = 0;//总报价
                if (dataView.Count != 0 && dataView[0][0].ToString() != "")
                {
                    BphCuoShiBJSum = Convert.ToDecimal(dataView[0][0].ToString());
                }
                // Defaults to 1 so the division below has a nonzero divisor when no standard
                // amount is found; if the later subtraction leaves it at 0, that division throws
                // DivideByZeroException.
                decimal BphCuoShiBJSumStd = 1;
                if (dataView.Count != 0 && dataView[0][1].ToString() != "")
                {
                    BphCuoShiBJSumStd = Convert.ToDecimal(dataView[0][1].ToString());
                }

                if (Alvorio.FuZhu.PingBiao.Core.Global.GlobalContent.DBType == Alvorio.FuZhu.PingBiao.Core.DB.DBCommon.ProviderType.Access2007)
                {
                    sql = ResourceLookup.ResourceStrings.MxyffIRKp(4312) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(4478);
                }
                else if (Alvorio.FuZhu.PingBiao.Core.Global.GlobalContent.DBType == Alvorio.FuZhu.PingBiao.Core.DB.DBCommon.ProviderType.Sqlite)
                {
                    sql = ResourceLookup.ResourceStrings.MxyffIRKp(4586) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(4752);
                }
                DataView partView = (DataView)dBOperateBase.ExecuteDataView(sql);

                // Only the first row matching this filter is subtracted from the total; the next
                // filter does the same for the standard amount.
                partView.RowFilter = ResourceLookup.ResourceStrings.MxyffIRKp(4860);
                if (partView.Count != 0 && partView[0][0].ToString() != "")
                {
                    BphCuoShiBJSum = BphCuoShiBJSum - Convert.ToDecimal(partView[0][0].ToString());
                }

                partView.RowFilter = ResourceLookup.ResourceStrings.MxyffIRKp(4902);
                if (partView.Count != 0 && partView[0][0].ToString() != "")
                {
                    BphCuoShiBJSumStd = BphCuoShiBJSumStd - Convert.ToDecimal(partView[0][0].ToString());
                }

                decimal BphCuoShiBJPfStb = 0;
                // Example: total 95, standard 100, ratio 0.03 gives |100 − 95| / 100 = 0.05 >
                // 0.03, so the result is 95; with ratio 0.05 the strict comparison fails and the
                // result stays 0.
                if (Math.Abs(BphCuoShiBJSumStd - BphCuoShiBJSum) / BphCuoShiBJSumStd > BphCuoShiBJRatio)
                {
                    BphCuoShiBJPfStb = BphCuoShiBJPfStb + BphCuoShiBJSum;
                }

                // The result is saved under a resource-table key, then returned as its decimal
                // string.
                biaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, ResourceLookup.ResourceStrings.MxyffIRKp(4942), BphCuoShiBJPfStb.ToString());
                return BphCuoShiBJPfStb.ToString();
            }
            catch (Exception err) { throw err; }
        }
    }
}
