/*
 * Before the base delayed setup, every unit's "单_工种预算人工费小计" is cleared, and each unit whose parent
 * is level 3 is turned into a summary row on that parent, carrying its name, number, ID and
 * "单_管理费", then removed from the list. The parent's "管理费" is set to "0". The first unit holding
 * summary rows then has those rows copied back by Bh into the subtotal of matching units.
 */
using System;
using System.Collections.Generic;
using DataBaseInterFace.Model;
using System.Linq;

namespace Alvorio.ImportMem
{
    public class Import_scmsgl2009:Import
    {
        /// <summary>
        /// TiQuanLi runs first so the base sees the reduced unit list.
        /// </summary>
        protected override void InitDelayData(XmData xm)
        {
            TiQuanLi(xm);
            base.InitDelayData(xm);
        }

        private void TiQuanLi(XmData f)
        {
            // Only runs when the list has a unit at level 3.
            if (f.gGcList.Any(o => o.Lb == 3) && f.gGcList.FirstOrDefault(o => o.Lb == 3).DicData.ContainsKey("单_工种预算人工费小计"))
            {
                List<Dwgc> gcs = f.gGcList;
                // The index starts at the last index, so the walk covers the
                // whole list from the end down to 0.
                for (int i = gcs.Count - 1; i>=0 ; i--)
			    {
			        Dwgc d = gcs[i];
                    d.DicData["单_工种预算人工费小计"] = "";
                    if (d.Parent!=null && d.Parent.Lb==3)
                    {
                        QingBiaoData qdzj = new QingBiaoData();
                        qdzj.DicData["子单位工程名称"] = d.DicData["子单位工程名称"];
                        qdzj.DicData["子单位工程编号"] = d.DicData["子单位工程编号"];
                        qdzj.DicData["子单位工程ID"] = d.DicData["子单位工程ID"];
                        qdzj.DicData["单_工种预算人工费小计"] = d.DicData["单_管理费"];
                        d.Parent.ListDwhz.Add(qdzj);
                        d.Parent.DicData["管理费"] = "0";
                        // Removing the unit shifts only entries after index i, which the backward
                        // walk has already visited.
                        gcs.Remove(d);
                    }
			    }
                // Only the first unit with summary rows is used.
                Dwgc orFirst = gcs.FirstOrDefault(o => o.ListDwhz.Count > 0);
                if (orFirst != null)
                {
                    // Rows were added while walking backwards; reversing restores list order.
                    orFirst.ListDwhz.Reverse();
                    foreach (var item in orFirst.ListDwhz)
                    {
                        for (int i = gcs.Count - 1; i >= 0; i--)
			            {
                            Dwgc d = gcs[i];
                            // Every unit whose Bh matches receives the value.
                            if (d.Bh == item.Bh)
                            {
                                d.DicData["单_工种预算人工费小计"] = item.DicData["单_工种预算人工费小计"];
                            }
			            }
                    }
                }
            }
        }
    }
}
