/*
 * Computes region-specific values for bid-price formulas. CallExtFunction receives a function name
 * and an argument list, compares the upper-cased name against a chain of resource-string keys, and
 * for the first match fills dValue and returns true; it returns false when no key matches. Most
 * branches read one column from each row of the inherited m_dvDanWeiList view, then filter, sort
 * or trim those prices and derive an average or pick a single value, usually rounded to two places
 * away from zero. A few branches work instead on inherited fields such as m_dTouBiaoPrice,
 * m_dJiZhunZhi, m_dTotalMark and m_ChaElv, and one of them writes back to m_ChaElv.
 * NextRandomIndex supplies random positions for the branch that averages randomly drawn prices.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using CalroVo.ZTBIntelligentEvaluation.Evaluation.BaoJiaCalc;
namespace CalroVo.ZTBIntelligentEvaluation.Evaluation.BaoJiaCalc.RegionIndividuation
{
    /// <summary>
    /// Inherits from its base chain the data view m_dvDanWeiList, the GetAverageValue and
    /// GetAssignedRowValue helpers, and the price and mark fields used below. The constructor only
    /// forwards DQInfo to the base.
    /// </summary>
    public class BiaoJiaCalc_AnHui : BiaoJiaCalc
    {
        public BiaoJiaCalc_AnHui(string DQInfo)
            : base(DQInfo)
        {
        }
        /// <summary>
        /// Each branch compares the upper-cased fname with one resource-string key, so the order of
        /// the else-if chain decides which computation runs. Branches that check parlist.Count
        /// throw a plain Exception on a wrong count before converting anything. Arguments are
        /// converted with Convert, so a value that cannot be converted throws at that point. dValue
        /// is assigned only on a matched branch; when nothing matches, the method returns false and
        /// dValue keeps the caller's value.
        /// </summary>
        protected override bool CallExtFunction(String fname, ArrayList parlist, ref decimal dValue)
        {
            if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(18726)))
            {
                if (parlist.Count != 3)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(18746));
                }
                // Here weight is used as a fraction, not a percentage. Example: average 100,
                // weight 0.6, baseValue 90 and factor 1 give 100*0.6 + 90*1*0.4 = 96.00.
                decimal weight = Convert.ToDecimal(parlist[0]);
                decimal baseValue = Convert.ToDecimal(parlist[1]);
                decimal factor = Convert.ToDecimal(parlist[2]);
                decimal avgValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(18798), 0, 0);
                dValue = Math.Round(avgValue * weight + baseValue * factor * (1 - weight), 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(18826)))
            {
                // Passes on the value from GetAssignedRowValue with no rounding in this branch.
                dValue = GetAssignedRowValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(18840), 1, ResourceStrings.KsvnwQpG4(18868));
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(18878)))
            {
                // Uses the same averaging call as the first branch, rounded to two places with no
                // blending.
                dValue = Math.Round(GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(18888), 0, 0), 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(18916)))
            {
                if (parlist.Count != 1)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(18950));
                }
                // Seeds dValue with decimal.MaxValue so the loop keeps the smallest price strictly
                // above threshold; if no price exceeds it, the result stays decimal.MaxValue.
                // Example: average 100 and rate 85 give threshold 85, and prices 80, 88 and 92
                // yield 88.00.
                decimal rate = Convert.ToDecimal(parlist[0]);
                dValue = decimal.MaxValue;
                decimal threshold = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(19016), 0, 0) * rate / 100;
                foreach (DataRowView drv in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(19044)]);
                    if (price > threshold)
                    {
                        dValue = dValue > price ? price : dValue;
                    }
                }
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(19072)))
            {
                if (parlist.Count != 1)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(19086));
                }
                // Returns the single argument rounded to two places; no row data is read.
                dValue = Math.Round(Convert.ToDecimal(parlist[0]), 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(19132)))
            {
                if (parlist.Count != 1)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(19146));
                }
                decimal rate = Convert.ToDecimal(parlist[0]);
                // With five or more rows, the average is requested with arguments 1, 1 instead of
                // 0, 0. rate then multiplies the average as a plain factor, not as a percentage.
                if (m_dvDanWeiList.Count >= 5)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(19192), 1, 1);
                }
                else
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(19220), 0, 0);
                }
                dValue = Math.Round(dValue * rate, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(19248)))
            {
                decimal assignedValue;
                // The five-row split chooses both the averaging arguments and the index passed to
                // GetAssignedRowValue (2 versus 1). The two results are then averaged, so 100 and
                // 90 give 95.00.
                if (m_dvDanWeiList.Count >= 5)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(19268), 1, 1);
                    assignedValue = GetAssignedRowValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(19296), 2, ResourceStrings.KsvnwQpG4(19324));
                }
                else
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(19334), 0, 0);
                    assignedValue = GetAssignedRowValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(19362), 1, ResourceStrings.KsvnwQpG4(19390));
                }
                dValue = (dValue + assignedValue) / 2;
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(19400)))
            {
                // Averages only the prices at or below the overall average. Example: prices 80, 90
                // and 130 have an average of 100, so 80 and 90 remain and the result is 85.00.
                decimal avgValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(19414), 0, 0);
                decimal sum = 0;
                int count = 0;
                foreach (DataRowView drv in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(19442)]);
                    if (price <= avgValue)
                    {
                        sum += price;
                        count++;
                    }
                }
                dValue = Math.Round(sum / count, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(19470)))
            {
                if (parlist.Count != 3)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(19488));
                }
                decimal basePrice = Convert.ToDecimal(parlist[0]);
                // Unlike the first branch, the weight argument here is a percentage and is divided
                // by 100. Prices below 90% of basePrice are ignored.
                decimal weight = Convert.ToDecimal(parlist[1]) / 100;
                decimal factor = Convert.ToDecimal(parlist[2]);
                decimal lowerLimit = basePrice * 0.9m;
                decimal sum = 0;
                int count = 0;
                decimal maxPrice = decimal.MinValue;
                decimal minPrice = decimal.MaxValue;
                foreach (DataRowView drv in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(19538)]);
                    if (price >= lowerLimit)
                    {
                        sum += price;
                        count++;
                        maxPrice = price > maxPrice ? price : maxPrice;
                        minPrice = price < minPrice ? price : minPrice;
                    }
                }
                // With five or more kept prices, one highest and one lowest are removed before
                // averaging. Example: basePrice 100, weight 40, factor 1 and kept prices 95, 98,
                // 100, 102, 110 give (505 - 110 - 95) / 3 = 100, so (100*0.4 + 100*0.6)*1 =
                // 100.00. With fewer than five, the plain mean is used, and zero kept prices make
                // that part zero.
                if (count >= 5)
                {
                    dValue = (basePrice * weight + (sum - maxPrice - minPrice) / (count - 2) * (1 - weight)) * factor;
                }
                else
                {
                    dValue = (basePrice * weight + (count == 0 ? decimal.Zero : sum / count) * (1 - weight)) * factor;
                }
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(19566)))
            {
                if (parlist.Count != 3)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(19582));
                }
                decimal basePrice = Convert.ToDecimal(parlist[0]);
                decimal lowerRate = Convert.ToDecimal(parlist[1]);
                decimal upperRate = Convert.ToDecimal(parlist[2]);
                // Both rates are percentages of basePrice: basePrice 100 with rates 80 and 120
                // keeps prices in [80, 120].
                decimal lowerLimit = basePrice * lowerRate / 100;
                decimal upperLimit = basePrice * upperRate / 100;
                decimal sum = 0;
                int count = 0;
                foreach (DataRowView drv in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(19630)]);
                    if (price >= lowerLimit && price <= upperLimit)
                    {
                        sum += price;
                        count++;
                    }
                }
                // A second pass averages only the prices between lowerLimit and the first average,
                // so prices above the first mean drop out. Example: in-range prices 85, 95 and 120
                // average 100; then 85 and 95 give 90.00. When nothing is in range, firstAverage
                // is zero, and an empty second pass also gives zero.
                decimal firstAverage = count == 0 ? decimal.Zero : sum / count;
                sum = 0;
                count = 0;
                foreach (DataRowView drv in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(19658)]);
                    if (price >= lowerLimit && price <= firstAverage)
                    {
                        sum += price;
                        count++;
                    }
                }
                dValue = count == 0 ? decimal.Zero : sum / count;
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(19686)))
            {
                if (parlist.Count != 3)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(19702));
                }
                decimal basePrice = Convert.ToDecimal(parlist[0]);
                decimal lowerRate = Convert.ToDecimal(parlist[1]);
                decimal upperRate = Convert.ToDecimal(parlist[2]);
                // Uses the same band as the previous branch in a single pass: the mean of prices
                // inside [basePrice*lowerRate/100, basePrice*upperRate/100], or zero when none
                // fall inside.
                decimal lowerLimit = basePrice * lowerRate / 100;
                decimal upperLimit = basePrice * upperRate / 100;
                decimal sum = 0;
                int count = 0;
                foreach (DataRowView drv in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(19750)]);
                    if (price >= lowerLimit && price <= upperLimit)
                    {
                        sum += price;
                        count++;
                    }
                }
                dValue = count == 0 ? decimal.Zero : sum / count;
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(19778)))
            {
                if (parlist.Count != 4)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(19800));
                }
                int trimCount = Convert.ToInt32(parlist[0]);
                int lowestCount = Convert.ToInt32(parlist[1]);
                decimal ceilingPrice = Convert.ToDecimal(parlist[2]);
                decimal downRate = Convert.ToDecimal(parlist[3]);
                List<decimal> prices = new List<decimal>();
                foreach (DataRowView drv in m_dvDanWeiList)
                {
                    prices.Add(Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(19854)]));
                }
                // Prices are sorted ascending once, and both paths below rely on that order. The
                // branch is chosen by m_dvDanWeiList.Count, not by the list length.
                prices.Sort();
                if (m_dvDanWeiList.Count >= lowestCount)
                {
                    // This double overload of Math.Round uses its default midpoint-to-even
                    // rounding, unlike the decimal calls that pass AwayFromZero. For example, 30
                    // rows give removeCount 3.
                    int removeCount = (int)Math.Round(m_dvDanWeiList.Count * 0.1, 0);
                    // Each pass drops the current lowest price but counts it only when the next
                    // price differs, so a run of equal lowest prices uses one removal. Example:
                    // 10, 10, 12, 13 with removeCount 1 drops both tens and stops on 12. The loop
                    // also stops when one price remains, so prices[0] is still present afterwards
                    // when the list started non-empty.
                    while (removeCount != 0)
                    {
                        if (prices.Count == 1)
                        {
                            break;
                        }
                        decimal lowest = prices[0];
                        prices.RemoveAt(0);
                        if (lowest != prices[0])
                        {
                            removeCount--;
                        }
                    }
                    dValue = prices[0];
                }
                else
                {
                    // Below lowestCount rows, one highest and one lowest price are removed when
                    // there are at least trimCount rows. The remaining prices are then grouped
                    // into 5% bands of ceilingPrice.
                    if (m_dvDanWeiList.Count >= trimCount)
                    {
                        prices.RemoveAt(prices.Count - 1);
                        prices.RemoveAt(0);
                    }
                    List<List<decimal>> groups = new List<List<decimal>>();
                    int percent = 100;
                    // Builds 20 bands from the top down. The first band is [95%, 100%] of
                    // ceilingPrice with both ends included; each later band is [lower, upper), so
                    // a price on a boundary lands only in the higher band. With a positive
                    // ceilingPrice, prices above it or below zero fall into no band.
                    while (percent != 0)
                    {
                        decimal upperLimit = ceilingPrice * percent / 100;
                        percent -= 5;
                        decimal lowerLimit = ceilingPrice * percent / 100;
                        List<decimal> group = new List<decimal>();
                        foreach (decimal price in prices)
                        {
                            if (percent + 5 == 100)
                            {
                                if (price >= lowerLimit && price <= upperLimit)
                                {
                                    group.Add(price);
                                }
                            }
                            else if (price >= lowerLimit && price < upperLimit)
                            {
                                group.Add(price);
                            }
                        }
                        groups.Add(group);
                    }
                    // Averages the band means rather than the prices, so each non-empty band
                    // carries equal weight, then lowers the result by downRate percent. Example:
                    // ceilingPrice 100 and prices 97, 99, 91 give band means 98 and 91, mean 94.5,
                    // and downRate 2 gives 92.61. No populated band gives zero.
                    decimal total = 0;
                    int groupCount = 0;
                    foreach (List<decimal> group in groups)
                    {
                        if (group.Count != 0)
                        {
                            decimal groupSum = 0;
                            foreach (decimal price in group)
                            {
                                groupSum += price;
                            }
                            total += groupSum / group.Count;
                            groupCount++;
                        }
                    }
                    dValue = groupCount == 0 ? decimal.Zero : total / groupCount * (1 - downRate / 100);
                }
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(19882)))
            {
                if (parlist.Count != 3)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(19910));
                }
                int firstLimit = Convert.ToInt32(parlist[0]);
                int secondLimit = Convert.ToInt32(parlist[1]);
                decimal downRate = Convert.ToDecimal(parlist[2]);
                // Uses three tiers by row count. Up to firstLimit rows, the value comes from
                // GetAssignedRowValue. Up to secondLimit rows, it is the average lowered by
                // downRate percent. Above that, it is the mean of prices strictly below the
                // average, or zero if there are none.
                if (m_dvDanWeiList.Count <= firstLimit)
                {
                    dValue = GetAssignedRowValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(19970), 1, ResourceStrings.KsvnwQpG4(19998));
                }
                else if (m_dvDanWeiList.Count <= secondLimit)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(20008), 0, 0) * (1 - downRate / 100);
                }
                else
                {
                    decimal avgValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(20036), 0, 0);
                    decimal sum = 0;
                    int count = 0;
                    foreach (DataRowView drv in m_dvDanWeiList)
                    {
                        decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(20064)]);
                        if (price < avgValue)
                        {
                            sum += price;
                            count++;
                        }
                    }
                    dValue = count == 0 ? decimal.Zero : sum / count;
                }
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(20092)))
            {
                if (parlist.Count != 4)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(20122));
                }
                int firstLimit = Convert.ToInt32(parlist[0]);
                int secondLimit = Convert.ToInt32(parlist[1]);
                int thirdLimit = Convert.ToInt32(parlist[2]);
                decimal downRate = Convert.ToDecimal(parlist[3]);
                // Works like the previous branch but adds a fourth tier. The first bound is
                // inclusive (<=), while the second and third are exclusive (<).
                if (m_dvDanWeiList.Count <= firstLimit)
                {
                    dValue = GetAssignedRowValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(20184), 1, ResourceStrings.KsvnwQpG4(20212));
                }
                else if (m_dvDanWeiList.Count < secondLimit)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(20222), 0, 0) * (1 - downRate / 100);
                }
                else if (m_dvDanWeiList.Count < thirdLimit)
                {
                    decimal avgValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(20250), 0, 0);
                    decimal sum = 0;
                    int count = 0;
                    foreach (DataRowView drv in m_dvDanWeiList)
                    {
                        decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(20278)]);
                        if (price < avgValue)
                        {
                            sum += price;
                            count++;
                        }
                    }
                    dValue = count == 0 ? decimal.Zero : sum / count;
                }
                else
                {
                    // Picks a position among the distinct prices sorted ascending. Example: 30
                    // rows give index 3, the fourth-lowest distinct price. If there are fewer
                    // distinct prices than that, the highest one is used. The double Math.Round
                    // here uses midpoint-to-even.
                    int index = (int)Math.Round(m_dvDanWeiList.Count * 0.1, 0);
                    List<decimal> prices = new List<decimal>();
                    foreach (DataRowView drv in m_dvDanWeiList)
                    {
                        decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(20306)]);
                        if (!prices.Contains(price))
                        {
                            prices.Add(price);
                        }
                    }
                    prices.Sort();
                    if (index < prices.Count)
                    {
                        dValue = prices[index];
                    }
                    else
                    {
                        dValue = prices[prices.Count - 1];
                    }
                }
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(20334)))
            {
                if (parlist.Count != 1)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(20352));
                }
                // Fewer than minCount rows take the GetAssignedRowValue path. Otherwise the result
                // is the mean of prices strictly below the overall average; for example, 80, 90
                // and 130 give 85.00.
                int minCount = Convert.ToInt32(parlist[0]);
                if (m_dvDanWeiList.Count < minCount)
                {
                    dValue = GetAssignedRowValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(20402), 1, ResourceStrings.KsvnwQpG4(20430));
                }
                else
                {
                    decimal avgValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(20440), 0, 0);
                    decimal sum = 0;
                    int count = 0;
                    foreach (DataRowView drv in m_dvDanWeiList)
                    {
                        decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(20468)]);
                        if (price < avgValue)
                        {
                            sum += price;
                            count++;
                        }
                    }
                    dValue = count == 0 ? decimal.Zero : sum / count;
                }
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(20496)))
            {
                if (parlist.Count != 3)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(20518));
                }
                decimal minCount = Convert.ToDecimal(parlist[0]);
                decimal firstRate = Convert.ToDecimal(parlist[1]);
                decimal secondRate = Convert.ToDecimal(parlist[2]);
                if ((decimal)m_dvDanWeiList.Count >= minCount)
                {
                    // Both counts are percentages of the row count, rounded away from zero, and
                    // are passed to GetAverageValue with secondCount before firstCount. Example:
                    // 20 rows with firstRate 10 and secondRate 20 give firstCount 2 and
                    // secondCount 4.
                    int firstCount = Convert.ToInt32(Math.Round((decimal)m_dvDanWeiList.Count * firstRate / 100, 0, MidpointRounding.AwayFromZero));
                    int secondCount = Convert.ToInt32(Math.Round((decimal)m_dvDanWeiList.Count * secondRate / 100, 0, MidpointRounding.AwayFromZero));
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(20572), secondCount, firstCount);
                }
                else
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(20600), 0, 0);
                }
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(20628)))
            {
                if (parlist.Count != 7)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(20652));
                }
                decimal minCount = Convert.ToDecimal(parlist[0]);
                decimal deviationRate = Convert.ToDecimal(parlist[1]);
                decimal trimLimit = Convert.ToDecimal(parlist[2]);
                int highCount = Convert.ToInt32(parlist[3]);
                int lowCount = Convert.ToInt32(parlist[4]);
                decimal firstFactor = Convert.ToDecimal(parlist[5]);
                decimal secondFactor = Convert.ToDecimal(parlist[6]);
                List<decimal> prices = new List<decimal>();
                // From minCount rows up, only prices within deviationRate percent of the average
                // are kept; average 100 with rate 10 keeps 90 to 110. Below minCount, every price
                // is kept.
                if ((decimal)m_dvDanWeiList.Count >= minCount)
                {
                    decimal avgValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(20708), 0, 0);
                    foreach (DataRowView drv in m_dvDanWeiList)
                    {
                        decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(20736)]);
                        if (Math.Abs(price - avgValue) / avgValue * 100 <= deviationRate)
                        {
                            prices.Add(price);
                        }
                    }
                }
                else
                {
                    foreach (DataRowView drv in m_dvDanWeiList)
                    {
                        prices.Add(Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(20764)]));
                    }
                }
                prices.Sort();
                // After sorting, lowCount prices are skipped from the bottom and highCount from
                // the top. None are skipped when the kept list has at most trimLimit entries. An
                // empty remainder gives zero; otherwise the mean is scaled by both factors.
                if ((decimal)prices.Count <= trimLimit)
                {
                    lowCount = 0;
                    highCount = 0;
                }
                decimal sum = 0;
                for (int i = lowCount; i < prices.Count - highCount; i++)
                {
                    sum += prices[i];
                }
                sum = (prices.Count - lowCount - highCount) == 0 ? decimal.Zero : sum / (prices.Count - lowCount - highCount);
                dValue = Math.Round(sum * firstFactor * secondFactor, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(20792)))
            {
                if (parlist.Count != 2)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(20812));
                }
                decimal basePrice = Convert.ToDecimal(parlist[0]);
                decimal rate = Convert.ToDecimal(parlist[1]);
                // Returns the mean of prices strictly below rate percent of basePrice; basePrice
                // 200 with rate 50 keeps prices under 100. If no price is below, the result is
                // zero.
                decimal threshold = basePrice * rate / 100;
                decimal sum = 0;
                int count = 0;
                foreach (DataRowView drv in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(20864)]);
                    if (price < threshold)
                    {
                        sum += price;
                        count++;
                    }
                }
                dValue = Math.Round(count == 0 ? decimal.Zero : sum / count, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(20892)))
            {
                if (parlist.Count != 1)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(20914));
                }
                decimal downRate = Convert.ToDecimal(parlist[0]);
                // Row count picks the averaging arguments: under 5 rows 0, 0; 5 to 20 rows 1, 1;
                // 21 to 40 rows 5, 5; more than 40 rows 10, 10. The result is then lowered by
                // downRate percent, so 100 with downRate 3 gives 97.00.
                if (m_dvDanWeiList.Count < 5)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(20968), 0, 0);
                }
                else if (m_dvDanWeiList.Count <= 20)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(20996), 1, 1);
                }
                else if (m_dvDanWeiList.Count <= 40)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(21024), 5, 5);
                }
                else
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(21052), 10, 10);
                }
                dValue = dValue * (1 - downRate / 100);
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(21080)))
            {
                if (parlist.Count != 4)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(21094));
                }
                decimal avgValue;
                // The row count is compared as a double with the first argument. When it is
                // larger, the third and second arguments are passed to GetAverageValue in that
                // order. The fourth argument is a percentage applied to the average.
                if (m_dvDanWeiList.Count > Convert.ToDouble(parlist[0]))
                {
                    avgValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(21140), Convert.ToInt32(parlist[2]), Convert.ToInt32(parlist[1]));
                }
                else
                {
                    avgValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(21168), 0, 0);
                }
                dValue = avgValue * Convert.ToDecimal(parlist[3]) / 100;
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(21196)))
            {
                if (parlist.Count != 4)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(21214));
                }
                decimal basePrice = Convert.ToDecimal(parlist[0]);
                decimal weight = Convert.ToDecimal(parlist[1]);
                decimal lowerRate = Convert.ToDecimal(parlist[2]);
                decimal upperRate = Convert.ToDecimal(parlist[3]);
                // Here the rates multiply basePrice directly, so 0.9 and 1.1 on a basePrice of 100
                // keep prices in [90, 110]. weight is also used as a fraction.
                decimal upperLimit = basePrice * upperRate;
                decimal lowerLimit = basePrice * lowerRate;
                List<decimal> prices = new List<decimal>();
                foreach (DataRowView drv in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(drv[ResourceStrings.KsvnwQpG4(21264)]);
                    if (price >= lowerLimit && price <= upperLimit)
                    {
                        prices.Add(price);
                    }
                }
                decimal sum = 0;
                int drawCount = 1;
                if (prices.Count > 0)
                {
                    prices.Sort();
                    int trimCount;
                    int maxDraw;
                    // The kept-price count sets how many prices are dropped from each end and how
                    // many may be drawn: up to 5 keep all and draw 2; up to 10 drop 1 and draw 3;
                    // up to 20 drop 2 and draw 4; above 20 drop 3 and draw 6.
                    if (prices.Count <= 5)
                    {
                        trimCount = 0;
                        maxDraw = 2;
                    }
                    else if (prices.Count <= 10)
                    {
                        trimCount = 1;
                        maxDraw = 3;
                    }
                    else if (prices.Count <= 20)
                    {
                        trimCount = 2;
                        maxDraw = 4;
                    }
                    else
                    {
                        trimCount = 3;
                        maxDraw = 6;
                        // Beyond 30 prices, one more is dropped from each end for each further
                        // block of 10: 31 to 40 prices drop 4, and 41 to 50 drop 5.
                        int limit = 20;
                        while (prices.Count > limit + 10)
                        {
                            trimCount++;
                            limit += 10;
                        }
                    }
                    List<decimal> candidates = new List<decimal>();
                    for (int i = trimCount; i < prices.Count - trimCount; i++)
                    {
                        candidates.Add(prices[i]);
                    }
                    // Draws up to maxDraw prices at random positions without replacement.
                    // drawCount starts at 1 and is decremented after the loop, so it ends as the
                    // number drawn. Example: 6 prices drop 1 from each end, leaving 4 candidates
                    // from which 3 are drawn.
                    while (drawCount <= maxDraw)
                    {
                        if (candidates.Count == 0)
                        {
                            break;
                        }
                        int index = NextRandomIndex(candidates.Count);
                        sum += candidates[index];
                        candidates.RemoveAt(index);
                        drawCount++;
                    }
                    drawCount--;
                }
                // When no price was in range, drawCount keeps its initial 1 and sum is 0, so the
                // result reduces to basePrice*weight. Because the draw is random, repeated calls
                // on the same data can give different values.
                dValue = basePrice * weight + sum / drawCount * (1 - weight);
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(21292)))
            {
                if (parlist.Count != 1)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(21306));
                }
                decimal rate = Convert.ToDecimal(parlist[0]);
                // Returns the percentage deviation of m_dTouBiaoPrice from m_dJiZhunZhi, times
                // rate: 95 against 100 is 5%, and rate 0.5 gives 2.50.
                dValue = Math.Round(Math.Abs(m_dTouBiaoPrice - m_dJiZhunZhi) / m_dJiZhunZhi * 100 * rate, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(21352)))
            {
                // Equals m_dTotalMark times the fractional deviation. Example: total 100 with 95
                // against 100 gives 100 - 0.95*100 = 5.00.
                dValue = Math.Round(m_dTotalMark - (1 - Math.Abs(m_dTouBiaoPrice - m_dJiZhunZhi) / m_dJiZhunZhi) * m_dTotalMark, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            else if (fname.ToUpper().Equals(ResourceStrings.KsvnwQpG4(21364)))
            {
                if (parlist.Count != 5)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(21378));
                }
                decimal basePrice = Convert.ToDecimal(parlist[0]);
                decimal lowerRate = Convert.ToDecimal(parlist[1]);
                decimal upperRate = Convert.ToDecimal(parlist[2]);
                decimal aboveFactor = Convert.ToDecimal(parlist[3]);
                decimal belowFactor = Convert.ToDecimal(parlist[4]);
                // A m_dTouBiaoPrice outside basePrice*lowerRate to basePrice*upperRate doubles
                // m_ChaElv. The doubled value is stored back in the field, so anything that reads
                // m_ChaElv later sees it doubled.
                if (m_dTouBiaoPrice < basePrice * lowerRate || m_dTouBiaoPrice > basePrice * upperRate)
                {
                    m_ChaElv = m_ChaElv * 2;
                }
                // A positive m_ChaElv is scaled by aboveFactor, a negative one has its absolute
                // value scaled by belowFactor, and zero scores zero. This branch returns the score
                // without rounding.
                decimal score = 0;
                if (m_ChaElv > decimal.Zero)
                {
                    score = m_ChaElv * aboveFactor;
                }
                else if (m_ChaElv < decimal.Zero)
                {
                    score = Math.Abs(m_ChaElv) * belowFactor;
                }
                dValue = score;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 0 for a count of one or less without drawing any bytes. Otherwise it reads four
        /// bytes from the cryptographic generator as an unsigned integer and takes it modulo count,
        /// giving an index from 0 to count - 1. A new generator is created and disposed on every
        /// call.
        /// </summary>
        private static int NextRandomIndex(int count)
        {
            if (count <= 1)
            {
                return 0;
            }
            byte[] buffer = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(buffer);
            }
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)count);
        }
    }
}
