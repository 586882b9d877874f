/*
 * Computes a guarded total for one section identified by a GUID. It saves the ratio as an
 * extension value, then runs a provider-specific aggregate query that yields a sum (column 0) and
 * a base (column 1). A second query is filtered twice, and its first matching rows are subtracted
 * from the sum and the base. If the relative gap between base and sum exceeds the ratio, the sum
 * is stored and returned; otherwise zero is. The constructor creates the database operator and
 * section accessor that the method shares. The static helpers cast their object arguments back to
 * concrete types.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.Global;
using Alvorio.FuZhu.PingBiao.Core.DB;
using DBCommon = Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;
using DBHelper = Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;

namespace Alvorio.FuZhu.PingBiao.DQGuangXiS.Bizlogic2
{
    public partial class DB_PingBiao_Tb_QingDanItem_GuangXi
    {
        public string GetBphCuoShiCalcuate(string BiaoDuanGuid, decimal BphCuoShiBJRatio)
        {
            try
            {
                // The ratio is saved before any query, so it stays saved even if a later step
                // throws.
                SetExtValue(biaoDuanDb, BiaoDuanGuid, ResourceLookup.ResourceStrings.MxyffIRKp(33056), BphCuoShiBJRatio.ToString());
                // Single quotes are doubled because the GUID is concatenated directly into the SQL
                // text.
                string safeGuid = BiaoDuanGuid == null ? null : BiaoDuanGuid.Replace("'", "''");
                string sqlSum = "";
                // Only Access 2007 and SQLite get a query, so for other providers sqlSum keeps its
                // initial value.
                if (GetProviderType() == DBCommon.ProviderType.Access2007)
                {
                    sqlSum = (string)ConcatStrings(ResourceLookup.ResourceStrings.MxyffIRKp(33092), safeGuid, ResourceLookup.ResourceStrings.MxyffIRKp(33882));
                }
                else if (GetProviderType() == DBCommon.ProviderType.Sqlite)
                {
                    sqlSum = (string)ConcatStrings(ResourceLookup.ResourceStrings.MxyffIRKp(33888), safeGuid, ResourceLookup.ResourceStrings.MxyffIRKp(34678));
                }
                DataView dv = (DataView)QueryDataView(dbOperate, sqlSum);
                decimal sumValue = 0;
                // DBNull.ToString() returns an empty string, so the empty check also covers a NULL
                // aggregate and leaves the sum at 0.
                if (GetRowCount(dv) != 0 && IsNotEqual(GetColumnValue(GetRowView(dv, 0), 0).ToString(), ""))
                {
                    sumValue = ParseDecimal(GetColumnValue(GetRowView(dv, 0), 0).ToString());
                }
                // When there is no row or the base column is empty, the base stays 1, which gives
                // the final division a nonzero divisor. That holds unless the subtraction below
                // brings it to zero, in which case decimal division throws DivideByZeroException.
                decimal baseValue = decimal.One;
                if (GetRowCount(dv) != 0 && IsNotEqual(GetColumnValue(GetRowView(dv, 0), 1).ToString(), ""))
                {
                    baseValue = ParseDecimal(GetColumnValue(GetRowView(dv, 0), 1).ToString());
                }

                if (GetProviderType() == DBCommon.ProviderType.Access2007)
                {
                    sqlSum = (string)ConcatStrings(ResourceLookup.ResourceStrings.MxyffIRKp(34684), safeGuid, ResourceLookup.ResourceStrings.MxyffIRKp(34850));
                }
                else if (GetProviderType() == DBCommon.ProviderType.Sqlite)
                {
                    sqlSum = (string)ConcatStrings(ResourceLookup.ResourceStrings.MxyffIRKp(34926), safeGuid, ResourceLookup.ResourceStrings.MxyffIRKp(35092));
                }
                DataView itemView = (DataView)QueryDataView(dbOperate, sqlSum);
                // RowFilter replaces any earlier filter rather than combining with it. Row 0 is
                // then the first row matching this filter only.
                SetRowFilter(itemView, ResourceLookup.ResourceStrings.MxyffIRKp(35168));
                if (GetRowCount(itemView) != 0 && IsNotEqual(GetColumnValue(GetRowView(itemView, 0), 0).ToString(), ""))
                {
                    sumValue = Subtract(sumValue, ParseDecimal(GetColumnValue(GetRowView(itemView, 0), 0).ToString()));
                }
                SetRowFilter(itemView, ResourceLookup.ResourceStrings.MxyffIRKp(35210));
                if (GetRowCount(itemView) != 0 && IsNotEqual(GetColumnValue(GetRowView(itemView, 0), 0).ToString(), ""))
                {
                    baseValue = Subtract(baseValue, ParseDecimal(GetColumnValue(GetRowView(itemView, 0), 0).ToString()));
                }

                decimal result = 0;
                // Relative deviation is |base − sum| / base, compared strictly. For example, with
                // base 200, sum 150 and ratio 0.2, the deviation is 0.25, which is greater, so the
                // result is 150. With a ratio of 0.25 or more, the result is 0.
                if (IsGreaterThan(Divide(GetAbsolute(Subtract(baseValue, sumValue)), baseValue), BphCuoShiBJRatio))
                {
                    result = Add(result, sumValue);
                }
                // The stored extension value and the returned string come from the same decimal,
                // so they always match.
                SetExtValue(biaoDuanDb, BiaoDuanGuid, ResourceLookup.ResourceStrings.MxyffIRKp(35250), result.ToString());
                return result.ToString();
            }
            catch (Exception ex) { throw ex; }
        }
        DBHelper.DBOperateBase dbOperate;
        Alvorio.FuZhu.PingBiao.Core.BaseDB.DB_PingBiao_BiaoDuan biaoDuanDb;
        public DB_PingBiao_Tb_QingDanItem_GuangXi()
        {
            dbOperate = new PingBiao.Core.DB.DBHelper.DBOperateBase();
            biaoDuanDb = new Core.BaseDB.DB_PingBiao_BiaoDuan();
            TLAbUePkpcq9gGlGjXG(this);
        }

        /// <summary>
        /// Every helper casts its object arguments, so passing the wrong type throws
        /// InvalidCastException at the call.
        /// </summary>
        static void SetExtValue(object o, object @as, object by, object @do)
        {
            ((Core.BaseDB.DB_PingBiao_BiaoDuan)o).SetBiaoDuanExtValue((string)@as, (string)by, (string)@do);
        }
        static DBCommon.ProviderType GetProviderType()
        {
            return GlobalContent.DBType;
        }
        static object ConcatStrings(object o, object @as, object by)
        {
            return string.Concat((string)o, (string)@as, (string)by);
        }
        static object QueryDataView(object o, object @as)
        {
            return ((DBHelper.DBOperateBase)o).ExecuteDataView((string)@as);
        }
        static int GetRowCount(object o)
        {
            return ((DataView)o).Count;
        }
        static object GetRowView(object o, int @as)
        {
            return ((System.Data.DataView)o)[@as];
        }
        static object GetColumnValue(object o, int @as)
        {
            return ((DataRowView)o)[@as];
        }
        static bool IsNotEqual(object o, object @as)
        {
            // The string operator != compares contents, not references.
            return (string)o != (string)@as;
        }
        static decimal ParseDecimal(object o)
        {
            // Convert.ToDecimal returns 0 for a null string and parses using the current culture.
            return System.Convert.ToDecimal((string)o);
        }
        static void SetRowFilter(object o, object @as)
        {
            ((System.Data.DataView)o).RowFilter = (string)@as;
        }
        static decimal Subtract(decimal o, decimal @as)
        {
            return o - @as;
        }
        static decimal GetAbsolute(decimal o)
        {
            return System.Math.Abs(o);
        }
        static decimal Divide(decimal o, decimal @as)
        {
            return o / @as;
        }
        static bool IsGreaterThan(decimal o, decimal @as)
        {
            return o > @as;
        }
        static decimal Add(decimal o, decimal @as)
        {
            return o + @as;
        }
    }
}
