/*
 * Reads priced bill-item rows (Tb_QingDanItem) for one section, identified by BiaoDuanGuid, and
 * derives comparison figures that it stores back on that section. Each query is built per database
 * provider: Access 2007 and SQLite get their own SQL text, and SQLite can get extra text for
 * certain project types. GetBphFenBuCalcuate sums the items whose deviation exceeds a ratio.
 * SetBphBJCompareRatio picks a base value and divides a total by it. Both save their results
 * through the shared biaoDuanDb as named extension values. The static helpers wrap casts,
 * arithmetic and data access as separate non-inlined calls.
 */
using System;
using System.Data;
using Alvorio.FuZhu.PingBiao.Core.DB;
using Alvorio.FuZhu.PingBiao.Core.DB.DBHelper;
using Alvorio.FuZhu.PingBiao.Core.BaseDB;
using Alvorio.FuZhu.PingBiao.Core.Global;
using Alvorio.FuZhu.PingBiao.Bizlogic2.Eco.XiangXiPS;
using CalroVo.Bizlogic.QingBiaoModel;
using DBCommon = Alvorio.FuZhu.PingBiao.Core.DB.DBCommon;

namespace Alvorio.FuZhu.PingBiao.MiveTro.Bizlogic2
{
    public partial class DB_PingBiao_Tb_QingDanItem_MianYang
    {

        /// <summary>
        /// Runs every query in this class; it is created once in the constructor and shared by all
        /// methods.
        /// </summary>
        private DBOperateBase dbOperate;


        /// <summary>
        /// Writes the computed figures back to the section as named extension values.
        /// </summary>
        private DB_PingBiao_BiaoDuan biaoDuanDb;

        public DB_PingBiao_Tb_QingDanItem_MianYang()
        {
            // Runs before either field is created, so the bootstrap initialisation is done before
            // any database object exists.
            InitializeDependencies();
            dbOperate = new DBOperateBase();
            biaoDuanDb = new DB_PingBiao_BiaoDuan();
            // Runs after both fields are assigned, so the hook receives an instance that is ready
            // to use.
            OnCreated(this);
        }

        /// <summary>
        /// 获取清单比较数据
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <returns></returns>
        public DataView GetQingDanCompareByBD(string BiaoDuanGuid)
        {
            DataView av;
            string sqlStr = "";
            try
            {
                // Any provider other than Access 2007 or SQLite leaves sqlStr empty, and that
                // empty text goes to ExecuteDataView.
                if (DBCommon.ProviderType.Access2007 == GetProviderType())
                {
                    // Access orders by Tb_IndexID as stored. Merged rows (Tb_IsHeBing=0 filter)
                    // are excluded in both variants.
                    sqlStr = (@"SELECT B.Tb_Code AS Tb_Code,B.Tb_Name AS Tb_Name,
                        B.Tb_DanWei AS Tb_DanWei,B.Tb_ShuLiang AS Tb_ShuLiang,
                        B.Tb_GongChengLiang AS Tb_GongChengLiang,BphInfoQC AS Tb_HeGePin,
                        [Tb_MianYangBz],Tb_MianYangPDBz,bpfgrade AS Tb_LuDuChaHeValue,
                        bpfbaseval AS Tb_JuPingYWCoef
                        FROM  [Tb_QingDanItem] B 
                    WHERE  B.Tb_BiaoDuanGuid = '" + QuoteSql(BiaoDuanGuid) + "'  and Tb_IsHeBing=0  ORDER BY B.Tb_IndexID ASC");
                }
                else if (DBCommon.ProviderType.Sqlite == GetProviderType())
                {
                    // The SQLite variant also returns Tb_IndexID and casts it for ordering, so
                    // text indexes sort numerically: "9" comes before "10", where a text sort
                    // would put "10" first.
                    sqlStr = (@"SELECT B.Tb_Code AS Tb_Code,B.Tb_Name AS Tb_Name,
                        B.Tb_DanWei AS Tb_DanWei,B.Tb_ShuLiang AS Tb_ShuLiang,
                        B.Tb_GongChengLiang AS Tb_GongChengLiang,BphInfoQC AS Tb_HeGePin,
                        [Tb_MianYangBz],Tb_MianYangPDBz,bpfgrade AS Tb_LuDuChaHeValue,
                        bpfbaseval AS Tb_JuPingYWCoef,Tb_IndexID
                        FROM  [Tb_QingDanItem] B 
                    WHERE  B.Tb_BiaoDuanGuid = '" + QuoteSql(BiaoDuanGuid) + "'  and Tb_IsHeBing=0 ORDER BY CAST(B.Tb_IndexID as decimal(18,2)) ASC");
                    // For this project type, a resource string is appended after the ORDER BY
                    // clause.
                    if (IsStringEqual(GetProjectType(GetGlobalProject()), "广东市政"))
                    {
                        sqlStr += ResourceLookup.ResourceStrings.GetString(42550);
                    }
                }
                av = dbOperate.ExecuteDataView(sqlStr);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return av;

        }

        /// <summary>
        /// 获取比较偏差值（除以评标基准价）
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        /// <param name="BphFenBuBJRatio">选择分步分项 清单 评标基准价计算时，分步分项直接的评标基准价，分布分项比例（例 1.00）</param>
        /// <returns></returns>
        public string GetBphFenBuCalcuate(string BiaoDuanGuid, decimal BphFenBuBJRatio)
        {
            try
            {
                // The ratio is stored on the section before the query runs, so it is saved even if
                // parsing a row fails later.
                biaoDuanDb.SetBiaoDuanExtValue(BiaoDuanGuid, "BphFenBuBJRatio", BphFenBuBJRatio.ToString());
                string sqlStr = "";
                if (DBCommon.ProviderType.Access2007 == GetProviderType())
                {
                    sqlStr = (@"select Tb_IndexID,Tb_ShuLiang,BphInfoQC,Tb_MianYangBz,isBphBaseVal
                         from  Tb_QingDanItem where Tb_BiaoDuanGuid='" + QuoteSql(BiaoDuanGuid) + "'  and Tb_IsHeBing=0 ");
                }
                else if (DBCommon.ProviderType.Sqlite == GetProviderType())
                {
                    sqlStr = (@"select Tb_IndexID,Tb_ShuLiang,BphInfoQC,Tb_MianYangBz,IsBphBaseVal
                         from  Tb_QingDanItem where Tb_BiaoDuanGuid='" + QuoteSql(BiaoDuanGuid) + "'  and Tb_IsHeBing=0");
                    if (IsStringEqual(GetProjectType(GetGlobalProject()), ResourceLookup.ResourceStrings.GetString(43926)))
                    {
                        sqlStr += ResourceLookup.ResourceStrings.GetString(43932);
                    }
                }
                // The column order of the SELECT fixes the positions read below: 1 = Tb_ShuLiang,
                // 2 = BphInfoQC, 3 = Tb_MianYangBz.
                DataView av = dbOperate.ExecuteDataView(sqlStr);
                //分步分项比例直接调整
                decimal BphBJ = 0;
                DataTable dt = av.Table;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each cell is turned to text and parsed with NumberStyles.Float under the
                    // current culture. A NULL cell gives an empty string, and decimal.Parse then
                    // throws FormatException, which aborts the whole sum.
                    decimal QDValue = decimal.Parse(dt.Rows[i][3].ToString(), System.Globalization.NumberStyles.Float);
                    decimal BphInfoQC = decimal.Parse(dt.Rows[i][2].ToString(), System.Globalization.NumberStyles.Float);
                    decimal Tb_ShuLiang = decimal.Parse(dt.Rows[i][1].ToString(), System.Globalization.NumberStyles.Float);
                    // Rows with a zero BphInfoQC are skipped, which keeps the division below from
                    // dividing by zero.
                    if (BphInfoQC != 0)
                    {
                        // Example: with a Tb_MianYangBz value of 110, BphInfoQC of 100 and a ratio
                        // of 0.05, |110 - 100| / 100 = 0.1 > 0.05, so 100 × Tb_ShuLiang is added.
                        // A deviation exactly equal to the ratio is not counted.
                        if (Math.Abs((QDValue - BphInfoQC) / BphInfoQC) > Convert.ToDecimal(BphFenBuBJRatio))
                        {
                            BphBJ += BphInfoQC * Tb_ShuLiang;
                        }
                    }
                }
                // Persists the total under a resource-named key before returning the same value as
                // text.
                biaoDuanDb.SetBiaoDuanExtValue(BiaoDuanGuid, ResourceLookup.ResourceStrings.GetString(43958), BphBJ.ToString());
                return BphBJ.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 设置比较比率
        /// </summary>
        /// <param name="BiaoDuanGuid"></param>
        public void SetBphBJCompareRatio(string BiaoDuanGuid)
        {
            // Nothing is read or written unless resource flag 12 is set.
            if (!ResourceLookup.ResourceStrings.GetFlag(12))
            {
                return;
            }
            string sqlStr = "";
            string baseValue = "";
            try
            {
                // value1 to value4 come from four queries on the same section, each passed through
                // ExecuteToString on the shared connection.
                sqlStr = @"select Tb_XiuGaiValue,Tb_MianYangBz,Tb_ShuLiangFormula,Tb_IndexID,Tb_ShuLiang,BphInfoQC
                         from  Tb_QingDanItem where Tb_BiaoDuanGuid='" + QuoteSql(BiaoDuanGuid) + "' " + @"";
                string value1 = (string)ExecuteToString3(dbOperate, sqlStr);

                sqlStr = ResourceLookup.ResourceStrings.GetString(44228) + QuoteSql(BiaoDuanGuid) + ResourceLookup.ResourceStrings.GetString(44392);
                string value2 = (string)ExecuteToString3(dbOperate, sqlStr);

                sqlStr = ResourceLookup.ResourceStrings.GetString(44474) + QuoteSql(BiaoDuanGuid) + ResourceLookup.ResourceStrings.GetString(44638);
                string value3 = (string)ExecuteToString3(dbOperate, sqlStr);

                sqlStr = ResourceLookup.ResourceStrings.GetString(44720) + QuoteSql(BiaoDuanGuid) + ResourceLookup.ResourceStrings.GetString(44884);
                string value4 = (string)ExecuteToString3(dbOperate, sqlStr);

                // The first candidate that is non-empty and differs from its paired resource
                // string becomes the base. If none qualifies, a resource default is used. The
                // chosen base is stored before the ratio is computed.
                if (value1 != ResourceLookup.ResourceStrings.GetString(44966) && value1 != "")
                {
                    baseValue = value1;
                }
                else if (value2 != ResourceLookup.ResourceStrings.GetString(44972) && value2 != "")
                {
                    baseValue = value2;
                }
                else if (value3 != ResourceLookup.ResourceStrings.GetString(44978) && value3 != "")
                {
                    baseValue = value3;
                }
                else if (value4 != ResourceLookup.ResourceStrings.GetString(44984) && value4 != "")
                {
                    baseValue = value4;
                }
                else
                {
                    baseValue = ResourceLookup.ResourceStrings.GetString(44990);
                }

                biaoDuanDb.SetBiaoDuanExtValue(BiaoDuanGuid, ResourceLookup.ResourceStrings.GetString(44996), baseValue);

                // The total comes from a fresh DB_PingBiao_Tb_QingDanItem instance, not from this
                // class. Convert.ToDecimal returns 0 for a null string and throws for an empty
                // one.
                decimal BphBJ = ToDecimalFromString(new DB_PingBiao_Tb_QingDanItem().GetBphFenBuBJ(BiaoDuanGuid));
                // Example: a total of 50 over a base of 200 gives 0.25. A base that converts to 0
                // throws DivideByZeroException before the ratio is stored.
                decimal ratio = BphBJ / ToDecimalFromString(baseValue);
                biaoDuanDb.SetBiaoDuanExtValue(BiaoDuanGuid, ResourceLookup.ResourceStrings.GetString(45022), ratio.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Doubles each apostrophe so the value stays inside the quoted SQL literal: O'Neil becomes
        /// O''Neil. Null is returned unchanged and concatenates as empty text.
        /// </summary>
        private static string QuoteSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Reads the global provider on every call, so each branch test sees the current setting.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Alvorio.FuZhu.PingBiao.Core.DB.DBCommon.ProviderType GetProviderType()
        {
            return GlobalContent.DBType;
        }
        /// <summary>
        /// Each argument is cast to string, so a non-string throws InvalidCastException; null parts
        /// concatenate as empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatThreeStrings(object o, object @as, object by)
        {
            return ((string)o) + ((string)@as) + ((string)by);
        }
        /// <summary>
        /// Returns the global project as object; GetProjectType casts it to QingBiao_Pro.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetGlobalProject()
        {
            return GlobalQingBiao.gPro;
        }
        /// <summary>
        /// Throws InvalidCastException if the global project is not a QingBiao_Pro, and
        /// NullReferenceException if it is null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetProjectType(object o)
        {
            return ((QingBiao_Pro)o).ProjectType;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsStringEqual(object o, object @as)
        {
            return ((string)o) == ((string)@as);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ConcatTwoStrings(object o, object @as)
        {
            return ((string)o) + ((string)@as);
        }
        /// <summary>
        /// Casts the first argument to DBOperateBase and the second to string before running the
        /// query.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExecuteDataView5(object o, object @as)
        {
            return ((DBOperateBase)o).ExecuteDataView((string)@as);
        }
        /// <summary>
        /// Constant results; any condition built on them always takes the same branch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }
        /// <summary>
        /// Forwards to SetBiaoDuanExtValue in the order section guid, key, value, after casting
        /// each argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSegmentExtValue(object o, object @as, object by, object @do)
        {
            ((DB_PingBiao_BiaoDuan)o).SetBiaoDuanExtValue((string)@as, (string)by, (string)@do);
        }
        /// <summary>
        /// With GetRows, GetRow and GetCell, these form the chain view → table → rows → row → cell;
        /// each step casts its input and throws InvalidCastException on the wrong type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetDataTable(object o)
        {
            return ((DataView)o).Table;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRows(object o)
        {
            return ((DataTable)o).Rows;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRow(object o, int @as)
        {
            return ((DataRowCollection)o)[@as];
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCell(object o, int @as)
        {
            return ((DataRow)o)[@as];
        }
        /// <summary>
        /// Unlike the inline parsing above, the cell must already be a string; a DBNull or numeric
        /// cell fails the cast instead of being converted to text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal ParseDecimal(object o, System.Globalization.NumberStyles @as)
        {
            return decimal.Parse((string)o, @as);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsNotEqualDecimal(decimal o, decimal @as)
        {
            return o != @as;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Subtract(decimal o, decimal @as)
        {
            return o - @as;
        }
        /// <summary>
        /// Decimal division throws DivideByZeroException when the divisor is 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Divide(decimal o, decimal @as)
        {
            return o / @as;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Abs(decimal o)
        {
            return Math.Abs(o);
        }
        /// <summary>
        /// Converting a decimal to decimal returns the same value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal ToDecimal(decimal o)
        {
            return Convert.ToDecimal(o);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsGreater(decimal o, decimal @as)
        {
            return o > @as;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Multiply(decimal o, decimal @as)
        {
            return o * @as;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal Add(decimal o, decimal @as)
        {
            return o + @as;
        }
        /// <summary>
        /// InternalDataCollectionBase is the base of DataRowCollection, so the object passed from
        /// GetRows can be counted here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetCount(object o)
        {
            return ((InternalDataCollectionBase)o).Count;
        }
        /// <summary>
        /// Returns whatever ExecuteToString produces as object; callers cast it back to string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ExecuteToString3(object o, object @as)
        {
            return ((DBOperateBase)o).ExecuteToString((string)@as);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsNotEqualString(object o, object @as)
        {
            return ((string)o) != ((string)@as);
        }
        /// <summary>
        /// Convert.ToDecimal(string) uses the current culture; null gives 0, while empty or
        /// non-numeric text throws FormatException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static decimal ToDecimalFromString(object o)
        {
            return Convert.ToDecimal((string)o);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeDependencies()
        {
            Bootstrapper.Bootstrapper.Initialize();
        }
    }
}
