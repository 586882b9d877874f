/*
 * Enriches a Dwgc's imported data in place by setting entries in each row's DicData. It links
 * resource rows to summary rows, adds child rows under the summary rows whose Fylb is "01", "02"
 * and "06", and stamps numbering and type codes onto other-item rows under the "10" summary.
 * InitDelayData sets the order: the resource linking runs first, when Lb is not 1, then the base
 * step, then the totals pass. The totals pass reads the ClRef links that the linking step sets.
 * Every inserted value is stored as a string, including numbers and EnumDataType codes written
 * with ToString("d").
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DataBaseInterFace;
using System.Runtime.CompilerServices;
using DataBaseInterFace.Model;
using System.Windows.Forms;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// Import step that overrides the delayed-initialisation hook of Import to add the processing
    /// below.
    /// </summary>
    public class Import_quzhou20 : Import
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void InitDelayData(Dwgc gc)
        {
            // The resource linking is skipped when Lb is 1, so for that kind of unit no ClRef is
            // assigned here.
            if (gc.Lb != 1)
            {
                Initial_QdDeRcj(gc);
            }

            // Initial_QdZhDmx runs after the base call, so it works on whatever state the base
            // step leaves in gc's lists.
            base.InitDelayData(gc);

            Initial_QdZhDmx(gc);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Initial_QdZhDmx(Dwgc f)
        {
            // Pdata holds the summary rows; parent rows for inserted children are found in it by
            // their Fylb code.
            List<QingBiaoData> Pdata = f.ListDwhz;
            IEnumerable<QingBiaoData> fbfx = f.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan);
            decimal rgfHeji = 0;
            decimal jxfHeji = 0;
            // Only QingDan rows are summed. rgfHeji ends up as the sum of both rounded products
            // Rgf×Sl and Jxf×Sl, each rounded to two places before it is added.
            foreach (QingBiaoData o in fbfx)
            {
                rgfHeji += Math.Round(o.Rgf * o.Sl, 2, MidpointRounding.AwayFromZero);
                rgfHeji += Math.Round(o.Jxf * o.Sl, 2, MidpointRounding.AwayFromZero);
                // A row with zero Sl is skipped here because its Sl is the divisor below.
                if (o.Sl != 0)
                {
                    foreach (QingBiaoData oo in o.Children)
                    {
                        decimal tmp;
                        // TryParse leaves tmp at 0 when the stored text is not a number, so that
                        // child adds nothing for this field.
                        decimal.TryParse(oo.DicData[nameof(oo.Rgf)], out tmp);
                        // The child's amount is spread per unit of the parent and rounded, then
                        // multiplied back and rounded again. For example, tmp 1.234, oo.Sl 1 and
                        // o.Sl 3 give 0.41 and then 1.23, not 1.234.
                        decimal tmp1 = Math.Round(tmp * oo.Sl / o.Sl, 2, MidpointRounding.AwayFromZero);
                        jxfHeji += Math.Round(tmp1 * o.Sl, 2, MidpointRounding.AwayFromZero);
                        decimal.TryParse(oo.DicData[nameof(oo.Jxf)], out tmp);
                        tmp1 = Math.Round(tmp * oo.Sl / o.Sl, 2, MidpointRounding.AwayFromZero);
                        jxfHeji += Math.Round(tmp1 * o.Sl, 2, MidpointRounding.AwayFromZero);
                    }
                }
            }

            // If no summary row has Fylb "01", no child row is added and the totals just computed
            // go unused.
            QingBiaoData _01 = Pdata.Where(o => o.Fylb == "01").FirstOrDefault();
            if (_01 != null)
            {
                // The inserted child stores rgfHeji under Hj and jxfHeji under Dj2. Its Xh is the
                // parent's Xh with ".1" appended.
                QingBiaoData sub = new QingBiaoData();
                sub.DicData.Add(nameof(sub.Xh), _01 != null ? _01.Xh + ".1" : "1");
                sub.DicData.Add(nameof(sub.DataType), EnumDataType.Zcbfwf.ToString("d"));
                sub.DicData.Add(nameof(sub.Xmmc), "其中：直接费");
                sub.DicData.Add(nameof(sub.Hj), rgfHeji.ToString());
                sub.DicData.Add(nameof(sub.Dw), "");
                sub.DicData.Add(nameof(sub.Dj2), jxfHeji.ToString());

                _01.Children.Add(sub);
                // The parent's Dw entry is overwritten with the Zcbfzh type code, which marks it
                // as having inserted children.
                _01.DicData[nameof(_01.Dw)] = EnumDataType.Zcbfzh.ToString("d");
            }


            // Both totals are reset so the measure-item pass below does not include the figures
            // from the sub-item pass.
            rgfHeji = 0;
            jxfHeji = 0;
            // This repeats the calculation above, but over measure items with Cslb 2. The result
            // goes under the "02" summary row.
            foreach (QingBiaoData o in f.ListCsxm.Where(o => o.Cslb == 2 && o.DataType == EnumDataType.QingDan))
            {
                rgfHeji += Math.Round(o.Rgf * o.Sl, 2, MidpointRounding.AwayFromZero);
                rgfHeji += Math.Round(o.Jxf * o.Sl, 2, MidpointRounding.AwayFromZero);
                if (o.Sl != 0)
                {
                    foreach (QingBiaoData oo in o.Children)
                    {
                        decimal tmp;
                        decimal.TryParse(oo.DicData[nameof(oo.Rgf)], out tmp);
                        decimal tmp1 = Math.Round(tmp * oo.Sl / o.Sl, 2, MidpointRounding.AwayFromZero);
                        jxfHeji += Math.Round(tmp1 * o.Sl, 2, MidpointRounding.AwayFromZero);
                        decimal.TryParse(oo.DicData[nameof(oo.Jxf)], out tmp);
                        tmp1 = Math.Round(tmp * oo.Sl / o.Sl, 2, MidpointRounding.AwayFromZero);
                        jxfHeji += Math.Round(tmp1 * o.Sl, 2, MidpointRounding.AwayFromZero);
                    }
                }
            }

            QingBiaoData _02 = Pdata.Where(o => o.Fylb == "02").FirstOrDefault();
            if (_02 != null)
            {
                QingBiaoData sub = new QingBiaoData();
                sub.DicData.Add(nameof(sub.Xh), _02 != null ? _02.Xh + ".1" : "1");
                sub.DicData.Add(nameof(sub.DataType), EnumDataType.Zcbfwf.ToString("d"));
                sub.DicData.Add(nameof(sub.Xmmc), "其中：直接费");
                sub.DicData.Add(nameof(sub.Hj), rgfHeji.ToString());
                sub.DicData.Add(nameof(sub.Dw), "");
                sub.DicData.Add(nameof(sub.Dj2), jxfHeji.ToString());

                _02.Children.Add(sub);
                _02.DicData[nameof(_02.Dw)] = EnumDataType.Zcbfzh.ToString("d");
            }

            // Each measure item with Cslb 1 and Xmlb "一" becomes one child of the "06" row,
            // carrying its Hj in both Hj and Dj2.
            IEnumerable<QingBiaoData> cslb1 = f.ListCsxm.Where(o => o.Cslb == 1 && o.Xmlb == "一");
            QingBiaoData _06 = Pdata.Where(o => o.Fylb == "06").FirstOrDefault();
            if (_06 != null)
            {
                int i = 1;
                QingBiaoData sub = new QingBiaoData();
                foreach (QingBiaoData o in cslb1)
                {
                    // Each child is added only when the next one starts, and the last one is added
                    // after the loop. With three items the Xh values are "06Xh.1", "06Xh.2" and
                    // "06Xh.3".
                    if (i > 1)
                    {
                        _06.Children.Add(sub);
                        sub = new QingBiaoData();
                    }
                    sub.DicData.Add(nameof(o.Xh), _06.Xh + "." + i);
                    sub.DicData.Add(nameof(o.DataType), EnumDataType.Zcbfwf.ToString("d"));
                    sub.DicData.Add(nameof(o.Xmmc), "其中：暂列金额");
                    sub.DicData.Add(nameof(o.Hj), o.Hj.ToString());
                    sub.DicData.Add(nameof(o.Dw), EnumDataType.Zcbfzh.ToString("d"));
                    sub.DicData.Add(nameof(o.Dj2), o.Hj.ToString());

                    i++;
                }
                _06.Children.Add(sub);
                _06.DicData[nameof(_06.Dw)] = EnumDataType.Zcbfzh.ToString("d");
            }
            
            // Other items already keyed with "表号" are left alone. When there is no "10" summary
            // row, the break ends the loop before any row is touched.
            QingBiaoData _10 = Pdata.Where(o => o.Fylb == "10").FirstOrDefault();
            foreach (QingBiaoData o in f.ListQtxm.Where(o => !o.DicData.ContainsKey("表号")))
            {
                if (_10 == null)
                {
                    break;
                }

                // The item's new Xh joins the "10" row's Xh and the item's own Xh. For example,
                // "10" and "3" give "10.3".
                o.DicData.Add(nameof(o.Xh), _10.Xh + "." + o.Xh);
                // The branch is chosen by substring matches on Mc in this order, so a name that
                // matches two of them takes the first.
                if (o.Mc.Contains("专业工程结算价"))
                {
                    o.DicData.Add(nameof(o.Mc), o.Mc);
                    o.DicData.Add(nameof(o.Xmmc), EnumDataType.ZyRcjXhMx.ToString("d"));
                    o.DicData.Add(nameof(o.Dj2), EnumDataType.ZyZgcjZhj.ToString("d"));

                    foreach (QingBiaoData o1 in o.Children)
                    {
                        o1.DicData.Add(nameof(o1.Mc), o1.Mc);
                        o1.DicData.Add(nameof(o1.Xmmc), EnumDataType.ZyZgcjZhj.ToString("d"));
                        o1.DicData.Add(nameof(o1.Dj2), EnumDataType.Zgcj.ToString("d"));
                    }
                }
                else if (o.Mc.Contains("计日工"))
                {
                    o.DicData.Add(nameof(o.Mc), o.Mc);
                    o.DicData.Add(nameof(o.Xmmc), EnumDataType.ZyRcjXhMx.ToString("d"));
                    o.DicData.Add(nameof(o.Dj2), EnumDataType.ZyZgcjZhj.ToString("d"));
                    foreach (QingBiaoData o1 in o.Children)
                    {
                        o1.DicData.Add(nameof(o1.Mc), "");
                        o1.DicData.Add(nameof(o1.Xmmc), "");
                        o1.DicData.Add(nameof(o1.Dj2), "");
                        // A child whose Xmlb is not one of the three labels keeps the empty Mc,
                        // Xmmc and Dj2 added just above.
                        if (o1.Xmlb == "人工")
                        {
                            o1.DicData[nameof(o1.Mc)] = "人工费小计";
                            o1.DicData[nameof(o1.Xmmc)] = EnumDataType.ZyJrgRgfXjRow.ToString("d");
                            o1.DicData[nameof(o1.Dj2)] = EnumDataType.ZyJrgRgfXj.ToString("d");
                        }
                        else if (o1.Xmlb == "辅材")
                        {
                            o1.DicData[nameof(o1.Mc)] = "材料费小计";
                            o1.DicData[nameof(o1.Xmmc)] = EnumDataType.ZyZgcjZhj.ToString("d");
                            o1.DicData[nameof(o1.Dj2)] = EnumDataType.ZyJrgClfXj.ToString("d");
                        }
                        else if (o1.Xmlb == "机械")
                        {
                            o1.DicData[nameof(o1.Mc)] = "机械费小计";
                            o1.DicData[nameof(o1.Xmmc)] = EnumDataType.ZyZgcjZhj.ToString("d");
                            o1.DicData[nameof(o1.Dj2)] = EnumDataType.ZyJrgJxfXj.ToString("d");
                        }
                    }

                }
                else if (o.Mc.Contains("OtherItem"))
                {
                    o.DicData.Add(nameof(o.Mc), o.Mc);
                    o.DicData.Add(nameof(o.Xmmc), "OtherItemType");
                    o.DicData.Add(nameof(o.Dj2), EnumDataType.ZyZgcjZhj.ToString("d"));
                    foreach (QingBiaoData o1 in o.Children)
                    {
                        o1.DicData.Add(nameof(o1.Mc), o1.Mc);
                        o1.DicData.Add(nameof(o1.Xmmc), "");
                        // Dj2 copies the child's Dw entry when one exists, otherwise it is empty.
                        o1.DicData.Add(nameof(o1.Dj2), o1.DicData.ContainsKey(nameof(o1.Dw)) ? o1.DicData[nameof(o1.Dw)] : "");
                    }
                }
                else if (o.Mc.Contains("预留金"))
                {
                    o.DicData.Add(nameof(o.Mc), "OtherItemTitle");
                    o.DicData.Add(nameof(o.Xmmc), EnumDataType.ZyRcjXhMx.ToString("d"));
                    o.DicData.Add(nameof(o.Dj2), EnumDataType.ZyZgcjZhj.ToString("d"));
                    // For this item, one child is built for each Zcbfwf row in ListQtxmEx whose
                    // Xmlb has no "." in it. The Xmlb label picks the codes, and any other label
                    // leaves them empty.
                    foreach (QingBiaoData o1 in f.ListQtxmEx.Where(x => x.DataType == EnumDataType.Zcbfwf && x.Xmlb.IndexOf(".") < 0))
                    {
                        QingBiaoData sub = new QingBiaoData();
                        sub.DicData.Add(nameof(sub.Mc), "");
                        sub.DicData.Add(nameof(sub.Xmmc), "");
                        sub.DicData.Add(nameof(sub.Dj2), "");
                        if (o1.Xmlb == "甲")
                        {
                            sub.DicData[nameof(sub.Mc)] = EnumDataType.Zqqtf.ToString("d");
                            sub.DicData[nameof(sub.Xmmc)] = EnumDataType.ZyYltZqqt.ToString("d");
                            sub.DicData[nameof(sub.Dj2)] = EnumDataType.ZyYltZqzh.ToString("d");
                        }
                        else if (o1.Xmlb == "乙")
                        {
                            sub.DicData[nameof(sub.Mc)] = EnumDataType.Jqqtf.ToString("d");
                            sub.DicData[nameof(sub.Xmmc)] = EnumDataType.ZyYltJqqt.ToString("d");
                            sub.DicData[nameof(sub.Dj2)] = EnumDataType.ZyYltZqzh.ToString("d");
                        }

                        sub.DicData.Add(nameof(sub.Hj), o1.Hj.ToString());

                        o.Children.Add(sub);
                    }
                }

                int i = 1;
                foreach (QingBiaoData o1 in o.Children)
                {
                    o1.DicData.Add(nameof(o1.Xh), _10.Xh + "." + o.Xh + "." + i);
                    i++;
                }

                // DataType is stamped last for each processed item, whatever branch it took.
                o.DicData.Add(nameof(o.DataType), EnumDataType.ZyZhjxqd.ToString("d"));
            }
            // Resource rows in ListQtxmEx copy five entries from the summary row that
            // Initial_QdDeRcj linked to them. Rows without a link are skipped.
            foreach (QingBiaoData o in f.ListQtxmEx.Where(o => o.DataType == EnumDataType.ZyRcjXhMx && o.ClRef != null))
            {
                o.DicData.Add(nameof(o.ClRef), o.ClRef.DicData[nameof(o.ClRef)]);
                o.DicData.Add(nameof(o.DataType), o.ClRef.DicData[nameof(o.DataType)]);
                o.DicData.Add(nameof(o.Dw), o.ClRef.DicData[nameof(o.Dw)]);
                o.DicData.Add(nameof(o.Xmsx), o.ClRef.DicData[nameof(o.Xmsx)]);
                o.DicData.Add(nameof(o.Cslb), o.ClRef.DicData[nameof(o.Cslb)]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual bool Initial_QdDeRcj(DataBaseInterFace.Model.Dwgc dwgc)
        {
            // ToList makes a separate list. That list replaces this unit's ListRcjhzMx only when
            // its first row has a "备注" entry.
            List<QingBiaoData> cbQdhzbmx = dwgc.xmParent.xmdw.ListRcjhzMx.ToList();
            if (cbQdhzbmx.Count > 0 && cbQdhzbmx[0].DicData.ContainsKey("备注"))
            {
                dwgc.ListRcjhzMx = cbQdhzbmx;
            }
            // _Src groups every resource row by RcjId, so several rows with the same id share one
            // list.
            Dictionary<string, List<QingBiaoData>> _Src = new Dictionary<string, List<QingBiaoData>>();
            // Union merges sub-items and measure items without repeats, and only their QingDan
            // rows contribute. Resources come from the row itself and from each of its children.
            foreach (QingBiaoData o in dwgc.ListFbfx.Union(dwgc.ListCsxm).Where(o => o.DataType == EnumDataType.QingDan))
            {
                foreach (QingBiaoData qbd in o.ListRcj)
                {
                    if (!_Src.ContainsKey(qbd.RcjId))
                    {
                        _Src.Add(qbd.RcjId, new List<QingBiaoData> { });
                    }
                    _Src[qbd.RcjId].Add(qbd);
                }
                foreach (QingBiaoData oo in o.Children)
                {
                    foreach (QingBiaoData qbd in oo.ListRcj)
                    {
                        if (!_Src.ContainsKey(qbd.RcjId))
                        {
                            _Src.Add(qbd.RcjId, new List<QingBiaoData> { });
                        }
                        _Src[qbd.RcjId].Add(qbd);
                    }
                }
            }

            foreach (QingBiaoData qbd in dwgc.ListQtxmEx.Where(o => o.DataType == EnumDataType.ZyRcjXhMx))
            {
                if (!_Src.ContainsKey(qbd.RcjId))
                {
                    _Src.Add(qbd.RcjId, new List<QingBiaoData> { });
                }
                _Src[qbd.RcjId].Add(qbd);
            }

            // Each summary row becomes the ClRef of every gathered row with its RcjId. Removing
            // the id once it is linked leaves only unmatched ids in _Src.
            foreach (QingBiaoData rcj in dwgc.ListRcjhzMx)
            {
                if (_Src.ContainsKey(rcj.RcjId))
                {
                    foreach (QingBiaoData cl in _Src[rcj.RcjId])
                    {
                        cl.ClRef = rcj;
                    }
                    _Src.Remove(rcj.RcjId);
                }
            }
            // The result is true only when every gathered RcjId found a summary row, meaning _Src
            // is empty.
            bool flag = true;
            foreach (var v in _Src)
            {
                flag = false;
            }
            return flag;
        }      

        /// <summary>
        /// Takes no arguments and sets no state of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Import_quzhou20()
        {

        }
    }
}
