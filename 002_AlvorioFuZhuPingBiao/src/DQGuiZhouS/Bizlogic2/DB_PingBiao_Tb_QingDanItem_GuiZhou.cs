/*
 * Computes a bid-section price imbalance figure and stores it with the section. The calculation
 * saves the threshold ratio as a section extension value, runs two provider-specific queries, and
 * adjusts totals y and x with filtered rows of the second query. If the gap |x−y|/x exceeds the
 * ratio, y becomes the result; otherwise it is 0. The result is written back as another extension
 * value and returned as a string. The constructor creates both database helpers, so an instance is
 * ready once built. The static helpers are thin casts and decimal arithmetic over the same
 * operations.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using Alvorio.FuZhu.PingBiao.Core.Global;

namespace Alvorio.FuZhu.PingBiao.DQGuiZhouS.Bizlogic2
{
    public partial class DB_PingBiao_Tb_QingDanItem_GuiZhou
    {

        private DBOperateBase cr;
        /// <summary>
        /// Used twice per calculation: once to save the threshold before querying and once to save
        /// the computed value.
        /// </summary>
        private DB_PingBiao_BiaoDuan db_BiaoDuan;

        /// <summary>
        /// 贵州投标价格不平衡指数实时计算
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="BphCuoShiBJRatio"></param>
        /// <returns></returns>
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            string QingDanItemSql;
            string result;

            try
            {
                //实时修改阀值参数
                db_BiaoDuan.SetBiaoDuanExtValue(BiaoDuanGuid, ResourceLookup.ResourceStrings.MxyffIRKp(30780), BphCuoShiBJRatio.ToString());

                // Doubling single quotes keeps the identifier inside the quoted SQL literal it is
                // concatenated into; null becomes an empty string.
                string safeGuid = (BiaoDuanGuid ?? "").Replace("'", "''");

                QingDanItemSql = "";
                // Only Access2007 and Sqlite produce SQL text; for any other provider the query
                // stays empty and is still executed.
                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    QingDanItemSql = ResourceLookup.ResourceStrings.MxyffIRKp(30816) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(31602);
                }
                else if (GlobalContent.DBType == ProviderType.Sqlite)
                {
                    QingDanItemSql = ResourceLookup.ResourceStrings.MxyffIRKp(31608) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(32394);
                }

                DataView dv1 = cr.ExecuteDataView(QingDanItemSql);

                decimal y = 0;
                // A null column gives "" through ToString, so y stays 0 both when no rows come
                // back and when the sum is null.
                if (dv1.Count != 0 && dv1[0][0].ToString() != "")
                {
                    y = Convert.ToDecimal(dv1[0][0].ToString());
                }

                // x starts at 1 rather than 0, so with an empty first result the later division
                // gets a nonzero denominator.
                decimal x = 1;
                if (dv1.Count != 0 && dv1[0][1].ToString() != "")
                {
                    x = Convert.ToDecimal(dv1[0][1].ToString());
                }

                if (GlobalContent.DBType == ProviderType.Access2007)
                {
                    QingDanItemSql = ResourceLookup.ResourceStrings.MxyffIRKp(32400) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(32566);
                }
                else if (GlobalContent.DBType == ProviderType.Sqlite)
                {
                    QingDanItemSql = ResourceLookup.ResourceStrings.MxyffIRKp(32650) + safeGuid + ResourceLookup.ResourceStrings.MxyffIRKp(32816);
                }

                DataView dv2 = cr.ExecuteDataView(QingDanItemSql);

                // The filter narrows dv2 to the rows it matches, and the first column of the first
                // matching row is subtracted from y.
                dv2.RowFilter = ResourceLookup.ResourceStrings.MxyffIRKp(32900);
                if (dv2.Count != 0 && dv2[0][0].ToString() != "")
                {
                    y = Subtract(y, Convert.ToDecimal(dv2[0][0].ToString()));
                }

                // Assigning RowFilter again replaces the earlier filter instead of combining with
                // it.
                dv2.RowFilter = ResourceLookup.ResourceStrings.MxyffIRKp(32942);
                if (dv2.Count != 0 && dv2[0][0].ToString() != "")
                {
                    x = Subtract(x, Convert.ToDecimal(dv2[0][0].ToString()));
                }

                decimal z = 0;
                // Worked example: x=100, y=80 and ratio 0.15 give |100−80|/100 = 0.2 > 0.15, so z
                // = 80; with ratio 0.25, z stays 0. If x is 0 after the subtraction, Divide throws
                // DivideByZeroException.
                bool gg2 = IsGreaterThan(Divide(GetAbsolute(Subtract(x, y)), x), BphCuoShiBJRatio);
                if (gg2)
                {
                    z = Add(z, y);
                }

                // z is stored even when it is 0, so an earlier stored value is overwritten
                // whenever the gap is within the threshold.
                SetSectionExtValue(db_BiaoDuan, BiaoDuanGuid, ResourceLookup.ResourceStrings.MxyffIRKp(32982), z.ToString());

                result = z.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }


        /// <summary>
        /// 构造数据操作类对象
        /// </summary>
        public DB_PingBiao_Tb_QingDanItem_GuiZhou()
        {
            cr = new DBOperateBase();
            db_BiaoDuan = new DB_PingBiao_BiaoDuan();
            // Runs after both helpers are assigned, so it sees a fully built instance.
            InitializeInstance(this);
        }

        /// <summary>
        /// Arguments of the wrong type fail the casts with InvalidCastException.
        /// </summary>
        internal static void SetSectionExtValue(object o, object @as, object by, object @do)
        {
            ((DB_PingBiao_BiaoDuan)o).SetBiaoDuanExtValue((string)(@as), (string)(by), (string)(@do));
        }

        internal static ProviderType GetDbProviderType()
        {
            return GlobalContent.DBType;
        }

        internal static object ConcatStrings(object o, object @as, object by)
        {
            return (string)(o) + (string)(@as) + (string)(by);
        }

        internal static object ExecuteDataView6(object o, object @as)
        {
            return ((DBOperateBase)(o)).ExecuteDataView((string)(@as));
        }

        internal static int GetRowCount(object o)
        {
            return ((DataView)(o)).Count;
        }

        internal static object GetViewRow(object o, int @as)
        {
            return ((DataView)(o))[@as];
        }

        internal static object GetRowField(object o, int @as)
        {
            return ((DataRowView)(o))[@as];
        }

        internal static bool IsStringNotEqual(object o, object @as)
        {
            return (string)(o) != (string)(@as);
        }

        /// <summary>
        /// Parses with the current culture, so the decimal separator depends on thread settings.
        /// </summary>
        internal static decimal ConvertToDecimal(object o)
        {
            return Convert.ToDecimal((string)(o));
        }

        internal static void SetRowFilter(object o, object @as)
        {
            ((DataView)(o)).RowFilter = (string)(@as);
        }

        /// <summary>
        /// Decimal arithmetic throws OverflowException instead of wrapping when a result leaves the
        /// decimal range.
        /// </summary>
        internal static decimal Subtract(decimal o, decimal @as)
        {
            return o - @as;
        }

        internal static decimal GetAbsolute(decimal o)
        {
            return Math.Abs(o);
        }

        /// <summary>
        /// Throws DivideByZeroException when the divisor is 0.
        /// </summary>
        internal static decimal Divide(decimal o, decimal @as)
        {
            return o / @as;
        }

        internal static bool IsGreaterThan(decimal o, decimal @as)
        {
            return o > @as;
        }

        internal static decimal Add(decimal o, decimal @as)
        {
            return o + @as;
        }
    }
}
