/*
 * Works out cost and quantity figures for the rows of a Dwgc and stores them in each row's DicData
 * as two-decimal strings, then hands over to the base InitDelayData. The first pass pairs
 * ListQtxmEx items of type Zbgyjx with ListRcjhzMx rows. For each such row with ProID "607" and
 * unit 台班, it sums quantity times PriceBeforeTax over the row's children into categories and
 * writes the sums onto the item. The second pass does the same sums for ListRcjhzMx rows with
 * ProID "607" and Unit "1", writing onto each row with rounded totals. The third pass tags the
 * resource entries of De children under QingDan entries with plain quantity sums taken from ProID
 * "606" rows. Every Code lookup goes through ListRcjhzMx, and the first row with a given Code
 * wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// Subclass of Import whose only change is the extra work done in InitDelayData before the base
    /// step.
    /// </summary>
    public class Import_sdsl20 : Import
    {
        protected override void InitDelayData(Dwgc dwgc)
        {
            #region --- 工程部位

            // This is the same list as dwgc.ListRcjhzMx. It supplies both the rows matched to each
            // item and the rows that children's Codes resolve to.
            var listParent = dwgc.ListRcjhzMx;

            // Only items with DataType Zbgyjx get figures; any other item is left untouched.
            foreach (var item in dwgc.ListQtxmEx.Where(o => o.DataType == EnumDataType.Zbgyjx))
            {
                var childrenList = new List<QingBiaoData>();
                foreach (var child in listParent)
                {
                    // A row belongs to the item only when its ParentID equals the item's ID and
                    // the two Names are equal, both compared as exact strings.
                    if (item.DicData["ID"] == child.DicData["ParentID"] &&
                        item.DicData["Name"] == child.DicData["Name"])
                        childrenList.Add(child);
                }

                // An item with no matching row keeps its DicData unchanged.
                if (childrenList.Count == 0) continue;

                foreach (var qb in childrenList)
                {
                    var childrenList2 = qb.Children;
                    // Only matched rows with ProID "607", unit 台班 and at least one child are
                    // summed; any other matched row leaves the item as it is.
                    if (qb.DicData["ProID"] != "607" || qb.DicData["Unit"] != "台班" || childrenList2 == null ||
                        childrenList2.Count == 0) continue;

                    // The sums are reset for each qualifying row, so no figures carry over from an
                    // earlier row of the same item.
                    decimal rgf = 0;
                    decimal rj = 0;
                    decimal clf = 0;
                    decimal zgf = 0;
                    decimal aqwmsgf = 0;
                    decimal jjcl = 0;
                    decimal zcf = 0;
                    decimal qtf = 0;
                    decimal fwTotals = 0;
                    decimal totalPrice = 0;

                    foreach (var child in childrenList2)
                    {
                        // A child with an empty Code has no row to price it and adds nothing.
                        if (child.DicData["Code"] == "") continue;
                        var code = child.DicData["Code"];
                        // Find returns the first row with this Code, so when Codes repeat, the
                        // earliest row sets the price and category.
                        var parent = listParent.Find(o => o.DicData["Code"] == code);

                        if (parent == null) continue;

                        // An empty Quantity counts as zero. Any other text must parse as a
                        // decimal, or decimal.Parse throws out of this method. PriceBeforeTax has
                        // no empty check, so it must always hold a number.
                        var parentValue = child.DicData["Quantity"] == ""
                            ? 0
                            : decimal.Parse(child.DicData["Quantity"]);
                        var childrenValue = decimal.Parse(parent.DicData["PriceBeforeTax"]);

                        // Each pair of cases puts the name with the 汇总 suffix in the same bucket
                        // as the bare name. A Name not listed here adds to no category and, unless
                        // its FeeType is a supplied-material one, to no total.
                        switch (parent.DicData["FeeType"] == "甲供暂估材料费" || parent.DicData["FeeType"] == "甲供暂估乙供器材费" ? "" : parent.DicData["Name"])
                        {
                            case "人工费汇总":
                            case "人工费":
                                // Each category sums the children that resolve to it. Example:
                                // quantities 2 and 3 at price 10 give rgf 50.
                                rgf += parentValue * childrenValue;
                                break;
                            case "人机费汇总":
                            case "人机费":
                                rj += parentValue * childrenValue;
                                break;
                            case "材料费汇总":
                            case "材料费":
                                clf += parentValue * childrenValue;
                                break;
                            case "甲供暂估料数量":
                            case "甲供暂估料":
                                zgf += parentValue * childrenValue;
                                break;
                            case "安全文明施工费汇总":
                            case "安全文明施工费":
                                aqwmsgf += parentValue * childrenValue;
                                break;
                            case "机具费汇总":
                            case "机具费":
                                jjcl += parentValue * childrenValue;
                                break;
                            case "措施费汇总":
                            case "措施费":
                                zcf += parentValue * childrenValue;
                                break;
                            case "元":
                            case "其它费":
                                qtf += parentValue * childrenValue;
                                break;
                        }

                        // A child with a supplied-material FeeType counts in fwTotals only; the Name
                        // switch above skips it.
                        if (parent.DicData["FeeType"] == "甲供暂估材料费" || parent.DicData["FeeType"] == "甲供暂估乙供器材费")
                        {
                            fwTotals += parentValue * childrenValue;
                        }

                        // totalPrice is recomputed after every child from the running category
                        // sums. rgf stays out of it and is added once below.
                        totalPrice = rj + clf + fwTotals + aqwmsgf + jjcl + zgf + zcf + qtf;
                    }

                    // totalsAmount adds the labour sum back in. For example, totalPrice 100.00 and
                    // rgf 25.50 give 125.50.
                    var totalsAmount = totalPrice + rgf;

                    // The keys are set, not added: when several summary rows with ProID 607 and
                    // unit 台班 belong to the same item, the last one's figures stand.
                    item.DicData["hrgj"] = rgf.ToString("0.00");
                    item.DicData["hrglp"] = rj.ToString("0.00");
                    item.DicData["hrgh"] = clf.ToString("0.00");
                    item.DicData["hclf"] = fwTotals.ToString("0.00");
                    item.DicData["hage"] = aqwmsgf.ToString("0.00");
                    item.DicData["oqwmsgf"] = jjcl.ToString("0.00");
                    item.DicData["hjxf"] = zgf.ToString("0.00");
                    item.DicData["hzcf"] = zcf.ToString("0.00");
                    item.DicData["hqtf"] = qtf.ToString("0.00");
                    item.DicData["TotalPrice"] = totalPrice.ToString("0.00");
                    // Unlike the other keys, this one uses Math.Round's default to-even midpoint
                    // rule and a plain ToString. So 125.125 becomes 125.12, and 12.5 stays "12.5"
                    // rather than "12.50".
                    item.DicData["TotalAmount"] = System.Math.Round(totalsAmount, 2).ToString();
                }
            }

            #endregion

            #region --- 清单合同工程量指标

            // This pass writes onto the ListRcjhzMx rows themselves: those with ProID "607", Unit
            // "1" and at least one child.
            foreach (var f in dwgc.ListRcjhzMx)
            {
                var childrenList = f.Children;
                if (f.DicData["ProID"] != "607" || f.DicData["Unit"] != "1" || childrenList == null ||
                    childrenList.Count == 0) continue;
                // The buckets match the first pass, but each variable is named after its output
                // key. hclf takes the supplied-material FeeTypes, hjxf the 甲供暂估料 names and oqwmsgf
                // the 机具费 names.
                decimal hrgj = 0;
                decimal hrglp = 0;
                decimal hrgh = 0;
                decimal hclf = 0;
                decimal hage = 0;
                decimal oqwmsgf = 0;
                decimal hjxf = 0;
                decimal hzcf = 0;
                decimal hqtf = 0;
                decimal sumAmount = 0;
                foreach (var child in childrenList)
                {
                    if (child.DicData["Code"] == "") continue;
                    var code = child.DicData["Code"];

                    // The search covers the whole list, including f itself.
                    var parent = dwgc.ListRcjhzMx.Find(o => o.DicData["Code"] == code);
                    if (parent == null) continue;
                    // Same parse rules as the first pass: an empty Quantity is zero, and
                    // PriceBeforeTax must be numeric.
                    var quantity = child.DicData["Quantity"] == ""
                        ? 0
                        : decimal.Parse(child.DicData["Quantity"]);
                    var price = decimal.Parse(parent.DicData["PriceBeforeTax"]);

                    switch (parent.DicData["FeeType"] == "甲供暂估材料费" || parent.DicData["FeeType"] == "甲供暂估乙供器材费" ? "" : parent.DicData["Name"])
                    {
                        case "人工费汇总":
                        case "人工费":
                            hrgj += quantity * price;
                            break;
                        case "人机费汇总":
                        case "人机费":
                            hrglp += quantity * price;
                            break;
                        case "材料费汇总":
                        case "材料费":
                            hrgh += quantity * price;
                            break;
                        case "甲供暂估料数量":
                        case "甲供暂估料":
                            hjxf += quantity * price;
                            break;
                        case "安全文明施工费汇总":
                        case "安全文明施工费":
                            hage += quantity * price;
                            break;
                        case "机具费汇总":
                        case "机具费":
                            oqwmsgf += quantity * price;
                            break;
                        case "措施费汇总":
                        case "措施费":
                            hzcf += quantity * price;
                            break;
                        case "元":
                        case "其它费":
                            hqtf += quantity * price;
                            break;
                    }

                    if (parent.DicData["FeeType"] == "甲供暂估材料费" || parent.DicData["FeeType"] == "甲供暂估乙供器材费")
                    {
                        hclf += quantity * price;
                    }

                    // This sum is recomputed after each child from six categories, each rounded to
                    // two places away from zero before adding. It can therefore differ from
                    // rounding the total once: hclf 0.005 and hage 0.005 give 0.02 here, against
                    // 0.01 for the unrounded sum. If no child resolves, it stays 0.
                    sumAmount = System.Math.Round(hclf, 2, MidpointRounding.AwayFromZero) + System.Math.Round(hjxf, 2, MidpointRounding.AwayFromZero) + System.Math.Round(hage, 2, MidpointRounding.AwayFromZero) + System.Math.Round(oqwmsgf, 2, MidpointRounding.AwayFromZero) + System.Math.Round(hzcf, 2, MidpointRounding.AwayFromZero) + System.Math.Round(hqtf, 2, MidpointRounding.AwayFromZero);
                }

                // The other three categories make up this sum, rounded the same way. Because of
                // this split, YcTotal plus HighTotal counts each category exactly once in
                // TotalAmount.
                decimal sumhYc = System.Math.Round(hrgj, 2, MidpointRounding.AwayFromZero) + System.Math.Round(hrglp, 2, MidpointRounding.AwayFromZero) + System.Math.Round(hrgh, 2, MidpointRounding.AwayFromZero);

                f.DicData.Add("hrgj", hrgj.ToString("0.00"));
                f.DicData.Add("hrglp", hrglp.ToString("0.00"));
                f.DicData.Add("hrgh", hrgh.ToString("0.00"));
                f.DicData.Add("hclf", hclf.ToString("0.00"));
                f.DicData.Add("hage", hage.ToString("0.00"));
                f.DicData.Add("oqwmsgf", oqwmsgf.ToString("0.00"));
                f.DicData.Add("hjxf", hjxf.ToString("0.00"));
                f.DicData.Add("hzcf", hzcf.ToString("0.00"));
                f.DicData.Add("hqtf", hqtf.ToString("0.00"));
                f.DicData.Add("YcTotal", sumhYc.ToString("0.00"));
                f.DicData.Add("HighTotal", sumAmount.ToString("0.00"));
                // TotalAmount adds two figures that are already rounded, so it can differ from the
                // rounded sum of the raw category values.
                f.DicData.Add("TotalAmount", (sumhYc + sumAmount).ToString("0.00"));
            }

            #endregion

            #region --- 分部分项工程合同工程量指标

            // This is a lazy query, run again on each pass of the loop over listItem below. It
            // picks ProID "606" rows whose De_SubjectCode is not "1" and which have children.
            var listItem = dwgc.ListRcjhzMx.Where(o => o.DicData["ProID"] == "606" && o.DicData["De_SubjectCode"] != "1" && o.Children.Count != 0);
            // Union joins the two lists and drops entries that compare equal under default
            // equality; only QingDan entries are used.
            foreach (var data in dwgc.ListFbfx.Union(dwgc.ListCsxm).Where(o => o.DataType == EnumDataType.QingDan))
            {
                foreach (var child in data.Children.Where(o => o.DataType == EnumDataType.De))
                {
                    foreach (var rcj in child.ListRcj)
                    {
                        // The counters reset for each rcj. They sum quantities only, not quantity
                        // times price.
                        double rgf = 0, jqzg = 0, clf = 0, aqwmsgf = 0, jjcl = 0;
                        foreach (var JHRcj in listItem)
                        {
                            // Only a "606" row with the same Code as the rcj contributes.
                            if (rcj.DicData["Code"] != JHRcj.DicData["Code"]) continue;
                            foreach (var xmrcj in JHRcj.Children)
                            {
                                if (xmrcj.DicData["Code"] == "") continue;
                                var rgzb = dwgc.ListRcjhzMx.FirstOrDefault(o => o.DicData["Code"] == xmrcj.DicData["Code"]);
                                if (rgzb == null) continue;
                                // unit holds the resolved row's Name and oUnit holds its FeeType.
                                var unit = rgzb.DicData["Name"].ToString();
                                var oUnit = rgzb.DicData["FeeType"].ToString();
                                var quantity = Convert.ToDouble(xmrcj.DicData["Quantity"] == "" ? "0" : xmrcj.DicData["Quantity"]);
                                // FeeType "万元工日" scales the quantity by 1000, so 0.25 becomes 250.
                                if (oUnit == "万元工日") quantity *= 1000;
                                // The tests run in order and the first match wins, so a Name
                                // containing both 工日 and 台班 counts in rgf. 元 and 项 must match
                                // exactly, and a Name matching no test adds nothing.
                                if (unit.Contains("工日"))
                                    rgf += quantity;
                                else if (unit.Contains("台班"))
                                    jqzg += quantity;
                                else if (unit.Contains("材料"))
                                    clf += quantity;
                                else if (unit == "元" || unit == "项")
                                    aqwmsgf += quantity;
                                else if (unit.Contains("机械"))
                                    jjcl += quantity;
                            }

                            // These keys are written once per matching "606" row. They tag the rcj
                            // with the owning QingDan entry's Name and DataCode, next to the five
                            // sums formatted to two decimals.
                            rcj.DicData.Add("ParentName", data.DicData["Name"]);
                            rcj.DicData.Add("GLCODE", data.DicData["DataCode"]);
                            rcj.DicData.Add("rgf", rgf.ToString("0.00"));
                            rcj.DicData.Add("jqzg", jqzg.ToString("0.00"));
                            rcj.DicData.Add("clf", clf.ToString("0.00"));
                            rcj.DicData.Add("aqwmsgf", aqwmsgf.ToString("0.00"));
                            rcj.DicData.Add("jjcl", jjcl.ToString("0.00"));
                        }
                    }
                }
            }

            #endregion

            // The base step runs only after all three passes have written their keys.
            base.InitDelayData(dwgc);
        }
    }
}
