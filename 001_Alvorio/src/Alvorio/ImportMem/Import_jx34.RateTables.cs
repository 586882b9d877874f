/*
 * Two private lookup methods return fixed decimal figures from hard-coded tables, each chosen by
 * comparing three strings (code, category and level) against literals. GetRate checks category
 * first, then code, then level, and consults category again for the "标准" level. GetCoefficient
 * picks a sub-table by level and reads its value by category. Neither method reads or writes
 * fields, so they need no call order, and each returns 0 when no literal matches.
 */
using Alvorio;
using System.Transactions;

namespace Alvorio.ImportMem
{
    public partial class Import_jx34:Import
    {

        #region 获得保费及人数金额
        /// <summary>
        /// Returns a rate built from nested string comparisons. The NoInlining attribute makes the
        /// JIT keep this as a separate call rather than inlining it into callers. String == is
        /// ordinal and case-sensitive, so "f-1" or a value with trailing spaces matches nothing,
        /// and a null argument fails every test.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private decimal GetRate(string code, string category, string level)
        {
            // Stays 0 unless a branch assigns it, so an unknown mix of code, level and category
            // comes back as 0 rather than throwing.
            decimal returnDecimal = 0.0M;
            // Category "儿童" is tested before anything else and returns 11 outright, whatever code
            // and level hold.
            if (category == ("儿童"))
                return 11;
            else if (category == ("青年"))
            {
                // For "青年", the code (not the category) is matched against the Y-1, Y-5 and Y-18
                // literals, and level is ignored. The early return keeps these inputs out of the
                // F-code tables below, and any other code yields 0.
                if (code == ("Y-1"))
                    returnDecimal = 3.36M;
                else if (code == ("Y-5"))
                    returnDecimal = 3.3M;
                else if (code == ("Y-18"))
                    returnDecimal = 3.18M;
                return returnDecimal;
            }
            // Every F-code block from here to F-9 has the same shape: level I, II, III, "优秀" or
            // "较好" maps straight to a figure, while "标准" is split again by category. Example: code
            // F-1 with level II gives 3.32, and code F-1 with level "标准" and category Y-5 gives
            // 1.53.
            if (code == ("F-1"))
            {
                if (level == ("I"))
                    returnDecimal = 13.11M;
                else if (level == ("II"))
                    returnDecimal = 3.32M;
                else if (level == ("III"))
                    returnDecimal = 0.17M;
                else if (level == ("标准"))
                {
                    // Here category is compared against the Y literals; with "标准" and a category
                    // outside Y-1, Y-5 and Y-18, the value stays 0.
                    if (category == ("Y-1"))
                        returnDecimal = 1.84M;
                    else if (category == ("Y-5"))
                        returnDecimal = 1.53M;
                    else if (category == ("Y-18"))
                        returnDecimal = 0.92M;
                }
                else if (level == ("优秀"))
                    returnDecimal = 9.43M;
                else if (level == ("较好"))
                    returnDecimal = 4.04M;
            }
            // The code blocks are separate if statements, not an else-if chain, and none returns
            // early. Since code can equal at most one literal, at most one block assigns, and
            // control always reaches the final return.
            if (code == ("F-2"))
            {
                if (level == ("I"))
                    returnDecimal = 8.95M;
                else if (level == ("II"))
                    returnDecimal = 2.27M;
                else if (level == ("III"))
                    returnDecimal = 0.11M;
                else if (level == ("标准"))
                {
                    if (category == ("Y-1"))
                        returnDecimal = 0.83M;
                    else if (category == ("Y-5"))
                        returnDecimal = 0.69M;
                    else if (category == ("Y-18"))
                        returnDecimal = 0.42M;
                }
                else if (level == ("优秀"))
                    returnDecimal = 8.26M;
                else if (level == ("较好"))
                    returnDecimal = 3.54M;
            }
            if (code == ("F-3"))
            {
                if (level == ("I"))
                    returnDecimal = 12.5M;
                else if (level == ("II"))
                    returnDecimal = 3.16M;
                else if (level == ("III"))
                    returnDecimal = 0.16M;
                else if (level == ("标准"))
                {
                    if (category == ("Y-1"))
                        returnDecimal = 1.85M;
                    else if (category == ("Y-5"))
                        returnDecimal = 1.54M;
                    else if (category == ("Y-18"))
                        returnDecimal = 0.93M;
                }
                else if (level == ("优秀"))
                    returnDecimal = 8.62M;
                else if (level == ("较好"))
                    returnDecimal = 3.69M;
            }
            if (code == ("F-4"))
            {
                if (level == ("I"))
                    returnDecimal = 12.32M;
                else if (level == ("II"))
                    returnDecimal = 3.12M;
                else if (level == ("III"))
                    returnDecimal = 0.16M;
                else if (level == ("标准"))
                {
                    if (category == ("Y-1"))
                        returnDecimal = 2.84M;
                    else if (category == ("Y-5"))
                        returnDecimal = 2.36M;
                    else if (category == ("Y-18"))
                        returnDecimal = 1.42M;
                }
                else if (level == ("优秀"))
                    returnDecimal = 6.73M;
                else if (level == ("较好"))
                    returnDecimal = 2.89M;
            }
            if (code == ("F-5"))
            {
                if (level == ("I"))
                    returnDecimal = 8.97M;
                else if (level == ("II"))
                    returnDecimal = 2.27M;
                else if (level == ("III"))
                    returnDecimal = 0.11M;
                else if (level == ("标准"))
                {
                    if (category == ("Y-1"))
                        returnDecimal = 2.18M;
                    else if (category == ("Y-5"))
                        returnDecimal = 1.81M;
                    else if (category == ("Y-18"))
                        returnDecimal = 1.09M;
                }
                else if (level == ("优秀"))
                    returnDecimal = 4.36M;
                else if (level == ("较好"))
                    returnDecimal = 1.87M;
            }
            if (code == ("F-6"))
            {
                if (level == ("I"))
                    returnDecimal = 14.23M;
                else if (level == ("II"))
                    returnDecimal = 3.6M;
                else if (level == ("III"))
                    returnDecimal = 0.18M;
                else if (level == ("标准"))
                {
                    if (category == ("Y-1"))
                        returnDecimal = 1.11M;
                    else if (category == ("Y-5"))
                        returnDecimal = 0.92M;
                    else if (category == ("Y-18"))
                        returnDecimal = 0.56M;
                }
                else if (level == ("优秀"))
                    returnDecimal = 5.22M;
                else if (level == ("较好"))
                    returnDecimal = 2.24M;
            }
            if (code == ("F-7"))
            {
                if (level == ("I"))
                    returnDecimal = 4.25M;
                else if (level == ("II"))
                    returnDecimal = 1.08M;
                else if (level == ("III"))
                    returnDecimal = 0.05M;
                else if (level == ("标准"))
                {
                    if (category == ("Y-1"))
                        returnDecimal = 1.43M;
                    else if (category == ("Y-5"))
                        returnDecimal = 1.19M;
                    else if (category == ("Y-18"))
                        returnDecimal = 0.72M;
                }
                else if (level == ("优秀"))
                    returnDecimal = 5.94M;
                else if (level == ("较好"))
                    returnDecimal = 2.54M;
            }
            if (code == ("F-8"))
            {
                if (level == ("I"))
                    returnDecimal = 8.24M;
                else if (level == ("II"))
                    returnDecimal = 2.08M;
                else if (level == ("III"))
                    returnDecimal = 0.1M;
                else if (level == ("标准"))
                {
                    if (category == ("Y-1"))
                        returnDecimal = 0.92M;
                    else if (category == ("Y-5"))
                        returnDecimal = 0.76M;
                    else if (category == ("Y-18"))
                        returnDecimal = 0.46M;
                }
                else if (level == ("优秀"))
                    returnDecimal = 4.70M;
                else if (level == ("较好"))
                    returnDecimal = 2.00M;
            }
            // F-10 hangs off this block as an else-if, so it is tested only when code is not F-9;
            // because the two literals differ, this gives the same result as a separate if.
            if (code == ("F-9"))
            {
                if (level == ("I"))
                    returnDecimal = 5.33M;
                else if (level == ("II"))
                    returnDecimal = 1.35M;
                else if (level == ("III"))
                    returnDecimal = 0.07M;
                else if (level == ("标准"))
                {
                    if (category == ("Y-1"))
                        returnDecimal = 0.85M;
                    else if (category == ("Y-5"))
                        returnDecimal = 0.71M;
                    else if (category == ("Y-18"))
                        returnDecimal = 0.43M;
                }
                else if (level == ("优秀"))
                    returnDecimal = 2.02M;
                else if (level == ("较好"))
                    returnDecimal = 0.87M;
            }
            else if (code == ("F-10"))
            {
                // F-10 uses its own level set: "优秀", N-1 through N-5, and "标准". Levels I, II, III
                // and "较好" are not listed here and so give 0. Example: level N-1 gives 23.8.
                if (level == ("优秀"))
                    returnDecimal = 12.44M;
                else if (level == ("N-1"))
                    returnDecimal = 23.8M;
                else if (level == ("N-2"))
                    returnDecimal = 1.12M;
                else if (level == ("N-3"))
                    returnDecimal = 3.83M;
                else if (level == ("N-4"))
                    returnDecimal = 5.4M;
                else if (level == ("N-5"))
                    returnDecimal = 0.85M;
                else if (level == ("标准"))
                {
                    // These F-10 figures can carry three decimal places (category Y-5 gives 3.627)
                    // and are returned as they stand, without rounding.
                    if (category == ("Y-1"))
                        returnDecimal = 4.37M;
                    else if (category == ("Y-5"))
                        returnDecimal = 3.627M;
                    else if (category == ("Y-18"))
                        returnDecimal = 2.185M;
                }
            }
            // F-14 and F-18 share one table, and its "标准" entry is a flat 2.18 with no split by
            // category. Level III is set to 0.0 explicitly, which is the same value an unmatched
            // level returns.
            if (code == ("F-14") || code == ("F-18"))
            {
                if (level == ("I"))
                    returnDecimal = 8.97M;
                else if (level == ("II"))
                    returnDecimal = 2.27M;
                else if (level == ("III"))
                    returnDecimal = 0.0M;
                else if (level == ("标准"))
                    returnDecimal = 2.18M;
                else if (level == ("优秀"))
                    returnDecimal = 1.6M;
                else if (level == ("较好"))
                    returnDecimal = 0.4M;
            }
            // This is the single exit for every F-code path: it holds the figure from whichever
            // block matched, otherwise the initial 0.
            return returnDecimal;
        }
        #endregion

        #region 获得无赔款优待系数
        /// <summary>
        /// Returns a coefficient from three five-entry tables keyed by category (F-1, F-4, F-2,
        /// F-8, F-9). Level F-1 or F-4 selects one of the first two tables, and any other level
        /// selects the third. Like GetRate, it is marked NoInlining and uses ordinal,
        /// case-sensitive comparisons.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private decimal GetCoefficient(string code, string category, string level)
        {
            // The result is 0 whenever category is none of the five listed literals, for every
            // code and level.
            decimal returnDecimal = 0.0M;
            // The F-15 branch and the branch after it hold the same figures entry for entry, so
            // for every input the result depends only on level and category. Keeping that true
            // means a change to one table must be repeated in its twin.
            if (code == ("F-15"))
            {

                // Any level other than F-1 or F-4, including null, uses the fallback table at the
                // end of the branch. Its figures for F-1, F-4, F-2, F-8 and F-9 (9.43, 6.73, 8.26,
                // 4.7, 2.02) equal GetRate's "优秀" figures for the same codes. Example: level F-3
                // with category F-8 gives 4.7, where level F-1 gives 5.47.
                if (level == ("F-1"))
                {
                    if (category == ("F-1"))
                        returnDecimal = 10.2M;
                    else if (category == ("F-4"))
                        returnDecimal = 7.39M;
                    else if (category == ("F-2"))
                        returnDecimal = 9.03M;
                    else if (category == ("F-8"))
                        returnDecimal = 5.47M;
                    else if (category == ("F-9"))
                        returnDecimal = 2.68M;
                }
                else if (level == ("F-4"))
                {
                    // Category F-2 is the one entry here that differs from the level F-1 table
                    // above: 8.26 instead of 9.03.
                    if (category == ("F-1"))
                        returnDecimal = 10.2M;
                    else if (category == ("F-4"))
                        returnDecimal = 7.39M;
                    else if (category == ("F-2"))
                        returnDecimal = 8.26M;
                    else if (category == ("F-8"))
                        returnDecimal = 5.47M;
                    else if (category == ("F-9"))
                        returnDecimal = 2.68M;
                }
                else if (category == ("F-1"))
                    returnDecimal = 9.43M;
                else if (category == ("F-4"))
                    returnDecimal = 6.73M;
                else if (category == ("F-2"))
                    returnDecimal = 8.26M;
                else if (category == ("F-8"))
                    returnDecimal = 4.7M;
                else if (category == ("F-9"))
                    returnDecimal = 2.02M;
            }
            else if (level == ("F-1"))
            {
                // Reached for any code other than F-15, including null, and it gives the same
                // lookup as the F-15 branch. Example: code F-1, level F-1 and category F-9 give
                // 2.68.
                if (category == ("F-1"))
                    returnDecimal = 10.2M;
                else if (category == ("F-4"))
                    returnDecimal = 7.39M;
                else if (category == ("F-2"))
                    returnDecimal = 9.03M;
                else if (category == ("F-8"))
                    returnDecimal = 5.47M;
                else if (category == ("F-9"))
                    returnDecimal = 2.68M;
            }
            else if (level == ("F-4"))
            {
                // As in the F-15 branch, only category F-2 separates this table from the level F-1
                // table: 8.26 here, against 9.03 there.
                if (category == ("F-1"))
                    returnDecimal = 10.2M;
                else if (category == ("F-4"))
                    returnDecimal = 7.39M;
                else if (category == ("F-2"))
                    returnDecimal = 8.26M;
                else if (category == ("F-8"))
                    returnDecimal = 5.47M;
                else if (category == ("F-9"))
                    returnDecimal = 2.68M;
            }
            else if (category == ("F-1"))
                returnDecimal = 9.43M;
            else if (category == ("F-4"))
                returnDecimal = 6.73M;
            else if (category == ("F-2"))
                returnDecimal = 8.26M;
            else if (category == ("F-8"))
                returnDecimal = 4.7M;
            else if (category == ("F-9"))
                returnDecimal = 2.02M;
            // Returns the figure set by whichever table matched, or 0 when category matched
            // nothing.
            return returnDecimal;

        }
        #endregion
    }


}
