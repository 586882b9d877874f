/*
 * When the project's Lb is 3, adds a derived child row to each bill-item row of the works and
 * measures lists whose col1 code splits on '+'. It then flags each bill row's children in col16 by
 * whether their Xh was seen before. The base class step runs last, whatever the Lb value.
 */
using DataBaseInterFace;
using DataBaseInterFace.Model;
using System;
using System.Collections;
using System.Linq;

namespace Alvorio.ImportMem
{
    public class Import_zhejiangshuili : Import
    {
        protected override void InitDelayData(DataBaseInterFace.Model.Dwgc gc)
        {
            if (gc.Lb == 3)
            {
                //分部分项工程直接费数据列表
                foreach (QingBiaoData fbfx in gc.ListFbfx.FindAll(
                    delegate(QingBiaoData o)
                    {
                        return o.DataType == EnumDataType.QingDan && o.DicData["child"] != "false";
                    }
                    ))
                {
                    // Example: col1 "12+03+5" gives a dmprefix of "12+03" and a lastdm of "5". The
                    // derived row then stores these in col1 and col2.
                    string dm = fbfx.DicData["col1"];
                    string dmprefix = "";
                    string lastdm = "";
                    if (!string.IsNullOrEmpty(dm))
                    {
                        // A code with no '+' leaves both parts empty, so the check below adds no
                        // derived row. A code ending in '+' also leaves lastdm empty.
                        if (dm.Split('+').Length > 1)
                        {
                            dmprefix = dm.Substring(0, dm.LastIndexOf("+"));
                            lastdm = dm.Split('+')[dm.Split('+').Length - 1];
                        }
                        // The "A" test is case-sensitive, so a final segment containing a
                        // lowercase "a" still gets a derived row.
                        if (lastdm != "" && !lastdm.Contains("A"))
                        {

                            QingBiaoData fbfx1 = new QingBiaoData();
                            fbfx1.DicData.Add("col1", dmprefix);
                            fbfx1.DicData.Add("col2", lastdm);
                            fbfx1.DicData.Add("col3", fbfx.Dw);
                            fbfx1.DicData.Add("col5", fbfx.DicData["col5"]);

                            fbfx1.DicData.Add("col9", fbfx.DicData["col9"]);
                            // The derived row goes into OtherChildren, not Children, so the col16
                            // pass below never visits it.
                            fbfx.OtherChildren.Add(fbfx1);
                        }
                    }
                }

                //措施项目费数据列表
                foreach (QingBiaoData csfy in gc.ListCsxm.FindAll(
                    delegate(QingBiaoData o)
                    {
                        return o.DataType == EnumDataType.QingDan;
                    }
                    ))
                {
                    string dm = csfy.DicData["col1"];
                    string dmprefix = "";
                    string lastdm = "";
                    if (!string.IsNullOrEmpty(dm))
                    {
                        if (dm.Split('+').Length > 1)
                        {
                            dmprefix = dm.Substring(0, dm.LastIndexOf("+"));
                            lastdm = dm.Split('+')[dm.Split('+').Length - 1];
                        }
                        if (lastdm != "" && !lastdm.Contains("A"))
                        {

                            QingBiaoData csfy1 = new QingBiaoData();
                            csfy1.DicData.Add("col1", dmprefix);
                            csfy1.DicData.Add("col2", lastdm);
                            csfy1.DicData.Add("col3", csfy.Dw);
                            // Measure rows copy col8, where works rows copy col5 and col9.
                            csfy1.DicData.Add("col8", csfy.DicData["col8"]);

                            csfy.OtherChildren.Add(csfy1);
                        }
                    }
                }

                // The table is keyed by Xh and shared across both lists, so only the first child
                // with a given Xh gets "1". Works rows are walked before measure rows, so a works
                // child wins a tie.
                Hashtable MiXiang = new Hashtable();
                foreach (QingBiaoData data in (gc.ListFbfx.FindAll(delegate(QingBiaoData o)
                    {
                        return o.DataType == EnumDataType.QingDan;
                    }).Concat(gc.ListCsxm.FindAll(delegate(QingBiaoData o)
                    {
                        return o.DataType == EnumDataType.QingDan;
                    }))))
                {
                    foreach (QingBiaoData code in data.Children)
                    {
                        // Example: children with Xh 7, 9 and 7 get col16 values "1", "1" and "0".
                        if (MiXiang.Contains(code.Xh))
                        {
                            code.DicData.Add("col16", "0");
                        }
                        else
                        {
                            MiXiang.Add(code.Xh, "0");
                            code.DicData.Add("col16", "1");
                        }
                    }
                }
            }
            // This runs after the marking, so the base step sees the added rows and the col16
            // values.
            base.InitDelayData(gc);
        }
    }
}
