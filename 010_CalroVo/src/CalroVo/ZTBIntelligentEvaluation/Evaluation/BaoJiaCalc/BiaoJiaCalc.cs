/*
 * Evaluates one call-style expression from a bid scoring formula and writes its number into
 * dValue. The text is split into a lowercased function name and a list of top-level arguments, and
 * each argument that is not a whole-match literal is resolved through the script helpers. The name
 * is then matched against a chain of looked-up names. Each matched branch checks its argument
 * count and computes a result from shared instance state (m_ChaElv, m_NumChaElv, m_dTouBiaoPrice,
 * m_dJiZhunZhi, m_dZhaoBiaoKzj and the m_dvDanWeiList view), then records a readable trace through
 * AddSepFun. A wrong argument count returns false, and a name with no branch goes to
 * CallExtFunction.
 */
using System;
using System.Collections;
using System.Data;
using System.Text.RegularExpressions;

namespace CalroVo.ZTBIntelligentEvaluation.Evaluation.BaoJiaCalc
{
    public partial class BiaoJiaCalc
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool EvaluateUserDefinedFunction(ref string sExpr, ref decimal dValue)
        {
            // Everything before the first looked-up delimiter is the function name, and everything
            // after it is the argument text. sExpr must contain that delimiter, because IndexOf
            // then returns -1 and Substring(0, -1) throws ArgumentOutOfRangeException.
            int iOpen = sExpr.IndexOf(ResourceStrings.GetString(14056));
            string funName = sExpr.Substring(0, iOpen).Trim().ToLower();
            string argText = sExpr.Substring(iOpen + 1).Trim().ToLower();
            // Only one trailing looked-up character is removed, so the closing character of a
            // nested call inside the argument text stays in place.
            if (argText.EndsWith(ResourceStrings.GetString(14062)))
                argText = argText.Substring(0, argText.Length - 1);

            // depth tracks nesting so that separators inside an inner call do not split the outer
            // argument list. argStart marks where the current argument began.
            int depth = 0;
            int argStart = 0;
            ArrayList args = new ArrayList();
            for (int i = 0; i < argText.Length; i++)
            {
                // Each character is compared as a one-character string. depth is not clamped, so
                // an extra closing character makes it negative, and after that no separator splits
                // the text.
                string ch = argText.Substring(i, 1);
                if (ch == ResourceStrings.GetString(14068))
                    depth++;
                if (ch == ResourceStrings.GetString(14074))
                    depth--;
                // A separator splits only at depth zero. The text since argStart becomes one
                // argument, and the next argument starts just past the separator.
                if (ch == ResourceStrings.GetString(14080) && depth == 0)
                {
                    args.Add(argText.Substring(argStart, i - argStart));
                    argStart = i + 1;
                }
            }

            // The last slice is added after the loop. Empty argument text therefore gives zero
            // arguments, while a trailing separator gives a final empty-string argument.
            if (!string.IsNullOrEmpty(argText))
                args.Add(argText.Substring(argStart));

            // resolvedExpr is used only for the trace. It collects the expression with each
            // resolved argument written in place of its source text.
            string resolvedExpr = sExpr;
            for (int index = 0; index < args.Count; index++)
            {
                // An argument counts as a literal only when the pattern matches the whole
                // argument. Its leading and trailing single quotes are then trimmed, all of them
                // and not just one pair, and nothing is evaluated.
                Regex literalRegex = new Regex(ResourceStrings.GetString(14086));
                Match match = literalRegex.Match(args[index].ToString());
                if (match.Success && match.Value == args[index].ToString())
                {
                    args[index] = args[index].ToString().TrimStart(new char[] { '\'' }).TrimEnd(new char[] { '\'' });
                }
                else
                {
                    // A non-literal argument is handed to SetScriptLabel with awk, and the value
                    // GetScriptValue returns replaces it in the list. String.Replace substitutes
                    // every occurrence of the argument text in resolvedExpr, not just the one
                    // inside this call.
                    string originalArg = args[index].ToString();
                    SetScriptLabel(awk, args[index].ToString());
                    args[index] = GetScriptValue(awk);
                    resolvedExpr = resolvedExpr.Replace(originalArg, args[index].ToString());
                }
            }

            // The substitution step is traced only when at least one replacement actually changed
            // the text.
            if (resolvedExpr != sExpr)
                AddSepFun(sExpr, resolvedExpr, ResourceStrings.GetString(14108), ResourceStrings.GetString(14114));

            // Takes two arguments, and the sign of m_ChaElv picks which one is used. For example,
            // rate 2 with args (0.5, 1) gives 2 × 1 = 2. Rate -3 gives -3 × 0.5 × -1 = 1.5, and
            // rate zero gives 0.
            if (funName == ResourceStrings.GetString(14126))
            {
                if (args.Count != 2)
                    return false;
                decimal result = 0;
                decimal rate = m_ChaElv;
                if (rate > 0)
                    result = rate * Convert.ToDecimal(args[1]);
                else if (rate < 0)
                    result = rate * Convert.ToDecimal(args[0]) * -1;
                dValue = result;
                // A zero rate falls into the else trace, so its note quotes args[0] even though
                // the value is 0.
                if (rate > 0)
                    AddSepFun(funName, args,
                        ResourceStrings.GetString(14134) + m_dTouBiaoPrice.ToString() + ResourceStrings.GetString(14142) +
                        m_dJiZhunZhi.ToString() + ResourceStrings.GetString(14148) + m_dJiZhunZhi.ToString() +
                        ResourceStrings.GetString(14156) + args[1],
                        dValue,
                        ResourceStrings.GetString(14172) + args[1] + ResourceStrings.GetString(14216));
                else
                    AddSepFun(funName, args,
                        ResourceStrings.GetString(14222) + m_dTouBiaoPrice.ToString() + ResourceStrings.GetString(14230) +
                        m_dJiZhunZhi.ToString() + ResourceStrings.GetString(14236) + m_dJiZhunZhi.ToString() +
                        ResourceStrings.GetString(14244) + args[0],
                        dValue,
                        ResourceStrings.GetString(14260) + args[0] + ResourceStrings.GetString(14304));
                return true;
            }

            // Takes three arguments. When the unit count is strictly greater than args[0], the
            // result is args[1]; otherwise it is args[2]. With args (3, 1, 2), five units give 1
            // and three units give 2. int.Parse throws if args[0] is not an integer.
            if (funName == ResourceStrings.GetString(14310))
            {
                if (args.Count != 3)
                    return false;
                DataView unitList = m_dvDanWeiList;
                if (unitList.Count > int.Parse(args[0].ToString()))
                    dValue = decimal.Parse(args[1].ToString());
                else
                    dValue = decimal.Parse(args[2].ToString());
                AddSepFun(funName, args,
                    ResourceStrings.GetString(14322) + unitList.Count.ToString() + ResourceStrings.GetString(14334) +
                    dValue.ToString() + ResourceStrings.GetString(14342),
                    dValue,
                    ResourceStrings.GetString(14348) + args[0] + ResourceStrings.GetString(14368) + args[1] +
                    ResourceStrings.GetString(14380) + args[2] + ResourceStrings.GetString(14402));
                return true;
            }

            // Builds a piecewise-linear sum from pairs of arguments: even indexes are ascending
            // breakpoints and odd indexes are the per-unit weights between them. The absolute
            // value of m_ChaElv is walked through the segments. lastPassed and stopAt record where
            // the walk ended, for the trace.
            if (funName == ResourceStrings.GetString(14422))
            {
                if (args.Count % 2 != 0)
                    return false;
                decimal total = 0;
                decimal rate = m_ChaElv;
                if (rate < 0)
                    rate = rate * -1;
                string lastPassed = "";
                string stopAt = "";
                // With args (0, 1, 2, 3), only step 1 runs. For rate 5 it adds (2 − 0) × 1 = 2.
                // For rate 1 it adds (1 − 0) × 1 = 1 and breaks.
                for (int step = 1; step < args.Count / 2; step++)
                {
                    if (rate > Convert.ToDecimal(args[step * 2]))
                    {
                        total = total + (Convert.ToDecimal(args[step * 2]) - Convert.ToDecimal(args[step * 2 - 2])) *
                                Convert.ToDecimal(args[step * 2 - 1]);
                        lastPassed = args[step * 2].ToString();
                    }
                    else
                    {
                        total = total + (rate - Convert.ToDecimal(args[step * 2 - 2])) * Convert.ToDecimal(args[step * 2 - 1]);
                        stopAt = args[step * 2].ToString();
                        break;
                    }
                }

                // The part of the rate beyond the last breakpoint uses the last weight. With args
                // (0, 1, 2, 3) and rate 5 this adds (5 − 2) × 3 = 9, giving a total of 11. With
                // ascending breakpoints, this condition can only hold when the loop never broke.
                if (rate > Convert.ToDecimal(args[args.Count - 2]))
                {
                    total = total + (rate - Convert.ToDecimal(args[args.Count - 2])) * Convert.ToDecimal(args[args.Count - 1]);
                    lastPassed = args[args.Count - 2].ToString();
                    stopAt = "";
                }

                dValue = total;
                AddSepFun(funName, args,
                    ResourceStrings.GetString(14436) + m_dTouBiaoPrice.ToString() + ResourceStrings.GetString(14454) +
                    m_dJiZhunZhi.ToString() + ResourceStrings.GetString(14460) + m_dJiZhunZhi.ToString() +
                    ResourceStrings.GetString(14468) + rate.ToString(),
                    dValue,
                    ResourceStrings.GetString(14484) + lastPassed + ResourceStrings.GetString(14496) + stopAt +
                    ResourceStrings.GetString(14502) + dValue.ToString() + ResourceStrings.GetString(14514));
                return true;
            }

            // Takes an odd number of arguments around a middle index. A negative rate is weighted
            // by walking the lower entries, and a positive rate by walking the upper ones. With
            // args (10, -1, 0, 1, 20), middle is 2 and the loops do not run. Rate -3 gives (-1 −
            // -3) × 10 = 20, rate 2 gives (2 − 1) × 20 = 20, and rate -0.5 or zero gives 0.
            if (funName == ResourceStrings.GetString(14520))
            {
                if (args.Count % 2 != 1)
                    return false;
                decimal total = 0;
                decimal rate = m_ChaElv;
                int middle = (args.Count - 1) / 2;
                if (rate < 0)
                {
                    if (rate < Convert.ToDecimal(args[1]))
                        total = total + (Convert.ToDecimal(args[1]) - rate) * Convert.ToDecimal(args[0]);
                    for (int step = 1; 2 * step < middle; step++)
                    {
                        if (rate < Convert.ToDecimal(args[middle - 2 * step]))
                        {
                            total = total + (Convert.ToDecimal(args[middle - 2 * step + 2]) - Convert.ToDecimal(args[middle - 2 * step])) *
                                    Convert.ToDecimal(args[middle - 2 * step + 1]);
                        }
                        else
                        {
                            total = total + (Convert.ToDecimal(args[middle - 2 * step + 2]) - rate) *
                                    Convert.ToDecimal(args[middle - 2 * step + 1]);
                            break;
                        }
                    }
                }
                else if (rate > 0)
                {
                    if (rate > Convert.ToDecimal(args[args.Count - 2]))
                        total = total + (rate - Convert.ToDecimal(args[args.Count - 2])) * Convert.ToDecimal(args[args.Count - 1]);
                    for (int step = 1; 2 * step < middle; step++)
                    {
                        if (rate > Convert.ToDecimal(args[middle + 2 * step]))
                        {
                            total = total + (Convert.ToDecimal(args[middle + 2 * step]) - Convert.ToDecimal(args[middle + 2 * step - 2])) *
                                    Convert.ToDecimal(args[middle + 2 * step - 1]);
                        }
                        else
                        {
                            total = total + (rate - Convert.ToDecimal(args[middle + 2 * step - 2])) *
                                    Convert.ToDecimal(args[middle + 2 * step - 1]);
                            break;
                        }
                    }
                }

                // This branch writes no AddSepFun trace, unlike the others.
                dValue = total;
                return true;
            }

            // Takes four arguments. When the unit count reaches args[0], GetAverageValue is called
            // with args[2] and then args[1], in that order. Fewer units fall back to (0, 0). The
            // average is then scaled by args[3] percent, so an average of 100 with args[3] = 95
            // gives 95.
            if (funName == ResourceStrings.GetString(14534))
            {
                if (args.Count != 4)
                    return false;
                decimal average;
                string fieldName = ResourceStrings.GetString(14546);
                DataView unitList = m_dvDanWeiList;
                if (unitList.Count >= Convert.ToDouble(args[0]))
                    average = GetAverageValue(unitList, fieldName, Convert.ToInt32(args[2]), Convert.ToInt32(args[1]));
                else
                    average = GetAverageValue(unitList, fieldName, 0, 0);
                dValue = average * Convert.ToDecimal(args[3]) / 100;
                if (unitList.Count >= Convert.ToDouble(args[0]))
                    AddSepFun(funName, args, "", dValue,
                        ResourceStrings.GetString(14574) + args[1] + ResourceStrings.GetString(14582) + args[2] +
                        ResourceStrings.GetString(14596) + args[3] + ResourceStrings.GetString(14630));
                else
                    AddSepFun(funName, args, "", dValue,
                        ResourceStrings.GetString(14636) + args[3] + ResourceStrings.GetString(14662));
                return true;
            }

            // Takes five arguments. The first average is taken over the whole view, and args[0]
            // and args[1] turn it into percent bounds. For example, an average of 200 with args
            // (90, 110) gives 180 and 220. The filtered view is averaged with args[3] and args[4]
            // only when more than args[2] units pass the filter.
            if (funName == ResourceStrings.GetString(14668))
            {
                if (args.Count != 5)
                    return false;
                decimal average;
                DataView unitList = m_dvDanWeiList;
                string fieldName = ResourceStrings.GetString(14680);
                decimal allAverage = GetAverageValue(unitList, fieldName, 0, 0);
                decimal lowerBound = allAverage * decimal.Parse(args[0].ToString()) / 100;
                decimal upperBound = allAverage * decimal.Parse(args[1].ToString()) / 100;
                // This filter stays set on the shared m_dvDanWeiList, so the count checks below
                // and any later use of the view see only the units inside the bounds.
                unitList.RowFilter = fieldName + ResourceStrings.GetString(14708) + lowerBound.ToString() +
                                     ResourceStrings.GetString(14722) + fieldName + ResourceStrings.GetString(14738) +
                                     upperBound.ToString() + ResourceStrings.GetString(14752);
                if (unitList.Count > int.Parse(args[2].ToString()))
                    average = GetAverageValue(unitList, fieldName, int.Parse(args[3].ToString()), int.Parse(args[4].ToString()));
                else
                    average = GetAverageValue(unitList, fieldName, 0, 0);
                dValue = average;
                // Writes four trace entries in order: the overall average, the lower bound, the
                // upper bound, and then the function result, whose note depends on the same count
                // test as the average.
                AddSepFun(ResourceStrings.GetString(14758), new ArrayList(), ResourceStrings.GetString(14768), allAverage,
                    ResourceStrings.GetString(14778));
                AddSepFun(ResourceStrings.GetString(14808) + args[0] + ResourceStrings.GetString(14824), new ArrayList(),
                    allAverage.ToString() + ResourceStrings.GetString(14830) + args[0] + ResourceStrings.GetString(14836),
                    lowerBound,
                    ResourceStrings.GetString(14842) + args[0] + ResourceStrings.GetString(14854));
                AddSepFun(ResourceStrings.GetString(14860) + args[1] + ResourceStrings.GetString(14876), new ArrayList(),
                    allAverage.ToString() + ResourceStrings.GetString(14882) + args[1] + ResourceStrings.GetString(14888),
                    upperBound,
                    ResourceStrings.GetString(14894) + args[0] + ResourceStrings.GetString(14906));
                if (unitList.Count > int.Parse(args[2].ToString()))
                    AddSepFun(funName, args, "", dValue,
                        ResourceStrings.GetString(14912) + lowerBound.ToString() + ResourceStrings.GetString(14920) +
                        upperBound.ToString() + ResourceStrings.GetString(14926) + args[3] +
                        ResourceStrings.GetString(14946) + args[4] + ResourceStrings.GetString(14956));
                else
                    AddSepFun(funName, args, "", dValue,
                        ResourceStrings.GetString(14968) + lowerBound.ToString() + ResourceStrings.GetString(14986) +
                        upperBound.ToString() + ResourceStrings.GetString(14992));
                return true;
            }

            // Takes one argument, the full score. With at least two units, the view is sorted and
            // the first and last rows' values are read, with empty values counted as 0. The bid is
            // interpolated linearly between them. For example, first 100, last 80, bid 90 and
            // args[0] = 10 give 10 / 20 × 10 = 5. Fewer than two units give 0, and no trace is
            // written.
            if (funName == ResourceStrings.GetString(15014))
            {
                if (args.Count != 1)
                    return false;
                decimal score = 0;
                DataView unitList = m_dvDanWeiList;
                if (unitList.Count >= 2)
                {
                    string fieldName = ResourceStrings.GetString(15026);
                    unitList.Sort = fieldName + ResourceStrings.GetString(15054);
                    decimal firstPrice = 0;
                    decimal lastPrice = 0;
                    decimal bidPrice;
                    if (unitList[0][fieldName].ToString() != "")
                        firstPrice = Convert.ToDecimal(unitList[0][fieldName]);
                    if (unitList[unitList.Count - 1][fieldName].ToString() != "")
                        lastPrice = Convert.ToDecimal(unitList[unitList.Count - 1][fieldName]);
                    bidPrice = m_dTouBiaoPrice;
                    if (bidPrice == lastPrice)
                        score = 0;
                    else if (bidPrice == firstPrice)
                        score = Convert.ToDecimal(args[0]);
                    else
                        score = (bidPrice - lastPrice) / (firstPrice - lastPrice) * Convert.ToDecimal(args[0]);
                }

                dValue = score;
                return true;
            }

            // Takes two bounds. For each row of the view, the filter is rebuilt from the bounds
            // and dValue takes the value GetAssignedRowValue returns, so the last pass wins. An
            // empty view leaves dValue as passed in and still returns true.
            if (funName == ResourceStrings.GetString(15072))
            {
                if (args.Count != 2)
                    return false;
                DataView unitList = m_dvDanWeiList;
                double lower = double.Parse(args[0].ToString());
                double upper = double.Parse(args[1].ToString());
                string fieldName = ResourceStrings.GetString(15088);
                foreach (DataRowView row in unitList)
                {
                    unitList.RowFilter = fieldName + ResourceStrings.GetString(15116) + lower.ToString() +
                                         ResourceStrings.GetString(15128) + fieldName + ResourceStrings.GetString(15142) +
                                         upper.ToString();
                    dValue = GetAssignedRowValue(unitList, fieldName, 1, ResourceStrings.GetString(15152));
                }

                return true;
            }

            // Takes three arguments. When the unit count is below args[0], the result is args[1];
            // otherwise it is args[2]. With args[0] = 3, two units give args[1] and three give
            // args[2]. This test is strictly-less-than, unlike the strictly-greater test in the
            // branch that matches the name looked up from 14310.
            if (funName == ResourceStrings.GetString(15162))
            {
                if (args.Count != 3)
                    return false;
                DataView unitList = m_dvDanWeiList;
                int minCount = int.Parse(args[0].ToString());
                decimal fewValue = decimal.Parse(args[1].ToString());
                decimal manyValue = decimal.Parse(args[2].ToString());
                if (unitList.Count < minCount)
                    dValue = fewValue;
                else
                    dValue = manyValue;
                AddSepFun(funName, args, ResourceStrings.GetString(15172) + unitList.Count.ToString(), dValue,
                    ResourceStrings.GetString(15182) + minCount.ToString() + ResourceStrings.GetString(15198) + args[1] +
                    ResourceStrings.GetString(15206) + args[2] + ResourceStrings.GetString(15226));
                return true;
            }

            // Takes four arguments. A positive rate is scaled by args[1] / args[0], and a negative
            // rate by args[3] / args[2] with its sign flipped. For example, rate 2 with args[0] =
            // 1 and args[1] = 0.5 gives 1, and rate -4 with args[2] = 2 and args[3] = 1 gives 2. A
            // zero rate or a zero divisor leaves 0, and neither trace is written.
            if (funName == ResourceStrings.GetString(15238))
            {
                if (args.Count != 4)
                    return false;
                decimal score = 0;
                decimal rate = Convert.ToDecimal(m_ChaElv);
                if (rate > 0 && Convert.ToDecimal(args[0]) != 0)
                    score = Convert.ToDecimal(args[1]) / Convert.ToDecimal(args[0]) * rate;
                else if (rate < 0 && Convert.ToDecimal(args[2]) != 0)
                    score = Convert.ToDecimal(args[3]) / Convert.ToDecimal(args[2]) * rate * -1;
                dValue = score;
                if (rate > 0 && Convert.ToDecimal(args[0]) != 0)
                    AddSepFun(funName, args,
                        ResourceStrings.GetString(15246) + m_dTouBiaoPrice.ToString() + ResourceStrings.GetString(15254) +
                        m_dJiZhunZhi.ToString() + ResourceStrings.GetString(15260) + m_dJiZhunZhi.ToString() +
                        ResourceStrings.GetString(15268) + args[1] + ResourceStrings.GetString(15284) + args[0],
                        dValue,
                        ResourceStrings.GetString(15290) + args[0] + ResourceStrings.GetString(15328) + args[1] +
                        ResourceStrings.GetString(15336));
                else if (rate < 0 && Convert.ToDecimal(args[2]) != 0)
                    AddSepFun(funName, args,
                        ResourceStrings.GetString(15358) + m_dTouBiaoPrice.ToString() + ResourceStrings.GetString(15366) +
                        m_dJiZhunZhi.ToString() + ResourceStrings.GetString(15372) + m_dJiZhunZhi.ToString() +
                        ResourceStrings.GetString(15380) + args[3] + ResourceStrings.GetString(15396) + args[2],
                        dValue,
                        ResourceStrings.GetString(15402) + args[2] + ResourceStrings.GetString(15440) + args[3] +
                        ResourceStrings.GetString(15448));
                return true;
            }

            // The branch is chosen by the sign of m_NumChaElv, but the multiplier is m_ChaElv. A
            // negative m_NumChaElv returns args[0] as it is. Zero or positive returns m_ChaElv ×
            // args[2]. args[1] appears only in the trace note.
            if (funName == ResourceStrings.GetString(15470))
            {
                if (args.Count != 3)
                    return false;
                decimal score;
                decimal rate = m_ChaElv;
                decimal numRate = m_NumChaElv;
                if (numRate < 0)
                    score = Convert.ToDecimal(args[0]);
                else
                    score = rate * Convert.ToDecimal(args[2]);
                dValue = score;
                if (numRate < 0)
                    AddSepFun(funName, args,
                        ResourceStrings.GetString(15484) + m_dTouBiaoPrice.ToString() + ResourceStrings.GetString(15492) +
                        m_dJiZhunZhi.ToString(),
                        dValue,
                        ResourceStrings.GetString(15506) + args[0] + ResourceStrings.GetString(15532));
                else
                    AddSepFun(funName, args,
                        ResourceStrings.GetString(15538) + m_dTouBiaoPrice.ToString() + ResourceStrings.GetString(15546) +
                        m_dJiZhunZhi.ToString() + ResourceStrings.GetString(15552) + m_dJiZhunZhi.ToString() +
                        ResourceStrings.GetString(15560) + args[2],
                        dValue,
                        ResourceStrings.GetString(15576) + args[1] + ResourceStrings.GetString(15604) + args[2] +
                        ResourceStrings.GetString(15612));
                return true;
            }

            // Like the branch above, but the sign of m_ChaElv decides. A negative rate gives
            // args[0] and a positive rate gives rate × args[2]. A zero rate gives 0 yet is traced
            // by the else call.
            if (funName == ResourceStrings.GetString(15618))
            {
                if (args.Count != 3)
                    return false;
                decimal score = 0;
                decimal rate = m_ChaElv;
                if (rate < 0)
                    score = Convert.ToDecimal(args[0]);
                else if (rate > 0)
                    score = rate * Convert.ToDecimal(args[2]);
                dValue = score;
                if (rate < 0)
                    AddSepFun(funName, args,
                        ResourceStrings.GetString(15628) + m_dTouBiaoPrice.ToString() + ResourceStrings.GetString(15636) +
                        m_dJiZhunZhi.ToString(),
                        dValue,
                        ResourceStrings.GetString(15650) + args[0] + ResourceStrings.GetString(15676));
                else
                    AddSepFun(funName, args,
                        ResourceStrings.GetString(15682) + m_dTouBiaoPrice.ToString() + ResourceStrings.GetString(15690) +
                        m_dJiZhunZhi.ToString() + ResourceStrings.GetString(15696) + m_dJiZhunZhi.ToString() +
                        ResourceStrings.GetString(15704) + args[2],
                        dValue,
                        ResourceStrings.GetString(15720) + args[2] + ResourceStrings.GetString(15754));
                return true;
            }

            // Takes one argument. The result is the ratio m_dJiZhunZhi / m_dTouBiaoPrice times the
            // factor; for example, 90 / 100 × 30 = 27. A zero bid yields 0 and avoids the
            // division.
            if (funName == ResourceStrings.GetString(15760))
            {
                if (args.Count != 1)
                    return false;
                decimal factor = Convert.ToDecimal(args[0]);
                if (m_dTouBiaoPrice == 0)
                    dValue = 0;
                else
                    dValue = m_dJiZhunZhi / m_dTouBiaoPrice * factor;
                // This branch is the only one here that also stores its result in m_RealMark.
                m_RealMark = dValue;
                AddSepFun(funName, args,
                    ResourceStrings.GetString(15772) + m_dJiZhunZhi.ToString() + ResourceStrings.GetString(15788) +
                    m_dTouBiaoPrice.ToString() + ResourceStrings.GetString(15794) + factor.ToString() +
                    ResourceStrings.GetString(15800),
                    dValue,
                    ResourceStrings.GetString(15806) + args[0]);
                return true;
            }

            // Takes six arguments. args[4] and args[5] are percents of m_dZhaoBiaoKzj that bound
            // the filter. For example, a value of 1000 with 80 and 100 gives 800 and 1000. args[3]
            // is the percent applied to the average, and args[1] and args[2] are passed to
            // GetAverageValue in that order once the filtered count reaches args[0].
            if (funName == ResourceStrings.GetString(15858))
            {
                if (args.Count != 6)
                    return false;
                decimal average;
                string fieldName = ResourceStrings.GetString(15880);
                decimal lowerPercent = Convert.ToDecimal(args[4]) / 100;
                decimal upperPercent = Convert.ToDecimal(args[5]) / 100;
                decimal factor = Convert.ToDecimal(args[3]) / 100;
                string controlPrice = m_dZhaoBiaoKzj.ToString();
                DataView unitList = m_dvDanWeiList;
                unitList.RowFilter = ResourceStrings.GetString(15908) +
                                     (Convert.ToDecimal(controlPrice) * lowerPercent).ToString() +
                                     ResourceStrings.GetString(15942) +
                                     (Convert.ToDecimal(controlPrice) * upperPercent).ToString() +
                                     ResourceStrings.GetString(15988);
                if (unitList.Count >= Convert.ToDecimal(args[0]))
                    average = GetAverageValue(unitList, fieldName, Convert.ToInt32(args[1]), Convert.ToInt32(args[2]));
                else
                    average = GetAverageValue(unitList, fieldName, 0, 0);
                // Rounds to two decimals with midpoints away from zero, so 123.455 becomes 123.46
                // instead of banker's 123.46 / 123.45 ambiguity.
                dValue = Math.Round(average * factor, 2, MidpointRounding.AwayFromZero);
                if (unitList.Count >= Convert.ToDouble(args[0]))
                    AddSepFun(funName, args, "", dValue,
                        ResourceStrings.GetString(16034) + args[1] + ResourceStrings.GetString(16042) + args[2] +
                        ResourceStrings.GetString(16056));
                else
                    AddSepFun(funName, args, "", dValue, ResourceStrings.GetString(16084));
                return true;
            }

            // Any name not matched above is passed on with the already resolved arguments. dValue
            // and the return value come from CallExtFunction.
            return CallExtFunction(funName, args, ref dValue);
        }
    }
}
