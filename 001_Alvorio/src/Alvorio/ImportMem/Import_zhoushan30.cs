/*
 * Two Import subclasses extend the delay-data step: each calls the base InitDelayData and then
 * post-processes a Dwgc whose Lb is 3. The first copies SourceRateKey into RateKey on TypeA
 * ListQtxmEx items, then writes the Fl of chosen TypeB items into RateKey on matching ListDwhz and
 * ListCsxm rows, but only when the parent Xmxx carries the flag. The second walks ListFbfx as a
 * depth-ordered flat list, attaches each row's deeper QingDan rows to its Children and stores
 * category sums as strings in DicData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// 舟山3.0项目转换
    /// </summary>
    public class Import_zhoushan30 : Import
    {
        /// <summary>
        /// FlagOn serves twice: as the value expected under FlagKey and as the Xmlb that selects sn
        /// and the ListCsxm rows.
        /// </summary>
        private const string FlagKey = "FlagKey";
        private const string FlagOn = "FlagOn";
        private const string RateKey = "RateKey";
        private const string SourceRateKey = "SourceRateKey";
        private const string XmlbFirst = "XmlbFirst";
        private const string XmlbSecond = "XmlbSecond";
        private const string FylbFirst = "FylbFirst";
        private const string FylbSecond = "FylbSecond";

        /// <summary>
        /// 初始化projectTag的延迟属性数据
        /// </summary>
        /// <param name="gc"></param>
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            FillRates(gc);
        }

        private void FillRates(global::DataBaseInterFace.Model.Dwgc f)
        {
            // Anything other than an Lb 3 item whose parent has FlagOn under FlagKey passes
            // through unchanged.
            if (f.Lb == 3 && f.xmParent.Xmxx.DicData[FlagKey] == FlagOn)
            {
                foreach (var tj in f.ListQtxmEx.Where(p => p.DataType == EnumDataType.TypeA))
                {
                    // Any existing RateKey value on each TypeA item is overwritten by its source
                    // value.
                    tj.DicData[RateKey] = tj.DicData[SourceRateKey];
                }

                // FirstOrDefault keeps only the first match in list order; a missing match leaves
                // null, so the rows it would feed keep their current RateKey.
                var zg = f.ListQtxmEx.Where(p => p.DataType == EnumDataType.TypeB && p.Xmlb == XmlbFirst).FirstOrDefault();
                var gf = f.ListQtxmEx.Where(p => p.DataType == EnumDataType.TypeB && p.Xmlb == XmlbSecond).FirstOrDefault();
                var sn = f.ListQtxmEx.Where(p => p.DataType == EnumDataType.TypeB && p.Xmlb == FlagOn).FirstOrDefault();

                // The mapping is crossed: FylbFirst rows take gf (XmlbSecond) and FylbSecond rows
                // take zg (XmlbFirst).
                foreach (var r in f.ListDwhz.Where(p => p.Fylb == FylbFirst || p.Fylb == FylbSecond))
                {
                    if (r.Fylb == FylbFirst)
                    {
                        if (gf != null)
                            r.DicData[RateKey] = gf.Fl.ToString();
                    }
                    else if (r.Fylb == FylbSecond)
                    {
                        if (zg != null)
                            r.DicData[RateKey] = zg.Fl.ToString();
                    }
                }

                // When sn is null this loop still runs but changes nothing.
                foreach (var bo in f.ListCsxm.Where(p => p.DataType == EnumDataType.Cs && p.Xmlb == FlagOn))
                {
                    if (sn != null)
                    {
                        bo.DicData[RateKey] = sn.Fl.ToString();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 佛山水利31项目转换
    /// </summary>
    public class Import_foshanshuili31 : Import
    {
        private const string CategoryKey = "CategoryKey";
        private const string CategoryFirst = "CategoryFirst";
        private const string CategorySecond = "CategorySecond";
        private const string CategoryThird = "CategoryThird";
        private const string TotalKey = "TotalKey";
        private const string EquipmentTotalKey = "EquipmentTotalKey";
        private const string InstallTotalKey = "InstallTotalKey";

        /// <summary>
        /// 初始化projectTag的延迟属性数据
        /// </summary>
        /// <param name="gc"></param>
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);

            // Only Lb 3 items get the QingDan roll-up.
            if (gc.Lb == 3)
            {
                SumChildQingDan(gc);
            }
        }

        private void SumChildQingDan(global::DataBaseInterFace.Model.Dwgc f)
        {
            // The scan treats the list as depth-first order, where a row's descendants follow it
            // with a higher Level.
            var _allData = f.ListFbfx.ToList();

            for (var i = 0; i < _allData.Count; i++)
            {
                var rootRow = _allData[i];
                var _tmp__DwgcQds = new List<global::DataBaseInterFace.Model.QingBiaoData>();

                // Example: with Levels [1,2,3,2,1], row 0 scans indices 1 to 3 and stops at index
                // 4 (Level 1 ≤ 1), so QingDan rows at any deeper level, grandchildren included,
                // are gathered.
                for (var j = i + 1; j < _allData.Count; j++)
                {
                    if (_allData[j].Level <= rootRow.Level)
                    {
                        break;
                    }

                    if (_allData[j].DataType == EnumDataType.QingDan)
                    {
                        _tmp__DwgcQds.Add(_allData[j]);
                    }
                }

                foreach (var qd in _tmp__DwgcQds)
                {
                    // The Contains check keeps QingDan rows that are already children from being
                    // added twice.
                    if (!rootRow.Children.Contains(qd))
                    {
                        rootRow.Children.Add(qd);
                    }
                }

                // This set covers both QingDan rows that were already direct children and the
                // descendants added above.
                var childQds = rootRow.Children.Where(p => p.DataType == EnumDataType.QingDan).ToList();

                if (childQds.Count > 0)
                {
                    // Example: two CategoryFirst QingDan rows with Hj 10 and 5 give TotalKey "15";
                    // the other two keys sum Sbfhj and Azfhj over CategorySecond and CategoryThird
                    // rows.
                    rootRow.DicData.Add(TotalKey, childQds.Where(p => p.DicData[CategoryKey] == CategoryFirst).Sum(p => p.Hj).ToString());
                    rootRow.DicData.Add(EquipmentTotalKey, childQds.Where(p => p.DicData[CategoryKey] == CategorySecond || p.DicData[CategoryKey] == CategoryThird).Sum(p => p.Sbfhj).ToString());
                    rootRow.DicData.Add(InstallTotalKey, childQds.Where(p => p.DicData[CategoryKey] == CategorySecond || p.DicData[CategoryKey] == CategoryThird).Sum(p => p.Azfhj).ToString());
                }
            }
        }
    }
}
