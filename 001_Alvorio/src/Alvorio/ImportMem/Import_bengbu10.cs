/*
 * Fills in derived fields of an imported unit project after base loading. Sub-items under summary
 * rows get numbers, fee rows are added, and project totals are then written into selected fee
 * rows. InitDelayData runs these steps in a fixed order, and both steps read and change the same
 * Dwgc, chiefly its ListGfsj. Each summary row in ListDwhz is matched on its type field to choose
 * which list it numbers. A number is the row's Xh, then a separator string, then a per-row
 * counter.
 */
using DataBaseInterFace.Model;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Alvorio.ImportMem
{
    public class Import_bengbu10 : Import
    {
        /// <summary>
        /// The base pass runs first so that the lists it fills are in place. ZongJie comes last and
        /// scans ListGfsj after ZhuTiQingDan has appended its fee rows to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            ZhuTiQingDan(gc);
            ZongJie(gc);
        }

        /// <summary>
        /// For each summary row, the type field picks one branch. The first two branches end with
        /// continue, and the last two are exclusive, so each row feeds at most one branch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ZhuTiQingDan(Dwgc f)
        {
            foreach (var wgc in f.ListDwhz)
            {
                // The counter restarts at 1 for every summary row. With Xh "2", the numbers run
                // "2" + separator + 1, then "2" + separator + 2, and so on within that row.
                int Count = 1;
                if (wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6404))
                {
                    foreach (var _wgc in f.ListFbfx.Where(o => o.DataType == EnumDataType.FenBu))
                    {
                        // Add throws if the key is already present, so a second summary row of
                        // this type would fail on items it has already numbered. The ZjCs branch
                        // below uses the indexer, which overwrites instead.
                        _wgc.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10552), wgc.Xh + AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6462) + Count++);
                    }
                    continue;
                }
                if (wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6398))
                {
                    foreach (var _wgc in dataFun.GetDataList_Lambda(f, EnumDataType.ZjCs, null, null))
                    {
                        _wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10568)] = wgc.Xh + AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6462) + Count++;
                    }
                    continue;
                }
                if (wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6410))
                {
                    // These hold a running total plus the last-seen name and value of two special
                    // fee types, all gathered in the loop below. The flags record whether either
                    // type appeared at all.
                    decimal otherAmount = 0;
                    string originalValueName = "";
                    string otherValueName = "";
                    string originalValue = "";
                    string otherValue = "";
                    bool originalFlag = false;
                    bool otherFlag = false;

                    foreach (var _wgc in dataFun.GetDataList_Lambda(f, EnumDataType.Gfsj, null, null))
                    {
                        // Rows of any of these five types are summed into otherAmount rather than
                        // listed one by one.
                        if (_wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10218) ||
                            _wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10228) ||
                            _wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10238) ||
                            _wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10580) ||
                            _wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6586))
                        {
                            // An empty amount is replaced by a fixed default string before
                            // conversion. Any other non-numeric text makes Convert.ToDecimal throw
                            // a FormatException.
                            otherAmount += Convert.ToDecimal(_wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6578)] == "" ? AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6586) : _wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6578)]);
                        }
                        else if (_wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(9648))
                        {
                            // If several rows carry this type, the last one in list order wins.
                            // The same holds for the branch below.
                            originalValueName = _wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(4988)];
                            originalValue = _wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6578)];
                            originalFlag = true;
                        }
                        else if (_wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(9754))
                        {
                            otherValueName = _wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(4988)];
                            otherValue = _wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6578)];
                            otherFlag = true;
                        }

                    }
                    {
                        // New rows are added only after the loop above has ended. The summary row
                        // is always added, even when otherAmount stays 0. The other two rows
                        // follow only if their type was seen, each taking the next Count value, so
                        // the numbers run 1, then 2 and 3 as those rows are present.
                        var model = new QingBiaoData();
                        model.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10590), wgc.Xh + AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6462) + Count++);
                        model.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10606), AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10622));
                        model.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10644), otherAmount.ToString());
                        model.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10660), AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10676));
                        f.ListGfsj.Add(model);
                        if (originalFlag)
                        {
                            model = new QingBiaoData();
                            model.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10590), wgc.Xh + AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6462) + Count++);
                            model.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10606), originalValueName);
                            model.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10644), originalValue.ToString());
                            model.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10660), AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10688));
                            f.ListGfsj.Add(model);
                        }
                        if (otherFlag)
                        {
                            model = new QingBiaoData();
                            model.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10590), wgc.Xh + AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6462) + Count++);
                            model.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10606), otherValueName);
                            model.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10644), otherValue.ToString());
                            model.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10660), AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10700));
                            f.ListGfsj.Add(model);
                        }
                    }
                }
                else if (wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(2150)] == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(7976))
                {
                    // This is reached only when the Gfsj branch above did not match. Other-item
                    // rows are numbered through the indexer, which overwrites any earlier number.
                    foreach (var _wgc in dataFun.GetDataList_Lambda(f, EnumDataType.Qtxm, null, null))
                    {
                        _wgc.DicData[AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10298)] = wgc.Xh + AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(6462) + Count++;
                    }
                }
            }
        }

        /// <summary>
        /// Reads four project totals once, then stamps them into every fee row whose Fylb is one of
        /// four types.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ZongJie(Dwgc f)
        {
            decimal dj = 0;
            decimal jj = 0;
            decimal qglj = 0;
            decimal jx = 0;

            dj = dataFun.GetDwgcSum(f, AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10984), null, null);
            jj = dataFun.GetDwgcSum(f, AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(11766), null, null);
            qglj = dataFun.GetDwgcSum(f, AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(12548), null, null);
            jx = dataFun.GetDwgcSum(f, AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(12660), null, null);

            foreach (var item in f.ListGfsj)
            {
                // These four values are the same lookups that ZhuTiQingDan sums, without the fifth
                // one.
                if (item.Fylb == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10218) ||
                    item.Fylb == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10228) ||
                    item.Fylb == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10238) ||
                    item.Fylb == AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(10580))
                {
                    // Add throws if a row already holds one of these keys, so no matching row may
                    // carry them when ZongJie runs.
                    item.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(9164), dj.ToString());
                    item.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(9178), jj.ToString());
                    // This line joins two totals as text with a separator, while the next line
                    // adds them as numbers. With qglj 100, jx 20, dj 30 and jj 10, the difference
                    // is 100 + 20 - 30 - 10 = 80.
                    item.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(12772), qglj.ToString() + AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(918) + jx.ToString());
                    item.DicData.Add(AvCEmy8B02CejIAYZ5q.qrldcK8Jofg6gJuXO8D.V8lIT4rUfw(12786), (qglj + jx - dj - jj).ToString());
                }
            }
        }
    }


}
