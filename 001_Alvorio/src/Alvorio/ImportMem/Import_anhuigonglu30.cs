/*
 * Derives three cost figures for installation bill items in each unit project whose Lb is 3. For
 * each qualifying bill item it looks up the item's resource lines in the unit's resource summary
 * list and merges them per resource id. It then sums the merged entries into two totals and
 * computes a third amount from the children weighted by quantity. Each figure is written into the
 * item's data only if that key is not already set.
 */
using DataBaseInterFace.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alvorio.ImportMem
{
    public class Import_anhuigonglu30 : Import
    {
        protected override void InitDelayData(XmData xm)
        {
            base.InitDelayData(xm);
            // Only unit projects whose Lb is 3 are processed; the summary list tempQd is shared by
            // every bill item of that unit.
            foreach (var gc in xm.gGcList.Where(o => o.Lb == 3))
            {
                var tempQd = gc.ListRcjhzMx;
                // Bill items qualify if they have at least one De child or no children at all, so
                // items whose children are all of other types are skipped.
                foreach (var item in gc.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan && (o.Children.Any(p => p.DataType == EnumDataType.De) || o.Children.Count == 0)))
                {
                    // Created once per bill item, so merging never crosses item boundaries.
                    Dictionary<string, QingBiaoData> tempClf = new Dictionary<string, QingBiaoData>();
                    // Both conditions must hold: the item category equals the installation fee
                    // value, and the 名称 column holds "是".
                    if (item.Lb == ((int)EnumQingDanType.安装工程费).ToString() && item.DicData[RowConfig.ColName.名称] == "是")
                    {
                        decimal sgf = 0;
                        decimal zcf = 0;

                        foreach (var item1 in item.ListRcj)
                        {
                            var rcjId = item1.RcjId;
                            // Resources with no matching summary entry are dropped; if several
                            // match, only the first supplies the category and specialty columns.
                            var contentQd = tempQd.Where(p => p.RcjId == rcjId).FirstOrDefault();
                            if (contentQd != null)
                            {
                                QingBiaoData t = new QingBiaoData();
                                if (tempClf.ContainsKey(rcjId))
                                {
                                    // The stored total is a string, so it is parsed, added to and
                                    // written back.
                                    decimal hj = Convert.ToDecimal(tempClf[rcjId].DicData[RowConfig.ColName.含税合价]) + item1.Hj;
                                    tempClf[rcjId].DicData[RowConfig.ColName.含税合价] = hj.ToString();
                                }
                                else
                                {
                                    t.DicData.Add(RowConfig.ColName.人材机汇总_编码, rcjId);
                                    t.DicData.Add(RowConfig.ColName.含税合价, item1.Hj.ToString());
                                    t.DicData.Add(RowConfig.ColName.人材机汇总_人材机类别, contentQd.DicData[RowConfig.ColName.人材机汇总_人材机类别].ToString());
                                    t.DicData.Add(RowConfig.ColName.专业, contentQd.DicData[RowConfig.ColName.专业].ToString());
                                    // Entries are keyed by resource id, so each resource is
                                    // recorded once per bill item with its total prices summed.
                                    tempClf.Add(rcjId, t);
                                }
                            }
                        }
                        foreach (var item1 in tempClf.Values)
                        {
                            // Only merged entries whose Rcjlb is "人工" are summed; all others add
                            // to neither total.
                            if (item1.Rcjlb == "人工")
                            {
                                // The category column copied from the summary decides the split:
                                // "是" adds to sgf, anything else to zcf.
                                if (item1.DicData[RowConfig.ColName.人材机汇总_人材机类别] == "是")
                                {
                                    sgf += item1.Hj;
                                }
                                else
                                {
                                    zcf += item1.Hj;
                                }
                            }
                        }

                        //汇总的金额计算
                        decimal totalhj2 = 0;
                        decimal totalsl = item.Sl;
                        foreach (var child in item.Children)
                        {
                            decimal tempsl = child.Sl;
                            // The share is rounded to 6 places and is 0 when the item quantity is
                            // 0. Example: item Sl 10 and child Sl 3 give 0.3; a child Clf of
                            // 123.45 then adds 37.035, rounded away from zero to 37.04.
                            decimal tempbl = totalsl != 0 ? Math.Round(tempsl / totalsl, 6, MidpointRounding.AwayFromZero) : 0;
                            totalhj2 += Math.Round(child.Clf * tempbl, 2, MidpointRounding.AwayFromZero);
                        }

                        // Values already present are kept, so these defaults never overwrite
                        // imported data.
                        if (!item.DicData.ContainsKey(RowConfig.ColName.安装费))
                        {
                            item.DicData.Add(RowConfig.ColName.安装费, sgf.ToString());
                        }
                        if (!item.DicData.ContainsKey(RowConfig.ColName.主材费))
                        {
                            item.DicData.Add(RowConfig.ColName.主材费, zcf.ToString());
                        }
                        if (!item.DicData.ContainsKey(RowConfig.ColName.附件费))
                        {
                            item.DicData.Add(RowConfig.ColName.附件费, totalhj2.ToString());
                        }
                    }
                }
            }
        }

    }
}
