/*
 * Evaluates named formula functions over the numeric column values of the rows in m_dvDanWeiList,
 * for the partial BiaoJiaCalc class. One method compares an upper-cased function name against
 * resource strings in turn. On the first match it reads its arguments from an ArrayList, computes
 * a value, writes it to the ref parameter and returns true. The value comes from the rows, the
 * fields m_dTouBiaoPrice, m_dJiZhunZhi and m_dTotalMark, and the helpers GetAverageValue and
 * GetAssignedRowValue, and most branches round it to two decimals. Most branches read
 * m_dvDanWeiList, so its rows must be loaded before a call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace CalroVo.ZTBIntelligentEvaluation.Evaluation.BaoJiaCalc
{
    /// <summary>
    /// 投标报价 的函数类
    /// </summary>
    public partial class BiaoJiaCalc
    {
        /// <summary>
        /// Each branch checks the argument count where it needs arguments and throws a plain
        /// Exception with a resource message when the count is wrong. Arguments go through
        /// Convert.ToDecimal or Convert.ToInt32, so a non-numeric entry throws from the conversion.
        /// A match returns true; no match returns false with dValue left as the caller passed it.
        /// </summary>
        protected bool ExecDQAnHuiFunction(string fname, ArrayList parlist, ref decimal dValue)
        {
            // Only fname is upper-cased, so the resource strings must already be in upper case to
            // match; a null fname throws here before any branch runs.
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(16104))
            {
                if (parlist.Count != 3)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(16124));
                }
                decimal weight = Convert.ToDecimal(parlist[0]);
                decimal factorA = Convert.ToDecimal(parlist[1]);
                decimal factorB = Convert.ToDecimal(parlist[2]);
                decimal average = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(16176), 0, 0);
                // Blends the column average with the product of two factors, e.g. average 100,
                // weight 0.6, factorA 0.95, factorB 100 gives 60 + 95 × 0.4 = 98.00.
                dValue = Math.Round(average * weight + factorA * factorB * (1 - weight), 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(16204))
            {
                // This branch returns the helper's result without rounding it to two decimals.
                dValue = GetAssignedRowValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(16218), 1, ResourceStrings.KsvnwQpG4(16246));
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(16256))
            {
                // The plain average, with 0 and 0 as the last two arguments, rounded to two
                // decimals.
                dValue = Math.Round(GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(16266), 0, 0), 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(16294))
            {
                if (parlist.Count != 1)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(16328));
                }
                decimal rate = Convert.ToDecimal(parlist[0]);
                // Seeding with decimal.MaxValue lets the loop keep the smallest value above the
                // limit; if no row exceeds the limit, MaxValue survives the rounding and is
                // returned.
                dValue = decimal.MaxValue;
                // rate is a percentage of the average, e.g. average 100 and rate 90 give a limit
                // of 90, so prices 85, 92, 95 yield 92.
                decimal limit = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(16394), 0, 0) * rate / 100;
                foreach (DataRowView row in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(16422)]);
                    // Strictly greater: a price equal to the limit is not a candidate.
                    if (price > limit)
                    {
                        dValue = dValue > price ? price : dValue;
                    }
                }
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(16450))
            {
                if (parlist.Count != 1)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(16464));
                }
                // Echoes its single argument rounded to two decimals, without reading any rows.
                dValue = Math.Round(Convert.ToDecimal(parlist[0]), 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(16510))
            {
                if (parlist.Count != 1)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(16524));
                }
                decimal factor = Convert.ToDecimal(parlist[0]);
                // More than five rows switches to GetAverageValue with 1, 1; five or fewer use 0,
                // 0; either result is then scaled by the factor.
                if (m_dvDanWeiList.Count > 5)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(16570), 1, 1);
                }
                else
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(16598), 0, 0);
                }
                dValue = Math.Round(dValue * factor, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(16626))
            {
                if (m_dvDanWeiList.Count > 5)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(16646), 1, 1);
                }
                else
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(16674), 0, 0);
                }
                // Halves the sum of the count-dependent average and the GetAssignedRowValue
                // result, e.g. 100 and 90 give 95.00.
                dValue = (dValue + GetAssignedRowValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(16702), 1, ResourceStrings.KsvnwQpG4(16730))) / 2;
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(16740))
            {
                decimal average = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(16754), 0, 0);
                decimal sum = 0;
                int count = 0;
                foreach (DataRowView row in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(16782)]);
                    // Keeps prices at or below the overall average, e.g. 80, 90, 130 have average
                    // 100, so 80 and 90 remain and the result is 85.00.
                    if (price <= average)
                    {
                        sum += price;
                        count++;
                    }
                }
                // count is at least one whenever a row exists, because the smallest price cannot
                // exceed the average.
                dValue = Math.Round(sum / count, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(16810))
            {
                if (parlist.Count != 3)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(16828));
                }
                decimal basePrice = Convert.ToDecimal(parlist[0]);
                decimal weight = Convert.ToDecimal(parlist[1]);
                decimal factor = Convert.ToDecimal(parlist[2]);
                // The cut-off is fixed at 90% of the supplied base price, unlike the rate-driven
                // branches below.
                decimal lowerLimit = basePrice * 0.9m;
                decimal sum = 0;
                int count = 0;
                foreach (DataRowView row in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(16878)]);
                    if (price >= lowerLimit)
                    {
                        sum += price;
                        count++;
                    }
                }
                // Weighted blend of the base price and the mean of kept prices, times a factor;
                // e.g. base 100, weight 0.5, factor 0.98, prices 85, 95, 105 keep 95 and 105 (mean
                // 100), giving (50 + 50) × 0.98 = 98.00. With nothing kept, the mean term counts
                // as zero.
                dValue = (basePrice * weight + (count == 0 ? decimal.Zero : sum / count) * (1 - weight)) * factor;
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(16906))
            {
                if (parlist.Count != 3)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(16922));
                }
                decimal basePrice = Convert.ToDecimal(parlist[0]);
                decimal lowerRate = Convert.ToDecimal(parlist[1]);
                decimal upperRate = Convert.ToDecimal(parlist[2]);
                // Both rates are percentages of the base price, so 80 and 110 on base 100 give the
                // inclusive window 80 to 110.
                decimal lowerLimit = basePrice * lowerRate / 100;
                decimal upperLimit = basePrice * upperRate / 100;
                decimal sum = 0;
                int count = 0;
                foreach (DataRowView row in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(16970)]);
                    if (price >= lowerLimit && price <= upperLimit)
                    {
                        sum += price;
                        count++;
                    }
                }
                // First pass: mean of prices inside the window, e.g. 75, 85, 95, 105, 120 in
                // 80–110 keep 85, 95, 105 for a mean of 95.
                decimal firstAverage = count == 0 ? decimal.Zero : sum / count;
                sum = 0;
                count = 0;
                foreach (DataRowView row in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(16998)]);
                    // Second pass narrows the window's top to the first mean, so the example keeps
                    // 85 and 95 and returns 90.00; an empty pass yields zero.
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
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(17026))
            {
                if (parlist.Count != 3)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(17042));
                }
                decimal basePrice = Convert.ToDecimal(parlist[0]);
                decimal lowerRate = Convert.ToDecimal(parlist[1]);
                decimal upperRate = Convert.ToDecimal(parlist[2]);
                decimal lowerLimit = basePrice * lowerRate / 100;
                decimal upperLimit = basePrice * upperRate / 100;
                decimal sum = 0;
                int count = 0;
                foreach (DataRowView row in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(17090)]);
                    if (price >= lowerLimit && price <= upperLimit)
                    {
                        sum += price;
                        count++;
                    }
                }
                // Single-pass form of the window average: the same example returns 95.00, and an
                // empty window returns zero.
                dValue = count == 0 ? decimal.Zero : sum / count;
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(17118))
            {
                if (parlist.Count != 4)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(17140));
                }
                // minCount controls dropping the extremes in the banded path, and cutCount selects
                // the trimming path; basePrice sets the band edges; lastParameter is read but not
                // used in the calculation.
                int minCount = Convert.ToInt32(parlist[0]);
                int cutCount = Convert.ToInt32(parlist[1]);
                decimal basePrice = Convert.ToDecimal(parlist[2]);
                decimal lastParameter = Convert.ToDecimal(parlist[3]);
                List<decimal> prices = new List<decimal>();
                foreach (DataRowView row in m_dvDanWeiList)
                {
                    prices.Add(Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(17194)]));
                }
                // Sorting ascending is what lets both paths treat index 0 as the lowest price and
                // the last index as the highest.
                prices.Sort();
                if (m_dvDanWeiList.Count >= cutCount)
                {
                    // Math.Round on a double rounds halves to even, so 12 rows give 1, 15 rows
                    // give 2 and 25 rows give 2.
                    int removeCount = (int)Math.Round(m_dvDanWeiList.Count * 0.1, 0);
                    decimal previous = 0;
                    // Removes from the bottom while counting distinct lowest values: removeCount
                    // only falls when the new head differs from the removed price. For example,
                    // 80, 80, 85, 90 with removeCount 1 drops both 80s and leaves 85. At least one
                    // price is always kept.
                    while (removeCount != 0 && prices.Count > 1)
                    {
                        previous = prices[0];
                        prices.RemoveAt(0);
                        if (previous != prices[0])
                        {
                            removeCount--;
                        }
                    }
                    // The result is the lowest price left after trimming.
                    dValue = prices[0];
                }
                else
                {
                    // With at least minCount rows, one highest and one lowest price are discarded
                    // before banding.
                    if (m_dvDanWeiList.Count >= minCount)
                    {
                        prices.RemoveAt(prices.Count - 1);
                        prices.RemoveAt(0);
                    }
                    // Builds twenty 5% bands below basePrice, from 95–100% down to 0–5%. Prices
                    // above basePrice or below zero fall in no band.
                    int percent = 100;
                    List<List<decimal>> bands = new List<List<decimal>>();
                    while (percent != 0)
                    {
                        // upperLimit is taken before percent drops by 5 and lowerLimit after, so
                        // each pass covers the band just below the previous one.
                        decimal upperLimit = basePrice * percent / 100;
                        percent -= 5;
                        decimal lowerLimit = basePrice * percent / 100;
                        List<decimal> band = new List<decimal>();
                        foreach (decimal price in prices)
                        {
                            // percent + 5 == 100 marks the top band, whose upper edge is inclusive
                            // so a price equal to basePrice is counted. Lower bands are half-open,
                            // so an edge price goes only to the higher band.
                            if (percent + 5 == 100)
                            {
                                if (price >= lowerLimit && price <= upperLimit)
                                {
                                    band.Add(price);
                                }
                            }
                            else if (price >= lowerLimit && price < upperLimit)
                            {
                                band.Add(price);
                            }
                        }
                        bands.Add(band);
                    }
                    decimal total = 0;
                    int bandCount = 0;
                    // Averages each non-empty band, then averages those band means with equal
                    // weight, e.g. base 100 and prices 92, 94, 97, 99 give bands of mean 98 and
                    // 93, so the result is 95.50.
                    foreach (List<decimal> band in bands)
                    {
                        if (band.Count != 0)
                        {
                            decimal bandAverage = 0;
                            foreach (decimal price in band)
                            {
                                bandAverage += price;
                            }
                            bandAverage = bandAverage / band.Count;
                            total += bandAverage;
                            bandCount++;
                        }
                    }
                    // If every price falls outside the bands, the result is zero.
                    dValue = bandCount == 0 ? decimal.Zero : total / bandCount;
                }
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(17222))
            {
                if (parlist.Count != 3)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(17250));
                }
                int fewCount = Convert.ToInt32(parlist[0]);
                int midCount = Convert.ToInt32(parlist[1]);
                decimal downRate = Convert.ToDecimal(parlist[2]);
                // Three tiers by row count: below fewCount uses GetAssignedRowValue; up to
                // midCount, inclusive, reduces the average by downRate percent; above that,
                // averages the prices strictly below the average.
                if (m_dvDanWeiList.Count < fewCount)
                {
                    dValue = GetAssignedRowValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(17310), 1, ResourceStrings.KsvnwQpG4(17338));
                }
                else if (m_dvDanWeiList.Count <= midCount)
                {
                    // downRate is a percentage, e.g. average 100 and downRate 3 give 97.00.
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(17348), 0, 0) * (1 - downRate / 100);
                }
                else
                {
                    decimal average = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(17376), 0, 0);
                    decimal sum = 0;
                    int count = 0;
                    foreach (DataRowView row in m_dvDanWeiList)
                    {
                        decimal price = Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(17404)]);
                        // Strict comparison: prices equal to the average are excluded, and if all
                        // prices are equal nothing is kept and the result is zero.
                        if (price < average)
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
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(17432))
            {
                if (parlist.Count != 4)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(17462));
                }
                int fewCount = Convert.ToInt32(parlist[0]);
                int midCount = Convert.ToInt32(parlist[1]);
                int manyCount = Convert.ToInt32(parlist[2]);
                decimal downRate = Convert.ToDecimal(parlist[3]);
                // Same tiers as the previous three-argument branch, with a fourth tier above
                // manyCount that applies the distinct-level bottom trimming.
                if (m_dvDanWeiList.Count < fewCount)
                {
                    dValue = GetAssignedRowValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(17524), 1, ResourceStrings.KsvnwQpG4(17552));
                }
                else if (m_dvDanWeiList.Count <= midCount)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(17562), 0, 0) * (1 - downRate / 100);
                }
                else if (m_dvDanWeiList.Count <= manyCount)
                {
                    decimal average = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(17590), 0, 0);
                    decimal sum = 0;
                    int count = 0;
                    foreach (DataRowView row in m_dvDanWeiList)
                    {
                        decimal price = Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(17618)]);
                        if (price < average)
                        {
                            sum += price;
                            count++;
                        }
                    }
                    dValue = count == 0 ? decimal.Zero : sum / count;
                }
                else
                {
                    // Halves round to even here as well, because this Math.Round works on a
                    // double; e.g. 45 rows give 4 distinct lowest levels removed.
                    int removeCount = (int)Math.Round(m_dvDanWeiList.Count * 0.1, 0);
                    List<decimal> prices = new List<decimal>();
                    foreach (DataRowView row in m_dvDanWeiList)
                    {
                        prices.Add(Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(17646)]));
                    }
                    prices.Sort();
                    decimal previous = 0;
                    while (removeCount != 0 && prices.Count > 1)
                    {
                        previous = prices[0];
                        prices.RemoveAt(0);
                        if (previous != prices[0])
                        {
                            removeCount--;
                        }
                    }
                    // The lowest remaining price after removing the counted distinct levels.
                    dValue = prices[0];
                }
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(17674))
            {
                if (parlist.Count != 1)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(17692));
                }
                int minCount = Convert.ToInt32(parlist[0]);
                // Below minCount rows the GetAssignedRowValue result is used; otherwise the mean
                // of prices strictly below the average.
                if (m_dvDanWeiList.Count < minCount)
                {
                    dValue = GetAssignedRowValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(17742), 1, ResourceStrings.KsvnwQpG4(17770));
                }
                else
                {
                    decimal average = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(17780), 0, 0);
                    decimal sum = 0;
                    int count = 0;
                    foreach (DataRowView row in m_dvDanWeiList)
                    {
                        decimal price = Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(17808)]);
                        if (price < average)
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
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(17836))
            {
                if (parlist.Count != 3)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(17858));
                }
                // minCount is read as a decimal and compared against the integer row count; the
                // two rates are percentages of that count.
                decimal minCount = Convert.ToDecimal(parlist[0]);
                decimal highRate = Convert.ToDecimal(parlist[1]);
                decimal lowRate = Convert.ToDecimal(parlist[2]);
                if (m_dvDanWeiList.Count >= minCount)
                {
                    // Counts round halves away from zero, e.g. 15 rows with highRate 10 gives 2
                    // and lowRate 20 gives 3.
                    int highCount = Convert.ToInt32(Math.Round(m_dvDanWeiList.Count * highRate / 100, 0, MidpointRounding.AwayFromZero));
                    int lowCount = Convert.ToInt32(Math.Round(m_dvDanWeiList.Count * lowRate / 100, 0, MidpointRounding.AwayFromZero));
                    // lowCount goes in the third argument slot and highCount in the fourth.
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(17912), lowCount, highCount);
                }
                else
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(17940), 0, 0);
                }
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(17968))
            {
                if (parlist.Count != 7)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(17992));
                }
                decimal minCount = Convert.ToDecimal(parlist[0]);
                decimal deviationRate = Convert.ToDecimal(parlist[1]);
                decimal fewCount = Convert.ToDecimal(parlist[2]);
                int dropHigh = Convert.ToInt32(parlist[3]);
                int dropLow = Convert.ToInt32(parlist[4]);
                decimal factorA = Convert.ToDecimal(parlist[5]);
                decimal factorB = Convert.ToDecimal(parlist[6]);
                List<decimal> prices = new List<decimal>();
                // At or above minCount rows, prices whose upward relative deviation from the
                // average exceeds deviationRate are left out; deviationRate is a fraction, e.g.
                // 0.2 on average 100 keeps prices up to 120.
                if (m_dvDanWeiList.Count >= minCount)
                {
                    decimal average = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(18048), 0, 0);
                    foreach (DataRowView row in m_dvDanWeiList)
                    {
                        decimal price = Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(18076)]);
                        // Prices below the average give a negative ratio and are always kept.
                        if ((price - average) / average <= deviationRate)
                        {
                            prices.Add(price);
                        }
                    }
                }
                else
                {
                    foreach (DataRowView row in m_dvDanWeiList)
                    {
                        prices.Add(Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(18104)]));
                    }
                }
                prices.Sort();
                // When the kept list has no more than fewCount entries, neither end is trimmed.
                if (prices.Count <= fewCount)
                {
                    dropLow = 0;
                    dropHigh = 0;
                }
                decimal sum = 0;
                // Sums the sorted prices after skipping dropLow from the bottom and dropHigh from
                // the top.
                for (int i = dropLow; i < prices.Count - dropHigh; i++)
                {
                    sum += prices[i];
                }
                // If trimming leaves no prices, the mean is zero instead of dividing by zero or a
                // negative count.
                sum = prices.Count - dropLow - dropHigh <= 0 ? decimal.Zero : sum / (prices.Count - dropLow - dropHigh);
                // Example: 90, 100, 110, 150 average 112.5; rate 0.2 caps at 135, keeping 90, 100,
                // 110; with fewCount 2 and drops of 1 each, 100 remains; factors 0.95 and 1 give
                // 95.00.
                dValue = Math.Round(sum * factorA * factorB, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(18132))
            {
                if (parlist.Count != 2)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(18152));
                }
                decimal basePrice = Convert.ToDecimal(parlist[0]);
                decimal rate = Convert.ToDecimal(parlist[1]);
                // rate is a percentage of basePrice, e.g. base 100 and rate 95 give a limit of 95.
                decimal limit = basePrice * rate / 100;
                decimal sum = 0;
                int count = 0;
                foreach (DataRowView row in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(18204)]);
                    // Only prices strictly below the limit count; with none, the result is zero.
                    if (price < limit)
                    {
                        sum += price;
                        count++;
                    }
                }
                dValue = Math.Round(count == 0 ? decimal.Zero : sum / count, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(18232))
            {
                if (parlist.Count != 1)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(18254));
                }
                decimal factor = Convert.ToDecimal(parlist[0]);
                // Fixed tiers by row count: under 5 uses 0, 0; 5 to 20 uses 1, 1; 21 to 40 uses 5,
                // 5; above 40 uses 10, 10.
                if (m_dvDanWeiList.Count < 5)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(18308), 0, 0);
                }
                else if (m_dvDanWeiList.Count <= 20)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(18336), 1, 1);
                }
                else if (m_dvDanWeiList.Count <= 40)
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(18364), 5, 5);
                }
                else
                {
                    dValue = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(18392), 10, 10);
                }
                // factor is a percentage applied to the tier average.
                dValue = Math.Round(dValue * factor / 100, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(18420))
            {
                if (parlist.Count != 4)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(18434));
                }
                decimal average;
                // parlist[0] is compared as a double and strictly, so a row count equal to the
                // threshold takes the plain average.
                if (m_dvDanWeiList.Count > Convert.ToDouble(parlist[0]))
                {
                    // parlist[2] is passed in the third argument slot and parlist[1] in the
                    // fourth.
                    average = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(18480), Convert.ToInt32(parlist[2]), Convert.ToInt32(parlist[1]));
                }
                else
                {
                    average = GetAverageValue(m_dvDanWeiList, ResourceStrings.KsvnwQpG4(18508), 0, 0);
                }
                // parlist[3] is a percentage of the chosen average.
                dValue = average * Convert.ToDecimal(parlist[3]) / 100;
                dValue = Math.Round(dValue, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(18536))
            {
                if (parlist.Count != 5)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(18550));
                }
                decimal basePrice = Convert.ToDecimal(parlist[0]);
                decimal upperRate = Convert.ToDecimal(parlist[1]);
                decimal lowerRate = Convert.ToDecimal(parlist[2]);
                int dropHigh = Convert.ToInt32(parlist[3]);
                int dropLow = Convert.ToInt32(parlist[4]);
                // These rates multiply directly without dividing by 100, so they are fractions,
                // e.g. base 100 with 1.1 and 0.85 gives the inclusive range 85 to 110.
                decimal upperLimit = basePrice * upperRate;
                decimal lowerLimit = basePrice * lowerRate;
                List<decimal> prices = new List<decimal>();
                foreach (DataRowView row in m_dvDanWeiList)
                {
                    decimal price = Convert.ToDecimal(row[ResourceStrings.KsvnwQpG4(18596)]);
                    if (price <= upperLimit && price >= lowerLimit)
                    {
                        prices.Add(price);
                    }
                }
                prices.Sort();
                decimal average = 0;
                // After sorting, the loop skips dropLow from the bottom and dropHigh from the top
                // of the in-range prices.
                for (int i = dropLow; i < prices.Count - dropHigh; i++)
                {
                    average += prices[i];
                }
                // A range that keeps fewer prices than are dropped yields zero.
                average = prices.Count - dropLow - dropHigh <= 0 ? decimal.Zero : average / (prices.Count - dropLow - dropHigh);
                dValue = Math.Round(average, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(18624))
            {
                if (parlist.Count != 1)
                {
                    throw new Exception(ResourceStrings.KsvnwQpG4(18638));
                }
                decimal factor = Convert.ToDecimal(parlist[0]);
                // The absolute deviation of m_dTouBiaoPrice from m_dJiZhunZhi as a percentage,
                // times the factor, e.g. 95 against 100 with factor 0.5 gives 5 × 0.5 = 2.50.
                dValue = Math.Round(Math.Abs(m_dTouBiaoPrice - m_dJiZhunZhi) / m_dJiZhunZhi * 100 * factor, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            if (fname.ToUpper() == ResourceStrings.KsvnwQpG4(18684))
            {
                // Simplifies to m_dTotalMark times the relative deviation, e.g. total 10 and
                // prices 95 against 100 give 10 − 0.95 × 10 = 0.50.
                dValue = Math.Round(m_dTotalMark - (1 - Math.Abs(m_dTouBiaoPrice - m_dJiZhunZhi) / m_dJiZhunZhi) * m_dTotalMark, 2, MidpointRounding.AwayFromZero);
                return true;
            }
            // No name matched, so dValue keeps the value the caller passed in.
            return false;
        }
    }
}
