/*
 * Extends the base import's delayed setup by adding rows to the unit's fee summary list
 * (ListDwhz). It sums Rgf and Jxf times quantity over bill items in the sub-item list and in
 * category-2 measure items. It rebuilds the same amounts from each item's children and attaches
 * both totals as a child row under the matching summary row. It then adds one row per category-1
 * "material" measure item under the "措施项目费" row. Last, it tags each non-skipped other-item entry
 * and its children with fylb, je, dk and dotted xh keys.
 */
using DataBaseInterFace.Model;
using System;
using System.Linq;

namespace Alvorio.ImportMem
{
    public class Import_lishui20 : Import
    {
        protected override void InitDelayData(Dwgc gc)
        {
            // The base call runs first, so the lists read below are already filled when the extra
            // summary rows are built.
            base.InitDelayData(gc);
            UpdateZhzhdwfxb(gc);
        }

        private void UpdateZhzhdwfxb(Dwgc f)
        {
            var hz = f.ListDwhz;

            // Only QingDan rows count; the query is lazy and is evaluated by the foreach.
            var fbList = f.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan);
            decimal rgfj = 0;
            decimal clfj = 0;
            foreach(var o in fbList)
            {
                // Each product is rounded to two places, away from zero, before it is added, so
                // the total is a sum of rounded line amounts rather than a rounded sum.
                rgfj = rgfj + Math.Round(o.Rgf * o.Sl, 2, MidpointRounding.AwayFromZero);
                // Jxf goes into the same rgfj total, so jfsl carries labour plus machine amounts.
                rgfj = rgfj + Math.Round(o.Jxf * o.Sl, 2, MidpointRounding.AwayFromZero);
                // Guards the divisions by o.Sl below; with zero quantity the children are skipped
                // entirely.
                if(o.Sl!=0)
                {
                    foreach(var z in o.Children)
                    {
                        decimal zrgf=0;
                        // If parsing fails, TryParse sets zrgf to 0, so that child adds nothing.
                        decimal.TryParse(z.DicData["rgf"], out zrgf);
                        // The child amount is spread per parent unit, rounded, then multiplied
                        // back and rounded again. For example, zrgf 10.005, z.Sl 2 and o.Sl 4 give
                        // 5.0025, then 5.00, then 20.00. So clfj can differ from zrgf*z.Sl by
                        // rounding.
                        var rgf= Math.Round(zrgf * z.Sl / o.Sl, 2, MidpointRounding.AwayFromZero);
                        clfj = clfj + Math.Round(rgf * o.Sl, 2, MidpointRounding.AwayFromZero);
                        decimal zjxf=0;
                        decimal.TryParse(z.DicData["jxf"],out zjxf);
                        var jxf=Math.Round(zjxf * z.Sl/ o.Sl, 2, MidpointRounding.AwayFromZero);
                        clfj = clfj + Math.Round(jxf * o.Sl, 2, MidpointRounding.AwayFromZero);
                    }
                }
            }

            // Only the first row with this Fylb receives the new child.
            var dwhzfbhz = hz.Where(o => o.Fylb == "其中：分部分项工程费").FirstOrDefault();
            if(dwhzfbhz!=null)
            {
                QingBiaoData fbhz = new QingBiaoData();
                // The child's xh is the parent's Xh with ".1" appended, e.g. "3" becomes "3.1".
                fbhz.DicData.Add("xh", dwhzfbhz != null ? dwhzfbhz.Xh + ".1" : "");
                fbhz.DicData.Add("weizhi", "C");
                fbhz.DicData.Add("fylb", "主要工程材料人工费");
                fbhz.DicData.Add("jfsl", rgfj.ToString());
                fbhz.DicData.Add("je", "");
                fbhz.DicData.Add("dk", clfj.ToString());
                dwhzfbhz.Children.Add(fbhz);
                // The parent's je is overwritten after the child is attached.
                dwhzfbhz.DicData["je"] = "02";
            }

            decimal rgfj1 = 0;
            decimal clfj1 = 0;

            // Repeats the computation above for measure items with Cslb 2; the result goes under
            // the "其中：措施项目费" row.
            foreach (var o in f.ListCsxm.Where(o => o.Cslb == 2).Where(o => o.DataType == EnumDataType.QingDan))
            {
                rgfj1 = rgfj1 + Math.Round(o.Rgf * o.Sl, 2, MidpointRounding.AwayFromZero);
                rgfj1 = rgfj1 + Math.Round(o.Jxf * o.Sl, 2, MidpointRounding.AwayFromZero);
                if (o.Sl != 0)
                {
                    foreach (var z in o.Children)
                    {
                        decimal zrgf=0;
                        decimal.TryParse(z.DicData["rgf"], out zrgf);
                        var rgf=Math.Round(zrgf * z.Sl / o.Sl, 2, MidpointRounding.AwayFromZero);
                        clfj1 = clfj1 + Math.Round(rgf * o.Sl, 2, MidpointRounding.AwayFromZero);
                        decimal zjxf=0;
                        decimal.TryParse(z.DicData["jxf"], out zjxf);
                        var jxf=Math.Round(zjxf * z.Sl / o.Sl,2,MidpointRounding.AwayFromZero);
                        clfj1 = clfj1 + Math.Round(jxf * o.Sl, 2, MidpointRounding.AwayFromZero);
                    }
                }
            }
            var dwhzcshzcsmxb = hz.Where(o => o.Fylb == "其中：措施项目费").FirstOrDefault();
            if (dwhzcshzcsmxb != null)
            {
                QingBiaoData cshzcsmx = new QingBiaoData();
                cshzcsmx.DicData.Add("xh", dwhzcshzcsmxb != null ? dwhzcshzcsmxb.Xh + ".1" : "");
                cshzcsmx.DicData.Add("weizhi", "C");
                cshzcsmx.DicData.Add("fylb", "主要工程材料人工费");
                cshzcsmx.DicData.Add("jfsl", rgfj1.ToString());
                cshzcsmx.DicData.Add("je", "");
                cshzcsmx.DicData.Add("dk", clfj1.ToString());
                dwhzcshzcsmxb.Children.Add(cshzcsmx);
                dwhzcshzcsmxb.DicData["je"] = "02";
            }

            // Selects measure items with Cslb 1 and Xmlb "material"; the query is lazy and is
            // enumerated in the loop below.
            var zyclfxfabiaocx = f.ListCsxm.Where(o => o.Cslb == 1 && o.Xmlb == "material");
            var cshzbiao = hz.Where(o => o.Fylb == "措施项目费").FirstOrDefault();

            if (cshzbiao!=null)
            {
                // i numbers the added rows from 1 in enumeration order, giving xh values such as
                // "Xh.1" and "Xh.2"; both jfsl and dk take the item's Hj.
                int i = 1;
                foreach (var o in zyclfxfabiaocx)
                {
                    QingBiaoData ycl = new QingBiaoData();
                    ycl.DicData.Add("xh", cshzbiao.Xh + "." + i);
                    ycl.DicData.Add("weizhi", "C");
                    ycl.DicData.Add("fylb", "主要材料费");
                    ycl.DicData.Add("jfsl", o.Hj.ToString());
                    ycl.DicData.Add("je", "@ZGF");
                    ycl.DicData.Add("dk", o.Hj.ToString());
                    cshzbiao.Children.Add(ycl);
                    i++;
                }
                // Set on the parent even when no material items exist.
                cshzbiao.DicData["je"] = "@ZGF";
            }

            // Same lookup as cshzbiao, repeated for the other-item tagging.
            var zdsh = hz.Where(o => o.Fylb == "措施项目费").FirstOrDefault();
            foreach (var o in f.ListQtxm.Where(o => !o.DicData.ContainsKey("skip")))
            {
                // Without that summary row, the method returns at the first non-skipped entry
                // before tagging it. Since nothing follows the loop, only the tagging is lost.
                if (zdsh == null)
                    return;
                o.DicData.Add("xh", zdsh.Xh + "." + o.Xh);
                // The branches are tested in order, so a name containing several keywords takes
                // the first match.
                if (o.Mc.Contains("安全文明施工"))
                {
                    o.DicData.Add("fylb", o.Mc);
                    o.DicData.Add("je", "07");
                    o.DicData.Add("dk", "@AQWMCSF");

                    foreach (var x in o.Children)
                    {
                        x.DicData.Add("fylb", x.Mc);
                        x.DicData.Add("je", "01");
                        x.DicData.Add("dk", "@AQWMSGF");
                    }
                }
                else if (o.Mc.Contains("夜间施工"))
                {
                    o.DicData.Add("fylb", o.Mc);
                    o.DicData.Add("je", "04");
                    o.DicData.Add("dk", "@AQWMCSF");
                    foreach (var x in o.Children)
                    {
                        x.DicData.Add("fylb", "");
                        x.DicData.Add("je", "");
                        x.DicData.Add("dk", "");
                        // Children whose Xmlb matches none of the three cases keep the empty fylb,
                        // je and dk added just above.
                        if (x.Xmlb == "人工费")
                        {
                            x.DicData["fylb"] = "人工费";
                            x.DicData["je"] = "06";
                            x.DicData["dk"] = "@YJSGCSF";
                        }
                        else if (x.Xmlb == "材料费")
                        {
                            x.DicData["fylb"] = "直接费";
                            x.DicData["je"] = "@ZGF";
                            x.DicData["dk"] = "@YJSGCSF";
                        }
                        else if (x.Xmlb == "机械费")
                        {
                            x.DicData["fylb"] = "机械费";
                            x.DicData["je"] = "@ZGF";
                            x.DicData["dk"] = "@YJSGCSF";
                        }
                    }
                }
                else if (o.Mc.Contains("冬雨期施工"))
                {
                    o.DicData.Add("fylb", o.Mc);
                    o.DicData.Add("je", "02");
                    o.DicData.Add("dk", "@AQWMCSF");
                    foreach (var x in o.Children)
                    {
                        x.DicData.Add("fylb", x.Mc);
                        x.DicData.Add("je", "");
                        // dk copies the child's xmmc when present, otherwise it is empty.
                        x.DicData.Add("dk", x.DicData.ContainsKey("xmmc") ? x.DicData["xmmc"] : "");
                    }
                }
                else if (o.Mc.Contains("行车"))
                {
                    o.DicData.Add("fylb", "other");
                    o.DicData.Add("je", "02");
                    o.DicData.Add("dk", "@AQWMCSF");

                    // Only Zcbfwf entries whose Xmlb has no dot are used. The new rows are
                    // appended to o.Children, so the numbering loop below also gives them xh.
                    foreach (var h in f.ListQtxmEx.Where(e => e.DataType == EnumDataType.Zcbfwf && e.Xmlb.IndexOf(".") < 0))
                    {
                        QingBiaoData m = new QingBiaoData();
                        m.DicData.Add("fylb", "");
                        m.DicData.Add("je", "");
                        m.DicData.Add("dk", "");
                        // Entries with any other Xmlb keep empty fylb, je and dk but still get
                        // jfsl.
                        if (h.Xmlb == "规费")
                        {
                            m.DicData["fylb"] = "夜间施工增加费";
                            m.DicData["je"] = "@YJSGCSF";
                            m.DicData["dk"] = "";
                        }
                        else if (h.Xmlb == "安全文明施工费")
                        {
                            m.DicData["fylb"] = "安全文明施工增加费";
                            m.DicData["je"] = "@ZGF";
                            m.DicData["dk"] = "";
                        }
                        m.DicData.Add("jfsl", h.Hj.ToString());
                        o.Children.Add(m);
                    }
                }

                // j restarts at 1 for each entry, giving child xh values such as "Xh.oXh.1" and
                // "Xh.oXh.2".
                int j = 1;
                foreach (var x in o.Children)
                {
                    x.DicData.Add("xh", zdsh.Xh + "." + o.Xh + "." + j);
                    j++;
                }
                // Every entry processed here gets the same lrddh marker, whichever branch was
                // taken.
                o.DicData.Add("lrddh", "QTXMHZCSFZJGCS");
            }
        }
    }
}
