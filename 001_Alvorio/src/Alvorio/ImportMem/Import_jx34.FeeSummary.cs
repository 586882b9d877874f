/*
 * Computes a fee summary for one project record whose Lb is 3 and writes the results back into
 * that same record. It first reads display rates from the record's TypeA rows. It then totals
 * detail price times quantity under every TypeSpec and TypeC item, grouped by item code, as plain
 * sums and as sums with a rate applied. A fixed list of codes is walked to turn those grouped sums
 * into measure fees, charge and levy fees and an adjustment fee, using rates from GetFeeRate and
 * GetSpecialRate. The totals are added to class-level accumulators, stored as strings in f.DicData
 * together with a deviation from f.Zzj, and appended as TypeD rows through AddFeeRow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseInterFace.Model;
using System.Windows.Forms;
using Alvorio.ImportMem;

namespace Alvorio.ImportMem
{
    public partial class Import_jx34 : Import
    {
        /// <summary>
        /// Mutates its argument in three places: a key is added to the DicData of each TypeSpec and
        /// TypeC item, summary fields are added to f.DicData, and new fee rows are appended to
        /// f.ListQtxmEx. It also adds into the shared sum fields of the class, so each call
        /// contributes to running totals across records.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CalculateFeeSummary(Dwgc f)
        {
            // Records with any other Lb value are left untouched and add nothing to the shared
            // totals.
            if (f.Lb == 3)
            {
                string projectCode = f.Bh; string projectName = f.Mc; string specialty = f.Zy;
                // The three settings read here steer the rest of the method: taxMode picks rate
                // scaling and whether an adjustment fee is built, rateSet feeds GetFeeRate and
                // GetSummaryRate, and region feeds GetSpecialRate.
                string taxMode = f.DicData[StringTable.Get(13286)];
                string rateSet = f.DicData[StringTable.Get(13360)];
                string region = f.DicData[StringTable.Get(13374)];
                // Falls back to 0 when no ListDwhz row matches. For the single special code, the
                // value then selects which deduction divisor applies to the levy fee.
                decimal taxRate = f.ListDwhz.Where(p => p.Bh == StringTable.Get(13418)).FirstOrDefault() == null ? 0 :
                            f.ListDwhz.Where(p => p.Bh == StringTable.Get(7634)).FirstOrDefault().Fl;
                // Every fee below starts at zero and is only ever increased with +=, once per code
                // in the fixed code list.
                decimal baseAmount = 0;
                decimal extraAmount = 0;
                decimal combinedAmount = 0;
                decimal levyRate = 0;
                decimal levyFee = 0;
                decimal chargeFee = 0;
                decimal rateA = 0;
                decimal feeA = 0;
                decimal rateB = 0;
                decimal feeB = 0;
                decimal rateC = 0;
                decimal feeC = 0;
                decimal summaryRate = 0;
                decimal summaryFee = 0;
                decimal adjustRate = 0;
                decimal adjustFee = 0;
                decimal extraRateA = 0;
                decimal extraFeeA = 0;
                decimal extraRateB = 0;
                decimal extraFeeB = 0;
                decimal extraRateC = 0;
                decimal extraFeeC = 0;
                decimal extraRateD = 0;
                decimal extraFeeD = 0;
                decimal extraRateE = 0;
                decimal extraFeeE = 0;
                // Rows appended by AddFeeRow are TypeD, so this TypeA filter never reads them back
                // as rates.
                List<QingBiaoData> existingRows = f.ListQtxmEx.Where(p => p.DataType == EnumDataType.TypeA).ToList();
                // With no TypeA rows, every display rate stays 0. A zero rateC then sends the
                // final step down the branch that leaves feeC out.
                if (existingRows.Count > 0)
                {
                    // Each display rate is the Hj of the first row whose given field equals the
                    // given value. Later duplicates are ignored, and a missing match gives 0.
                    levyRate = existingRows.Where(p => p.DicData[StringTable.Get(13428)] == StringTable.Get(13446)).FirstOrDefault() == null ? 0 :
                    existingRows.Where(p => p.DicData[StringTable.Get(13428)] == StringTable.Get(13446)).FirstOrDefault().Hj;
                    rateA = existingRows.Where(p => p.DicData[StringTable.Get(13276)] == StringTable.Get(13294)).FirstOrDefault() == null ? 0 :
                    existingRows.Where(p => p.DicData[StringTable.Get(13276)] == StringTable.Get(13294)).FirstOrDefault().Hj;
                    rateB = existingRows.Where(p => p.DicData[StringTable.Get(13230)] == StringTable.Get(13246)).FirstOrDefault() == null ? 0 :
                    existingRows.Where(p => p.DicData[StringTable.Get(13230)] == StringTable.Get(13246)).FirstOrDefault().Hj;
                    rateC = existingRows.Where(p => p.DicData[StringTable.Get(13206)] == StringTable.Get(13222)).FirstOrDefault() == null ? 0 :
                    existingRows.Where(p => p.DicData[StringTable.Get(13206)] == StringTable.Get(13222)).FirstOrDefault().Hj;
                    summaryRate = existingRows.Where(p => p.DicData[StringTable.Get(13158)] == StringTable.Get(13174)).FirstOrDefault() == null ? 0 :
                    existingRows.Where(p => p.DicData[StringTable.Get(13158)] == StringTable.Get(13174)).FirstOrDefault().Hj;
                    adjustRate = existingRows.Where(p => p.DicData[StringTable.Get(13134)] == StringTable.Get(13150)).FirstOrDefault() == null ? 0 :
                    existingRows.Where(p => p.DicData[StringTable.Get(13134)] == StringTable.Get(13150)).FirstOrDefault().Hj;
                    extraRateA = existingRows.Where(p => p.DicData[StringTable.Get(13110)] == StringTable.Get(13126)).FirstOrDefault() == null ? 0 :
                    existingRows.Where(p => p.DicData[StringTable.Get(13110)] == StringTable.Get(13126)).FirstOrDefault().Hj;
                    extraRateB = existingRows.Where(p => p.DicData[StringTable.Get(13062)] == StringTable.Get(13078)).FirstOrDefault() == null ? 0 :
                    existingRows.Where(p => p.DicData[StringTable.Get(13062)] == StringTable.Get(13078)).FirstOrDefault().Hj;
                    extraRateC = existingRows.Where(p => p.DicData[StringTable.Get(13038)] == StringTable.Get(13054)).FirstOrDefault() == null ? 0 :
                    existingRows.Where(p => p.DicData[StringTable.Get(13038)] == StringTable.Get(13054)).FirstOrDefault().Hj;
                    extraRateD = existingRows.Where(p => p.DicData[StringTable.Get(13014)] == StringTable.Get(13030)).FirstOrDefault() == null ? 0 :
                    existingRows.Where(p => p.DicData[StringTable.Get(13014)] == StringTable.Get(13030)).FirstOrDefault().Hj;
                    extraRateE = existingRows.Where(p => p.DicData[StringTable.Get(12990)] == StringTable.Get(13006)).FirstOrDefault() == null ? 0 :
                    existingRows.Where(p => p.DicData[StringTable.Get(12990)] == StringTable.Get(13006)).FirstOrDefault().Hj;
                }
                // Scratch rate reused across the whole method. Every use assigns it first, so the
                // order of assignment and use within each block matters.
                decimal rate = 0;
                // Keyed by item code. directSum and relatedSum hold plain amounts (detail total ×
                // item quantity). directRated, relatedRated and combinedRated hold those amounts
                // after the code's rate is applied.
                Dictionary<string, decimal> directSum = new Dictionary<string, decimal>();
                Dictionary<string, decimal> directRated = new Dictionary<string, decimal>();
                Dictionary<string, decimal> combinedRated = new Dictionary<string, decimal>();
                Dictionary<string, decimal> relatedSum = new Dictionary<string, decimal>();
                Dictionary<string, decimal> relatedRated = new Dictionary<string, decimal>();
                List<QingBiaoData> specItems = dataHelper.GetDataList(f, StringTable.Get(5706), "", "").Where(p => p.DataType == EnumDataType.TypeSpec).ToList();
                int index = 1;
                // Index counts across all items, so two items with the same Bh still get distinct
                // keys. For example, items with Bh values A, A, B get keys ending in 1, 2 and 3.
                foreach (QingBiaoData item in specItems)
                {
                    item.DicData.Add(StringTable.Get(13386), item.Bh + StringTable.Get(7674) + index++);
                }
                List<QingBiaoData> specDetails = dataHelper.GetDataList(f, 
                              StringTable.Get(5714), "", "").Where(p => p.DataType == EnumDataType.TypeSpec).ToList();
                foreach (QingBiaoData item in specItems) 
                {
                    // The matcher carries the item's code, its numbered key and its parent's Bh.
                    // IsOwnDetail and IsRelatedDetail decide which detail rows belong to this
                    // item.
                    SpecItemMatcher matcher = new SpecItemMatcher(); matcher.Code = item.DicData[StringTable.Get(13396)]; matcher.ItemKey =
                         item.DicData[StringTable.Get(13386)]; matcher.ParentCode = item.Parent.Bh; decimal sum = 0; decimal ownTotal = 0; decimal relatedTotal = 0;
                    List<QingBiaoData> ownDetails = specDetails.Where(p => matcher.IsOwnDetail(p)).ToList();
                    // GetFeeRate returns a percentage, so it is divided by 100. For example, 8
                    // becomes 0.08.
                    rate = GetFeeRate(matcher.Code, rateSet, StringTable.Get(13404)) / 100;
                    // Worked example: details 12.5×3 and 4.333×2 give 46.166, rounded to 46.17. At
                    // rate 0.08 that is 3.6936, rounded to 3.69. With item Sl 2, directRated gets
                    // 7.38 and directSum gets 92.34.
                    foreach (QingBiaoData detail in ownDetails) { sum += detail.Dj * detail.Sl; };
                    // ownTotal is kept before sum is reset, because the combined figure below
                    // needs both own and related totals.
                    ownTotal = Math.Round(sum, 2, MidpointRounding.AwayFromZero);
                    if (!directRated.ContainsKey(matcher.Code)) { directRated[matcher.Code] = 0; };
                    // The per-unit amount is rounded before it is multiplied by the item quantity.
                    // Each result is then rounded again, so every addition to the dictionaries is
                    // a whole-cent value.
                    sum = Math.Round(sum, 2, MidpointRounding.AwayFromZero);
                    directRated[matcher.Code] += Math.Round(Math.Round(sum * rate, 2, MidpointRounding.AwayFromZero) * item.Sl, 2, MidpointRounding.AwayFromZero);
                    if (!directSum.ContainsKey(matcher.Code)) { directSum[matcher.Code] = 0; };
                    directSum[matcher.Code] += Math.Round(sum * item.Sl, 2, MidpointRounding.AwayFromZero);
                    // Reset so the same variable can total the related details.
                    sum = 0;
                    foreach (QingBiaoData detail in specDetails.Where(p => matcher.IsRelatedDetail(p)).ToList())
                    {
                        sum += detail.Dj * detail.Sl;
                    }
                    relatedTotal = Math.Round(sum, 2, MidpointRounding.AwayFromZero);
                    if (!relatedRated.ContainsKey(matcher.Code)) { relatedRated[matcher.Code] = 0; };
                    sum = Math.Round(sum, 2, MidpointRounding.AwayFromZero);
                    relatedRated[matcher.Code] += Math.Round(Math.Round(sum * rate, 2, MidpointRounding.AwayFromZero) * item.Sl, 2,
                                         MidpointRounding.AwayFromZero);
                    if (!combinedRated.ContainsKey(matcher.Code)) { combinedRated[matcher.Code] = 0; };
                    // Applies the rate once to own plus related, so the result can differ by a
                    // cent from directRated plus relatedRated. For example, own 10.05 and related
                    // 10.05 at rate 0.05 give 0.50 + 0.50 = 1.00 separately, but 20.10 × 0.05 =
                    // 1.005, which rounds to 1.01 combined.
                    combinedRated[matcher.Code] += Math.Round(Math.Round((ownTotal + relatedTotal) * rate, 2, MidpointRounding.AwayFromZero) * item.Sl, 2,
                        MidpointRounding.AwayFromZero);
                    if (!relatedSum.ContainsKey(matcher.Code)) { relatedSum[matcher.Code] = 0; };
                    // Uses the related sum after rounding, mirroring directSum for own details.
                    relatedSum[matcher.Code] += Math.Round(sum * item.Sl, 2, MidpointRounding.AwayFromZero);
                }

                // TypeC items repeat the TypeSpec computation into separate dictionaries. The fee
                // step later adds the two sides together per code.
                Dictionary<string, decimal> directSumC = new Dictionary<string, decimal>();
                Dictionary<string, decimal> relatedSumC = new Dictionary<string, decimal>();
                Dictionary<string, decimal> directRatedC = new Dictionary<string, decimal>();
                Dictionary<string, decimal> relatedRatedC = new Dictionary<string, decimal>();
                Dictionary<string, decimal> combinedRatedC = new Dictionary<string, decimal>();
                List<QingBiaoData> typeCItems = dataHelper.GetDataList(f, StringTable.Get(5706), "", "").Where(p => p.DataType == EnumDataType.TypeC).ToList();
                // Restarting at 1 numbers TypeC keys independently of the TypeSpec keys.
                index = 1;
                foreach (QingBiaoData item in typeCItems)
                {
                    item.DicData.Add(StringTable.Get(13386), item.Bh + StringTable.Get(7674) + index++);
                }
                List<QingBiaoData> typeCDetails = dataHelper.GetDataList(f, StringTable.Get(5714), "", "").Where(p => p.DataType == EnumDataType.TypeC).ToList();
                foreach (QingBiaoData item in typeCItems)
                {
                    TypeCItemMatcher matcherC = new TypeCItemMatcher();
                    matcherC.Code = item.DicData[StringTable.Get(13396)];
                    matcherC.ItemKey = item.DicData[StringTable.Get(13386)];
                    matcherC.ParentCode = item.Parent.Bh;
                    decimal sum = 0; decimal ownTotal = 0; decimal relatedTotal = 0;
                    List<QingBiaoData> ownDetails = typeCDetails.Where(p => matcherC.IsOwnDetail(p)).ToList();
                    rate = GetFeeRate(matcherC.Code, rateSet, StringTable.Get(13404)) / 100;
                    foreach (QingBiaoData detail in ownDetails) { sum += detail.Dj * detail.Sl; };
                    ownTotal = Math.Round(sum, 2, MidpointRounding.AwayFromZero);
                    if (!directRatedC.ContainsKey(matcherC.Code)) { directRatedC[matcherC.Code] = 0; };
                    sum = Math.Round(sum, 2, MidpointRounding.AwayFromZero);
                    directRatedC[matcherC.Code] += Math.Round(Math.Round(sum * rate, 2, MidpointRounding.AwayFromZero) * item.Sl, 2, MidpointRounding.AwayFromZero);
                    if (!directSumC.ContainsKey(matcherC.Code)) { directSumC[matcherC.Code] = 0; };
                    directSumC[matcherC.Code] += Math.Round(sum * item.Sl, 2, MidpointRounding.AwayFromZero);
                    sum = 0;
                    foreach (QingBiaoData detail in typeCDetails.Where(p => matcherC.IsRelatedDetail(p)).ToList())
                    {
                        sum += detail.Dj * detail.Sl;
                    }
                    relatedTotal = Math.Round(sum, 2, MidpointRounding.AwayFromZero);
                    if (!relatedRatedC.ContainsKey(matcherC.Code)) { relatedRatedC[matcherC.Code] = 0; };
                    sum = Math.Round(sum, 2, MidpointRounding.AwayFromZero);
                    relatedRatedC[matcherC.Code] += Math.Round(Math.Round(sum * rate, 2, MidpointRounding.AwayFromZero) * item.Sl, 2, MidpointRounding.AwayFromZero);
                    if (!combinedRatedC.ContainsKey(matcherC.Code)) { combinedRatedC[matcherC.Code] = 0; };
                    combinedRatedC[matcherC.Code] += Math.Round(Math.Round((ownTotal + relatedTotal) * rate, 2, MidpointRounding.AwayFromZero) * item.Sl, 2, MidpointRounding.AwayFromZero);
                    if (!relatedSumC.ContainsKey(matcherC.Code)) { relatedSumC[matcherC.Code] = 0; };
                    relatedSumC[matcherC.Code] += Math.Round(sum * item.Sl, 2, MidpointRounding.AwayFromZero);

                }

                // Only these thirteen codes reach the fee totals; sums under any other item code
                // are ignored. A code with no items still gets zero entries, so it contributes
                // nothing but does not fail the lookups.
                foreach (string code in new string[] {
                    StringTable.Get(13414), StringTable.Get(13426), StringTable.Get(13438),
                    StringTable.Get(13450), StringTable.Get(13466), StringTable.Get(13482),
                    StringTable.Get(13502), StringTable.Get(13514), StringTable.Get(13556),
                    StringTable.Get(13598), StringTable.Get(13610), StringTable.Get(13622),
                    StringTable.Get(13642) })
                {
                    // One code goes through its own branch below, which uses five extra fees
                    // instead of feeA to feeC. All other listed codes take this general branch.
                    if (code != StringTable.Get(13610))
                    {
                        // Missing keys are filled with 0 before reading. baseAmount joins the
                        // TypeSpec and TypeC direct sums, and extraAmount joins their related
                        // sums.
                        if (!directSum.ContainsKey(code)) { directSum[code] = 0; };
                        if (!directSumC.ContainsKey(code)) { directSumC[code] = 0; }; if
                            (!relatedSum.ContainsKey(code)) { relatedSum[code] = 0; };
                        if (!relatedSumC.ContainsKey(code)) { relatedSumC[code] = 0; }; baseAmount = directSum[code] + directSumC[code];
                        extraAmount = relatedSum[code] + relatedSumC[code];
                        // Each measure fee is computed on base plus related amount and rounded per
                        // code before it is added. A total therefore sums rounded parts rather
                        // than rounding one product.
                        rate = GetFeeRate(code, "", StringTable.Get(13670)) / 100;
                        feeA += Math.Round((baseAmount + extraAmount) * rate, 2, MidpointRounding.AwayFromZero);
                        rate = GetFeeRate(code, "", StringTable.Get(13684)) / 100;
                        feeB += Math.Round((baseAmount + extraAmount) * rate, 2, MidpointRounding.AwayFromZero);
                        rate = GetFeeRate(code, "", StringTable.Get(13698)) / 100;
                        feeC += Math.Round((baseAmount + extraAmount) * rate, 2, MidpointRounding.AwayFromZero);
                        // Under this tax mode the percentage is scaled by 1.06. For example, 3
                        // becomes 3 × 1.06 / 100 = 0.0318.
                        if (taxMode == StringTable.Get(13712))
                        {
                            rate = GetFeeRate(code, "", StringTable.Get(13724)) * 1.06m / 100;
                        }
                        else { rate = GetFeeRate(code, "", StringTable.Get(13724)) / 100; }
                        // These two codes charge on base plus related amounts. Every other code
                        // charges on the base amount alone.
                        if (code == StringTable.Get(13514) || code == StringTable.Get(13556))
                        {
                            chargeFee += Math.Round((baseAmount + extraAmount) * rate, 2, MidpointRounding.AwayFromZero);
                        }
                        else { chargeFee += Math.Round(baseAmount * rate, 2, MidpointRounding.AwayFromZero); }
                        // Levy rate precedence: the 1.06 scaling for this tax mode comes first.
                        // Otherwise five listed codes use GetSpecialRate with region and
                        // specialty, and the rest use GetFeeRate.
                        if (taxMode == StringTable.Get(13712))
                        {
                            rate = GetFeeRate(code, "", StringTable.Get(13738)) * 1.06m / 100;
                        }
                        else if (code == StringTable.Get(13414) || code == StringTable.Get(13450)
                                     || code == StringTable.Get(13426) || code == StringTable.Get(13514) || code == StringTable.Get(13556))
                        {
                            rate = GetSpecialRate(region, code, specialty) / 100;
                        }
                        else { rate = GetFeeRate(code, "", StringTable.Get(13738)) / 100; }
                        // Same two codes as for the charge fee: they levy on base plus related,
                        // and the rest levy on base only.
                        if (code == StringTable.Get(13514) || code == StringTable.Get(13556))
                        {
                            levyFee += Math.Round((baseAmount + extraAmount) * rate, 2, MidpointRounding.AwayFromZero);
                        }
                        else { levyFee += Math.Round(baseAmount * rate, 2, MidpointRounding.AwayFromZero);}
                        // The adjustment fee is built only under this second tax mode. It sums the
                        // rated dictionaries rather than the plain amounts.
                        if (taxMode == StringTable.Get(13756))
                        {
                            if (!directRated.ContainsKey(code)) { directRated[code] = 0; };
                            if (!directRatedC.ContainsKey(code)) { directRatedC[code] = 0; };
                            if (!relatedRated.ContainsKey(code)) { relatedRated[code] = 0; };
                            if (!relatedRatedC.ContainsKey(code)) { relatedRatedC[code] = 0; };
                            if (!combinedRated.ContainsKey(code)) { combinedRated[code] = 0; };
                            if (!combinedRatedC.ContainsKey(code)) { combinedRatedC[code] = 0; }; baseAmount = directRated[code] + directRatedC[code];
                            extraAmount = relatedRated[code] + relatedRatedC[code]; combinedAmount = combinedRated[code] + combinedRatedC[code];
                            // The two special codes take the combined rated amount, which rounds
                            // own and related together; other codes take only the direct rated
                            // amount.
                            if (code == StringTable.Get(13514) || code == StringTable.Get(13556))
                            {
                                adjustFee += Math.Round(combinedAmount, 2, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                adjustFee += Math.Round(baseAmount, 2, MidpointRounding.AwayFromZero);
                            }
                        }
                    }
                    else
                    {
                        // For the special code no feeA, feeB or feeC is added. Five extra fees are
                        // computed instead, all on the base amount only.
                        if (!directSum.ContainsKey(code)) { directSum[code] = 0; };
                        if (!directSumC.ContainsKey(code)) { directSumC[code] = 0; }; if
                            (!relatedSum.ContainsKey(code)) { relatedSum[code] = 0; };
                        if (!relatedSumC.ContainsKey(code)) { relatedSumC[code] = 0; };
                        baseAmount = directSum[code] + directSumC[code];
                        extraAmount = relatedSum[code] + relatedSumC[code];
                        rate = GetFeeRate(code, "", StringTable.Get(13768)) / 100;
                        // Each rate is replaced by the next one right after use, so every fee must
                        // be added before its rate is overwritten.
                        extraFeeA += Math.Round(baseAmount * rate, 2, MidpointRounding.AwayFromZero); rate = GetFeeRate(code, "", StringTable.Get(13786)) / 100;
                        extraFeeB += Math.Round(baseAmount * rate, 2, MidpointRounding.AwayFromZero); rate = GetFeeRate(code, "", StringTable.Get(13804)) / 100;
                        extraFeeC += Math.Round(baseAmount * rate, 2, MidpointRounding.AwayFromZero); rate = GetFeeRate(code, "", StringTable.Get(13822)) / 100;
                        extraFeeD += Math.Round(baseAmount * rate, 2, MidpointRounding.AwayFromZero); rate = GetFeeRate(code, "", StringTable.Get(13842)) / 100;
                        extraFeeE += Math.Round(baseAmount * rate, 2, MidpointRounding.AwayFromZero);
                        // Charge fee logic matches the general branch, including the 1.06 scaling
                        // under that tax mode.
                        if (taxMode == StringTable.Get(13712))
                        {
                            rate = GetFeeRate(code, "", StringTable.Get(13724)) * 1.06m / 100;
                        }
                        else { rate = GetFeeRate(code, "", StringTable.Get(13724)) / 100; }
                        if (code == StringTable.Get(13514) || code == StringTable.Get(13556))
                        {
                            chargeFee += Math.Round((baseAmount + extraAmount) * rate, 2, MidpointRounding.AwayFromZero);
                        }
                        else{chargeFee += Math.Round(baseAmount * rate, 2, MidpointRounding.AwayFromZero);}
                        // Unlike the general branch, this code never uses GetSpecialRate for its
                        // levy rate.
                        if (taxMode == StringTable.Get(13712))
                        {
                            rate = GetFeeRate(code, "", StringTable.Get(13738)) * 1.06m / 100;
                        }
                        else { rate = GetFeeRate(code, "", StringTable.Get(13738)) / 100; }

                        // The levy is reduced by its own embedded share at a factor chosen by
                        // taxRate. For example, with taxRate 11 a gross of 106.00 minus 106.00 ×
                        // 0.06 / 1.06 = 6.00 leaves 100.00. The other cases use 0.0595/1.0595 and
                        // 0.0579/1.0579.
                        if (taxRate == 11)
                        {
                            levyFee += Math.Round(baseAmount * rate, 2, MidpointRounding.AwayFromZero) -
                                            Math.Round(baseAmount * rate * 0.06m / 1.06m, 2, MidpointRounding.AwayFromZero);
                        }
                        else if (taxRate == 10)
                        {
                            levyFee += Math.Round(baseAmount * rate, 2, MidpointRounding.AwayFromZero)
                                            - Math.Round(baseAmount * rate * 0.0595m / 1.0595m, 2, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            levyFee += Math.Round(baseAmount * rate, 2, MidpointRounding.AwayFromZero)
                                            - Math.Round(baseAmount * rate * 0.0579m / 1.0579m, 2, MidpointRounding.AwayFromZero);
                        }
                        // For this code the adjustment uses only direct rated amounts; no combined
                        // figure applies.
                        if (taxMode == StringTable.Get(13756))
                        {
                            if (!directRated.ContainsKey(code)) { directRated[code] = 0; };
                            if (!directRatedC.ContainsKey(code)) { directRatedC[code] = 0; };
                            if (!relatedRated.ContainsKey(code)) { relatedRated[code] = 0; };
                            if (!relatedRatedC.ContainsKey(code)) { relatedRatedC[code] = 0; };
                            baseAmount = directRated[code] + directRatedC[code];
                            adjustFee += Math.Round(baseAmount, 2, MidpointRounding.AwayFromZero);
                        }
                    }
                }
                // Each matching ListDwhz row adds Hj × rate without rounding. summaryFee is
                // rounded only where it is stored or summed into the record total.
                rate = GetSummaryRate(rateSet, taxMode, taxRate) / 100;
                foreach (QingBiaoData row in f.ListDwhz.Where(p => p.Bh == StringTable.Get(13466)).ToList())
                {
                    summaryFee += row.Hj * rate;
                }
                // A nonzero rateC means feeC is included in the measure total, in sumFeeC and in
                // the written rows. Otherwise the other branch leaves feeC out entirely.
                if (rateC != 0)
                {
                    // chargeFee has no fee row of its own; it appears only inside taxTotal.
                    // sumTaxAndLevy, sumMeasureFees, sumFeeC and sumSummaryFees are class fields
                    // that keep growing with each record processed.
                    decimal taxTotal = chargeFee + levyFee; sumTaxAndLevy += taxTotal; decimal feeTotal = feeA + feeB + feeC + extraFeeA + extraFeeB + extraFeeC + extraFeeD + extraFeeE; sumMeasureFees += feeTotal;
                    sumFeeC += feeC; sumSummaryFees += summaryFee; List<QingBiaoData> dwhzList = f.ListDwhz.ToList(); decimal projectTotal = f.Zzj;
                    // Record total rebuilt from parts: two ListDwhz Hj values, minus a field of
                    // one row, plus the rounded tax, another Hj, and the rounded measure and
                    // summary fees. Missing rows count as 0. Convert.ToDecimal parses the field
                    // text with the current culture and throws FormatException when it is not a
                    // number.
                    decimal calculatedTotal = (dwhzList.Where(p => p.Bh == StringTable.Get(13628)).FirstOrDefault() == null ? 0 :
                        dwhzList.Where(p => p.Bh == StringTable.Get(13628)).FirstOrDefault().Hj) +
                                  (dwhzList.Where(p => p.Bh == StringTable.Get(13654)).FirstOrDefault() == null ? 0 :
                                      dwhzList.Where(p => p.Bh == StringTable.Get(13654)).FirstOrDefault().Hj) -
                                  Convert.ToDecimal(dwhzList.Where(p => p.Bh == StringTable.Get(6578)).FirstOrDefault() == null ? StringTable.Get(6586) : dwhzList.Where(p => p.Bh == StringTable.Get(6578)).FirstOrDefault().DicData[
                                              StringTable.Get(13872)]) +
                                  Math.Round(taxTotal, 2, MidpointRounding.AwayFromZero) +
                                  (dwhzList.Where(p => p.Bh == StringTable.Get(13898)).FirstOrDefault() == null ? 0 :
                                      dwhzList.Where(p => p.Bh == StringTable.Get(13898)).FirstOrDefault().Hj) +
                                  Math.Round(feeTotal, 2, MidpointRounding.AwayFromZero) +
                                  Math.Round(summaryFee, 2, MidpointRounding.AwayFromZero);
                    decimal deviation = 0;
                    // Relative gap to the stored project total. For example, calculated 1000 and
                    // f.Zzj 990 give 0.01. A zero calculated total leaves the deviation at 0
                    // instead of dividing by zero.
                    if (calculatedTotal != 0) { deviation = Math.Abs(calculatedTotal - projectTotal) / calculatedTotal; }
                    // Amounts are rounded to two places and stored as strings. The deviation is
                    // kept to nine places.
                    f.DicData.Add(StringTable.Get(13886), Math.Round(taxTotal, 2, MidpointRounding.AwayFromZero).ToString());
                    f.DicData.Add(StringTable.Get(13910), Math.Round(feeTotal, 2, MidpointRounding.AwayFromZero).ToString());
                    f.DicData.Add(StringTable.Get(13942), Math.Round(feeC, 2, MidpointRounding.AwayFromZero).ToString());
                    f.DicData.Add(StringTable.Get(13962), Math.Round(summaryFee, 2, MidpointRounding.AwayFromZero).ToString());
                    f.DicData.Add(StringTable.Get(13996), calculatedTotal.ToString()); f.DicData.Add(StringTable.Get(14026), Math.Round(deviation, 9, MidpointRounding.AwayFromZero).ToString());
                    // When the record's specialty is the special code, the five extra fees are
                    // also written as rows.
                    if (specialty == StringTable.Get(13610))
                    {
                        AddFeeRow(f, projectCode, projectName, feeA, StringTable.Get(13670), rateA);
                        AddFeeRow(f, projectCode, projectName, feeB, StringTable.Get(13684), rateB);
                        AddFeeRow(f, projectCode, projectName, feeC, StringTable.Get(13698), rateC);
                        AddFeeRow(f, projectCode, projectName, extraFeeA, StringTable.Get(13768), extraRateA);
                        AddFeeRow(f, projectCode, projectName, extraFeeB, StringTable.Get(13786), extraRateB);
                        AddFeeRow(f, projectCode, projectName, extraFeeC, StringTable.Get(13804), extraRateC);
                        AddFeeRow(f, projectCode, projectName, extraFeeD, StringTable.Get(13822), extraRateD);
                        AddFeeRow(f, projectCode, projectName, extraFeeE, StringTable.Get(13842), extraRateE);
                    }
                    else
                    {
                        AddFeeRow(f, projectCode, projectName, feeA, StringTable.Get(13670), rateA);
                        AddFeeRow(f, projectCode, projectName, feeB, StringTable.Get(13684), rateB);
                        AddFeeRow(f, projectCode, projectName, feeC, StringTable.Get(13698), rateC);
                    }
                    // The levy, summary and adjustment rows are written whatever the specialty.
                    AddFeeRow(f, projectCode, projectName, levyFee, StringTable.Get(13738), levyRate);
                    AddFeeRow(f, projectCode, projectName, summaryFee, StringTable.Get(14088), summaryRate);
                    AddFeeRow(f, projectCode, projectName, adjustFee, StringTable.Get(14096), adjustRate);
                }
                else
                {
                    // Without rateC, feeC is left out of feeTotal and sumFeeC is not increased.
                    decimal taxTotal = chargeFee + levyFee; sumTaxAndLevy += taxTotal; decimal feeTotal = feeA + feeB + extraFeeA + extraFeeB + extraFeeC + extraFeeD + extraFeeE; sumMeasureFees += feeTotal;
                    sumSummaryFees += summaryFee; List<QingBiaoData> dwhzList = f.ListDwhz.ToList(); decimal projectTotal = f.Zzj;
                    decimal calculatedTotal = (dwhzList.Where(p => p.Bh == StringTable.Get(13628)).FirstOrDefault() == null ? 0 :
                        dwhzList.Where(p => p.Bh == StringTable.Get(13628)).FirstOrDefault().Hj) +
                                  (dwhzList.Where(p => p.Bh == StringTable.Get(13654)).FirstOrDefault() == null ? 0 :
                                      dwhzList.Where(p => p.Bh == StringTable.Get(13654)).FirstOrDefault().Hj) -
                                  Convert.ToDecimal(dwhzList.Where(p => p.Bh == StringTable.Get(6578)).FirstOrDefault() == null ? StringTable.Get(6586) : dwhzList.Where(p => p.Bh == StringTable.Get(6578)).FirstOrDefault().DicData[
                                              StringTable.Get(13872)]) +
                                  Math.Round(taxTotal, 2, MidpointRounding.AwayFromZero) +
                                  (dwhzList.Where(p => p.Bh == StringTable.Get(13898)).FirstOrDefault() == null ? 0 :
                                      dwhzList.Where(p => p.Bh == StringTable.Get(13898)).FirstOrDefault().Hj) +
                                  Math.Round(feeTotal, 2, MidpointRounding.AwayFromZero) +
                                  Math.Round(summaryFee, 2, MidpointRounding.AwayFromZero);
                    decimal deviation = 0;
                    if (calculatedTotal != 0) { deviation = Math.Abs(calculatedTotal - projectTotal) / calculatedTotal; }
                    f.DicData.Add(StringTable.Get(13886), Math.Round(taxTotal, 2, MidpointRounding.AwayFromZero).ToString());
                    f.DicData.Add(StringTable.Get(13910), Math.Round(feeTotal, 2, MidpointRounding.AwayFromZero).ToString());
                    // The feeC field is filled with a fixed table string instead of a computed
                    // amount.
                    f.DicData.Add(StringTable.Get(13942), StringTable.Get(6586));
                    f.DicData.Add(StringTable.Get(13962), Math.Round(summaryFee, 2, MidpointRounding.AwayFromZero).ToString());
                    f.DicData.Add(StringTable.Get(13996), calculatedTotal.ToString()); f.DicData.Add(StringTable.Get(14026), Math.Round(deviation, 9, MidpointRounding.AwayFromZero).ToString());
                    if (specialty == StringTable.Get(13610))
                    {
                        AddFeeRow(f, projectCode, projectName, feeA, StringTable.Get(13670), rateA);
                        AddFeeRow(f, projectCode, projectName, feeB, StringTable.Get(13684), rateB);
                        AddFeeRow(f, projectCode, projectName, extraFeeA, StringTable.Get(13768), extraRateA);
                        AddFeeRow(f, projectCode, projectName, extraFeeB, StringTable.Get(13786), extraRateB);
                        AddFeeRow(f, projectCode, projectName, extraFeeC, StringTable.Get(13804), extraRateC);
                        AddFeeRow(f, projectCode, projectName, extraFeeD, StringTable.Get(13822), extraRateD);
                        AddFeeRow(f, projectCode, projectName, extraFeeE, StringTable.Get(13842), extraRateE);
                    }
                    else
                    {
                        // Only feeA and feeB rows are written here; no feeC row is added.
                        AddFeeRow(f, projectCode, projectName, feeA, StringTable.Get(13670), rateA);
                        AddFeeRow(f, projectCode, projectName, feeB, StringTable.Get(13684), rateB);
                    }
                    AddFeeRow(f, projectCode, projectName, levyFee, StringTable.Get(13738), levyRate);
                    AddFeeRow(f, projectCode, projectName, summaryFee, StringTable.Get(14088), summaryRate);
                    AddFeeRow(f, projectCode, projectName, adjustFee, StringTable.Get(14096), adjustRate);
                }
            }
        }

        /// <summary>
        /// Builds one TypeD row holding the project code, the project name, the amount, the fee
        /// code and the display rate. Two further fields get the same fixed table string. The row
        /// is appended to f.ListQtxmEx; its TypeD type keeps it out of the TypeA rate lookup.
        /// </summary>
        private void AddFeeRow(Dwgc f, string projectCode, string projectName, decimal amount, string feeCode, decimal feeRate)
        {
            QingBiaoData row = new QingBiaoData();
            row.DicData.Add(StringTable.Get(14050), projectCode);
            row.DicData.Add(StringTable.Get(2230), projectName);
            // Only the amount is rounded, for example 12.345 becomes "12.35". The rate is written
            // exactly as read from its TypeA row.
            row.DicData.Add(StringTable.Get(14074), Math.Round(amount, 2, MidpointRounding.AwayFromZero).ToString());
            row.DicData.Add(StringTable.Get(4988), feeCode);
            row.DicData.Add(StringTable.Get(6578), feeRate.ToString());
            row.DicData.Add(StringTable.Get(10956), StringTable.Get(6404));
            row.DicData.Add(StringTable.Get(2100), StringTable.Get(6404));
            row.DataType = EnumDataType.TypeD;
            f.ListQtxmEx.Add(row);
        }

    }
}
