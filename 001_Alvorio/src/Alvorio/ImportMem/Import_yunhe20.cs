/*
 * Enriches the unit-project summary rows (ListDwhz) after the base import's delayed initialisation
 * has run. It totals labour and machine cost for bill items of the sub-item list and of category-2
 * measure items. It also builds a second total from each child's unit and composite price, and
 * attaches each pair as a new child under a matching summary row. It then copies category-1
 * measure items under another summary row and stamps sequence numbers and formula/cell entries
 * onto other-item rows by the part their name mentions. For Lb 3 it adds a rate and a flag; every
 * result is written into the shared DicData and Children collections of the Dwgc.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using DataBaseInterFace.Model;
using DataBaseInterFace.ToolClass;
using DataBaseInterFace.Import;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// Import variant whose only change from Import is the extra summary step appended to
    /// InitDelayData.
    /// </summary>
    public class Import_yunhe20 : Import
    {
        protected override void InitDelayData(Dwgc gc)
        {
            // The base call runs first because UpdateJdxmToQtxm reads ListDwhz, ListFbfx, ListCsxm
            // and ListQtxm as they stand after the base step.
            base.InitDelayData(gc);
            UpdateJdxmToQtxm(gc);
        }
        /// <summary>
        /// 保留原来汇总表的部分数据到新汇总表
        /// </summary>
        /// <param name="f"></param>
        private void UpdateJdxmToQtxm(Dwgc f)
        {
            // Rows found in this list by Fylb are edited in place, so the additions below land
            // directly in the Dwgc's summary table.
            List<QingBiaoData> huizhongList = f.ListDwhz;//汇总表数据

            // Only QingDan rows are totalled; rows of any other DataType are skipped.
            var fbfxData = f.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan);
            decimal fbfxTotal = 0;
            decimal fbfxCsfTotal = 0;
            foreach (var item in fbfxData)
            {
                // Each product is rounded to two places before summing, so the total can differ
                // from rounding the final sum; AwayFromZero turns 1.005 into 1.01 rather than
                // 1.00.
                fbfxTotal += Math.Round(item.Rgf * item.Sl, 2, MidpointRounding.AwayFromZero);
                fbfxTotal += Math.Round(item.Jxf * item.Sl, 2, MidpointRounding.AwayFromZero);
                // Children divide by item.Sl, so a zero-quantity item adds only its labour and
                // machine terms and skips the child loop instead of dividing by zero.
                if (item.Sl != 0)
                {
                    foreach (var child in item.Children)
                    {
                        decimal dj;
                        // When the text does not parse, TryParse leaves dj at 0, so that child
                        // adds nothing to the second total.
                        decimal.TryParse(child.DicData[MDictionary.X03_DJ], out dj);
                        // The child price is scaled to one unit of the parent, rounded, then
                        // multiplied back by the parent quantity and rounded again. With dj 10,
                        // child.Sl 3 and item.Sl 7 this gives 4.2857 → 4.29, then 4.29 × 7 =
                        // 30.03, not 30.
                        decimal bjRgf = Math.Round(dj * child.Sl / item.Sl, 2, MidpointRounding.AwayFromZero);
                        fbfxCsfTotal += Math.Round(bjRgf * item.Sl, 2, MidpointRounding.AwayFromZero);


                        decimal zhdj;
                        decimal.TryParse(child.DicData[MDictionary.X03_ZHDJ], out zhdj);

                        // The composite price goes through the same two-step rounding and adds
                        // into the same fbfxCsfTotal as the unit-price part.
                        decimal bjZhdj = Math.Round(zhdj * child.Sl / item.Sl, 2, MidpointRounding.AwayFromZero);
                        fbfxCsfTotal += Math.Round(bjZhdj * item.Sl, 2, MidpointRounding.AwayFromZero);
                    }
                }
            }
            // Only the first row with Fylb "09" receives the new child; if there is none, the
            // totals above are dropped.
            QingBiaoData fbfx = huizhongList.Where(o => o.Fylb == "09").FirstOrDefault();
            if (fbfx != null)
            {
                QingBiaoData newfbfx = new QingBiaoData();
                // The child number is the parent number with "01" appended, e.g. Xh "3" gives
                // "301".
                newfbfx.DicData.Add(MDictionary.X07_XH, fbfx != null ? fbfx.Xh + "01" : "");//序号
                newfbfx.DicData.Add(MDictionary.X01_FYLB, "01");//费用类别
                newfbfx.DicData.Add(MDictionary.X03_DJGS, "单价汇总公式");//单价公式
                newfbfx.DicData.Add(MDictionary.X03_DJ, fbfxTotal.ToString());//单价:按总价法计算的清单工程合计（表十一）
                newfbfx.DicData.Add(MDictionary.X03_ZHGS, "");//综合单价公式
                newfbfx.DicData.Add(MDictionary.X03_ZHDJ, fbfxCsfTotal.ToString());//市场价综合单价
                fbfx.Children.Add(newfbfx);
                // The parent's ZHGS entry is overwritten with a fixed text once the child is
                // attached.
                fbfx.DicData[MDictionary.X03_ZHGS] = "合计中已包含调整数";

            }
            decimal csxmTotal = 0;
            decimal csxmCsfTotal = 0;
            // Same calculation as for the sub-item list, restricted to measure items with Cslb 2
            // and QingDan type; the result goes under the first Fylb "08" row.
            var csxmData = f.ListCsxm.Where(o => o.Cslb == 2 && o.DataType == EnumDataType.QingDan);
            foreach (var item in csxmData)
            {
                csxmTotal += Math.Round(item.Rgf * item.Sl, 2, MidpointRounding.AwayFromZero);
                csxmTotal += Math.Round(item.Jxf * item.Sl, 2, MidpointRounding.AwayFromZero);
                if (item.Sl != 0)
                {
                    foreach (var child in item.Children)
                    {
                        decimal dj;
                        decimal.TryParse(child.DicData[MDictionary.X03_DJ], out dj);
                        decimal bjRgf = Math.Round(dj * child.Sl / item.Sl, 2, MidpointRounding.AwayFromZero);
                        csxmCsfTotal += Math.Round(bjRgf * item.Sl, 2, MidpointRounding.AwayFromZero);


                        decimal zhdj;
                        decimal.TryParse(child.DicData[MDictionary.X03_ZHDJ], out zhdj);

                        decimal bjZhdj = Math.Round(zhdj * child.Sl / item.Sl, 2, MidpointRounding.AwayFromZero);
                        csxmCsfTotal += Math.Round(bjZhdj * item.Sl, 2, MidpointRounding.AwayFromZero);
                    }
                }

            }
            QingBiaoData csxm = huizhongList.Where(o => o.Fylb == "08").FirstOrDefault();
            if (csxm != null)
            {
                QingBiaoData newcsxm = new QingBiaoData();
                newcsxm.DicData.Add(MDictionary.X07_XH, csxm != null ? csxm.Xh + "01" : "");//序号
                newcsxm.DicData.Add(MDictionary.X01_FYLB, "01");//费用类别
                newcsxm.DicData.Add(MDictionary.X03_DJGS, "单价汇总公式");//单价公式
                newcsxm.DicData.Add(MDictionary.X03_DJ, csxmTotal.ToString());//单价:按总价法计算的清单工程合计（表十一）
                newcsxm.DicData.Add(MDictionary.X03_ZHGS, "");//综合单价公式
                newcsxm.DicData.Add(MDictionary.X03_ZHDJ, csxmCsfTotal.ToString());//市场价综合单价
                csxm.Children.Add(newcsxm);
                csxm.DicData[MDictionary.X03_ZHGS] = "合计中已包含调整数";

            }
            // jdxmData is a deferred query, enumerated once by ToList below and again by the
            // foreach.
            var jdxmData = f.ListCsxm.Where(o => o.Cslb == 1 && o.Xmlb == "第一部分：建筑工程费");
            QingBiaoData jdxm = huizhongList.Where(o => o.Fylb == "28").FirstOrDefault();
            // The Fylb "08" row must also exist for this block to run, even though it writes only
            // under the Fylb "28" row.
            if (csxm != null && jdxm != null && jdxmData.ToList().Count > 0)
            {
                int count = 1;
                foreach (var item in jdxmData)
                {
                    QingBiaoData newjdxm = new QingBiaoData();
                    // Children are numbered from 1 after the parent number, e.g. Xh "5" gives
                    // "5.1", "5.2".
                    newjdxm.DicData.Add(MDictionary.X07_XH, jdxm.Xh + "." + count);
                    newjdxm.DicData.Add(MDictionary.X01_FYLB, "5"); //费用类别
                    newjdxm.DicData.Add(MDictionary.X03_DJGS, "清单工程合计");//单价公式
                    // Both DJ and ZHDJ take the measure item's Hj total.
                    newjdxm.DicData.Add(MDictionary.X03_DJ, item.Hj.ToString());//单价:按总价法计算的清单工程合计（表十一）
                    newjdxm.DicData.Add(MDictionary.X03_ZHGS, "单价计算表计算数汇总公式");//综合单价公式
                    newjdxm.DicData.Add(MDictionary.X03_ZHDJ, item.Hj.ToString());//市场价综合单价
                    jdxm.Children.Add(newjdxm);
                    count++;
                }
                jdxm.DicData[MDictionary.X03_ZHGS] = "单价计算表计算数汇总公式";

            }
            QingBiaoData qtxm = huizhongList.Where(o => o.Fylb == "32").FirstOrDefault();
            // Rows already carrying QtxmEx are excluded; if no Fylb "32" row exists, the break
            // ends the loop at once and no other-item row is changed.
            foreach (var item in f.ListQtxm.Where(o => !o.DicData.ContainsKey(MDictionary.QtxmEx)))
            {
                if (qtxm == null)
                {
                    break;
                }
                // For example, qtxm.Xh "7" with item.Xh "2" yields "7.2".
                item.DicData.Add(MDictionary.X07_XH, qtxm.Xh + "." + item.Xh);
                // The name tests run in order, so a name holding several markers takes the first
                // matching branch; a name matching none gets only numbering and the marker key.
                if (item.Mc.Contains("第一部分"))
                {
                    item.DicData.Add(MDictionary.X07_GCT1, item.Mc);
                    item.DicData.Add(MDictionary.X03_DJGS, "一部");
                    // V_FormulaCell draws on the static YHShejiImport.MHebing lists, and the child
                    // lookup below indexes dictMergeChild by the item itself.
                    item.DicData.Add(MDictionary.X04_DJWZ, MDictionary.V_FormulaCell(YHShejiImport.MHebing.ListMergeParent, MDictionary.X07_XM, MDictionary.X07_XM, true));
                    foreach (var child in item.Children)
                    {
                        child.DicData.Add(MDictionary.X07_GCT1, child.Mc);
                        child.DicData.Add(MDictionary.X03_DJGS, MDictionary.HZZHD);
                        child.DicData.Add(MDictionary.X04_DJWZ, MDictionary.V_FormulaCell(YHShejiImport.MHebing.dictMergeChild[item], MDictionary.X07_XM, MDictionary.X07_XM, true));
                    }
                }
                else if (item.Mc.Contains("第二部分"))
                {
                    item.DicData.Add(MDictionary.X07_GCT1, item.Mc);
                    item.DicData.Add(MDictionary.X03_DJGS, "二部");
                    item.DicData.Add(MDictionary.X04_DJWZ, MDictionary.V_FormulaCell(YHShejiImport.MHebing.ListMergeParent, MDictionary.X07_XM, MDictionary.X07_XM, true));
                    foreach (var child in item.Children)
                    {
                        // Every child starts with empty entries, and only the three Xmlb values
                        // below overwrite them; other children keep the empty strings.
                        child.DicData.Add(MDictionary.X07_GCT1, "");
                        child.DicData.Add(MDictionary.X03_DJGS, "");
                        child.DicData.Add(MDictionary.X04_DJWZ, "");
                        if (child.Xmlb == "独立费用项目")
                        {
                            child.DicData[MDictionary.X07_GCT1] = "一";
                            child.DicData[MDictionary.X03_DJGS] = "汇总公式";
                            child.DicData[MDictionary.X04_DJWZ] = "D8";
                        }
                        else if (child.Xmlb == "建设代理")
                        {
                            child.DicData[MDictionary.X07_GCT1] = "二";
                            child.DicData[MDictionary.X03_DJGS] = MDictionary.HZZHD;
                            child.DicData[MDictionary.X04_DJWZ] = MDictionary.V_FormulaCell(YHShejiImport.MHebing.dictMergeChild[item], MDictionary.X07_XM, MDictionary.X07_XM, true);
                        }
                        else if (child.Xmlb == "预备工程")
                        {
                            child.DicData[MDictionary.X07_GCT1] = "三";
                            child.DicData[MDictionary.X03_DJGS] = MDictionary.HZZHD;
                            child.DicData[MDictionary.X04_DJWZ] = MDictionary.V_FormulaCell(YHShejiImport.MHebing.dictMergeChild[item], MDictionary.X07_XM, MDictionary.X07_XM, true);
                        }
                    }
                }
                else if (item.Mc.Contains("第三部分"))
                {
                    item.DicData.Add(MDictionary.X07_GCT1, item.Mc);
                    item.DicData.Add(MDictionary.X03_DJGS, "C8"); //合计
                    item.DicData.Add(MDictionary.X04_DJWZ, MDictionary.V_FormulaCell(YHShejiImport.MHebing.ListMergeParent, MDictionary.X07_XM, MDictionary.X07_XM, true));
                    foreach (var child in item.Children)
                    {
                        child.DicData.Add(MDictionary.X07_GCT1, child.Mc);
                        child.DicData.Add(MDictionary.X03_DJGS, "");
                        // DJWZ copies the child's ZHGS value when that key is present, otherwise
                        // an empty string.
                        child.DicData.Add(MDictionary.X04_DJWZ, child.DicData.ContainsKey(MDictionary.X03_ZHGS) ? child.DicData[MDictionary.X03_ZHGS] : "");
                    }
                }
                else if (item.Mc.Contains("基本预备费"))
                {
                    item.DicData.Add(MDictionary.X07_GCT1, MDictionary.BasicRequire);
                    item.DicData.Add(MDictionary.X03_DJGS, MDictionary.BasicRequireXS);
                    item.DicData.Add(MDictionary.X04_DJWZ, MDictionary.V_FormulaCell(YHShejiImport.MHebing.ListMergeParent, MDictionary.X07_XM, MDictionary.X07_XM, true));
                    // New children are built from Zcbfwf rows of ListQtxmEx whose Xmlb has no '.'.
                    // An empty Xmlb or "ZCBFWF_B" gets placeholder values, and all of them carry
                    // DJ from ex.Hj.
                    foreach (var ex in f.ListQtxmEx.Where(o => o.DataType == EnumDataType.Zcbfwf && o.Xmlb.IndexOf(".") < 0))
                    {
                        QingBiaoData child = new QingBiaoData();
                        child.DicData.Add(MDictionary.X07_GCT1, "");
                        child.DicData.Add(MDictionary.X03_DJGS, "");
                        child.DicData.Add(MDictionary.X04_DJWZ, "");
                        if (ex.Xmlb == "")
                        {
                            child.DicData[MDictionary.X07_GCT1] = "ZCBFWF_A_NAME";
                            child.DicData[MDictionary.X03_DJGS] = "ZCBFWF_A_FORMULA";
                            child.DicData[MDictionary.X04_DJWZ] = "ZCBFWF_CELL";
                        }
                        else if (ex.Xmlb == "ZCBFWF_B")
                        {
                            child.DicData[MDictionary.X07_GCT1] = "ZCBFWF_B_NAME";
                            child.DicData[MDictionary.X03_DJGS] = "ZCBFWF_B_FORMULA";
                            child.DicData[MDictionary.X04_DJWZ] = "ZCBFWF_CELL";
                        }
                        child.DicData.Add(MDictionary.X03_DJ, ex.Hj.ToString());
                        item.Children.Add(child);
                    }
                }
                // Numbering runs after the branches, so children appended above are numbered too,
                // e.g. "7.2.1", "7.2.2".
                int index = 1;
                foreach (var child in item.Children)
                {
                    child.DicData.Add(MDictionary.X07_XH, qtxm.Xh + "." + item.Xh + "." + index);
                    index++;
                }
                // Each processed other-item row gets the same fixed key/value pair.
                item.DicData.Add("QTXM_SEQ_KEY", "QTXM_SEQ_VALUE");
            }
            // Only Lb 3 does extra work; any other value leaves the summary rows as they are.
            switch (f.Lb)
            {
                case 3:
                    decimal ps;
                    // Without the ZTBJZJ entry the switch is left before ps is set or used.
                    if (!f.xmParent.Ztbxx.DicData.ContainsKey(X01_Ztbxx.ZTBJZJ)) break;
                    decimal ztbjys;

                    decimal.TryParse(f.xmParent.Ztbxx.DicData[X01_Ztbxx.ZTBJZJ], out ztbjys);
                    // Only amounts strictly above 50,000,000 give 1.5; exactly 50,000,000 or
                    // unparsable text (0) give 2.
                    if (ztbjys > 50000000)
                    {
                        ps = 1.5M;
                    }
                    else
                    {
                        ps = 2;
                    }
                    foreach (var item in f.ListDwhz.Where(o => o.Fylb == "36"))
                    {
                        // Every Fylb "36" row receives the rate as text, e.g. "1.5" or "2" under
                        // the current culture.
                        item.DicData.Add(MDictionary.X07_GCT2, ps.ToString());
                    }

                    var listcsxm = f.ListCsxm.Where(o => o.Cslb == 1);
                    // flag is true when no category-1 measure item has that part name in Xmlb;
                    // listcsxm is deferred and enumerated twice.
                    bool flag = listcsxm.Where(o => o.Xmlb == "第一部分：建筑工程费").Count() == 0;
                    foreach (var item in listcsxm.Where(o => o.Xmlb == "09"))
                    {
                        // The flag is stored as "True" or "False" on each category-1 item whose
                        // Xmlb is "09".
                        item.DicData.Add("CSXM_FLAG_KEY", flag.ToString());
                    }
                    break;

            }
        }
    }
}
