/*
 * Adds extra child rows to the summary rows of a Dwgc import once the base class has set up its
 * delayed data. Rows in ListDwhz are found by their Fylb code. Three children are copied from one
 * summary row into another, and only when both rows are present. Numbered children are then built
 * from ListQtxm and ListQtxmEx. Each child gets xh, hc, Glzj, Glry and Remark entries, and no row
 * is touched when its lookup finds nothing.
 */
using System;
using System.Linq;
using DataBaseInterFace.Model;
using error = System.String;
using bt = System.Boolean;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// 浙江13版
    /// </summary>
    public class Import_zj30 : Import
    {
        /// <summary>
        /// Runs the shared base setup first, so the rows added here are appended after whatever
        /// children the base step created.
        /// </summary>
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            InitDelayData_zj30(gc);
        }
        private void InitDelayData_zj30(Dwgc f)
        {
            //处理土地费用合计  && 搬迁补偿费 && 其他补偿费 && 补偿材料费
            var qbs = f.ListDwhz;
            // FirstOrDefault takes only the first row with this Fylb, and any later rows with the
            // same code are ignored.
            var cl = qbs.Where(t => t.Fylb == "土地费").FirstOrDefault();
            var bcf = qbs.Where(t => t.Fylb == "A").FirstOrDefault();
            //处理土地费
            if (cl != null && bcf != null)
            {
                // Uses the sequence number, Glzj and Glry of the row coded "A" but a fixed hc
                // label, then attaches the new row under the 土地费 row.
                QingBiaoData qb = new QingBiaoData();
                qb.DicData.Add(t_qb.xh, bcf.Xh);
                qb.DicData.Add(t_qb.hc, "土地费用合计");
                qb.DicData.Add(t_qb.Glzj, bcf.DicData[t_qb.Glzj]);
                qb.DicData.Add(t_qb.Glry, bcf.DicData[t_qb.Glry]);
                qb.DicData.Add(t_qb.Remark, "");
                cl.Children.Add(qb);
            }
            //处理搬迁
            var qbs_bq = qbs.Where(t => t.Fylb == "D").FirstOrDefault();
            var bcf1 = qbs.Where(t => t.Fylb == "9").FirstOrDefault();
            if (qbs_bq != null && bcf1 != null)
            {
                // Same pattern as above, with the source row coded "9" and the target row coded
                // "D", and it reuses the same fixed hc label.
                QingBiaoData qb = new QingBiaoData();
                qb.DicData.Add(t_qb.xh, bcf1.Xh);
                qb.DicData.Add(t_qb.hc, "土地费用合计");
                qb.DicData.Add(t_qb.Glzj, bcf1.DicData[t_qb.Glzj]);
                qb.DicData.Add(t_qb.Glry, bcf1.DicData[t_qb.Glry]);
                qb.DicData.Add(t_qb.Remark, "");
                qbs_bq.Children.Add(qb);
            }

            var qbs_g = qbs.Where(t => t.Fylb == "G").FirstOrDefault();
            var bcf5 = qbs.Where(t => t.Fylb == "10").FirstOrDefault();
            if (qbs_g != null && bcf5 != null)
            {
                // Unlike the two blocks above, this one keeps the source row's own Mc as the hc
                // label.
                QingBiaoData qb = new QingBiaoData();
                qb.DicData.Add(t_qb.xh, bcf5.Xh);
                qb.DicData.Add(t_qb.hc, bcf5.Mc);
                qb.DicData.Add(t_qb.Glzj, bcf5.DicData[t_qb.Glzj]);
                qb.DicData.Add(t_qb.Glry, bcf5.DicData[t_qb.Glry]);
                qb.DicData.Add(t_qb.Remark, "");
                qbs_g.Children.Add(qb);
            }

            //处理其他
            var bcf2 = qbs.Where(t => t.Fylb == ConstHelper.FylbQt).FirstOrDefault();
            // ListQtxm is read twice below, and each pass picks a separate set of Xmlb codes.
            var cl1 = f.ListQtxm;
            // The counter goes up only for rows that are added, so numbering has no gaps: a parent
            // Xh of "6" gives children "6.1", "6.2" and so on.
            var n = 1;
            if (bcf2 != null)
            {
                foreach (var item in cl1)
                {
                    if (item.Xmlb == "A" || item.Xmlb == "B" || item.Xmlb == "C")
                    {
                        QingBiaoData qb = new QingBiaoData();
                        // Glzj is left empty for these rows. Glry and Remark are read from the
                        // source item.
                        qb.DicData.Add(t_qb.xh, bcf2.Xh + "." + n++);
                        qb.DicData.Add(t_qb.hc, item.Mc);
                        qb.DicData.Add(t_qb.Glzj, "");
                        qb.DicData.Add(t_qb.Glry, item.DicData[t_qb.Glry]);
                        qb.DicData.Add(t_qb.Remark, item.DicData[t_qb.Remark]);
                        bcf2.Children.Add(qb);
                    }
                }
            }

            //处理补偿材料费
            var bcf3 = qbs.Where(t => t.Fylb == "0-10").FirstOrDefault();
            // The counter is reset so the numbering starts again at ".1" under this parent.
            n = 1;
            if (bcf3 != null)
            {
                foreach (var item in cl1)
                {
                    // Takes the D, G and H items. The earlier pass took A, B and C, and items with
                    // any other Xmlb are skipped in both passes.
                    if (item.Xmlb == "D" || item.Xmlb == "G" || item.Xmlb == "H")
                    {
                        QingBiaoData qb = new QingBiaoData();
                        qb.DicData.Add(t_qb.xh, bcf3.Xh + "." + n++);
                        qb.DicData.Add(t_qb.hc, item.Mc);
                        qb.DicData.Add(t_qb.Glzj, "");
                        qb.DicData.Add(t_qb.Glry, item.DicData[t_qb.Glry]);
                        qb.DicData.Add(t_qb.Remark, item.DicData[t_qb.Remark]);
                        bcf3.Children.Add(qb);
                    }
                }
            }

            //处理专用设施建设 费
            var bcf4 = qbs.Where(t => t.Fylb == "Z-DW1").FirstOrDefault();
            var cl2 = f.ListQtxmEx;
            n = 1;
            if (bcf4 != null)
            {
                // Only ListQtxmEx entries of type Zcbfwf are candidates here.
                var ll = cl2.Where(t => t.DataType == EnumDataType.Zcbfwf).ToList();

                foreach (var item in ll)
                {
                    // Keeps only entries whose Lb has no dot. For example, Lb "2" is added, while
                    // "2.1" is skipped as a sub-entry.
                    if (item.Lb.IndexOf(".") < 0)
                    {
                        QingBiaoData qb = new QingBiaoData();
                        qb.DicData.Add(t_qb.xh, bcf4.Xh + "." + n++);
                        qb.DicData.Add(t_qb.hc, item.Mc);
                        qb.DicData.Add(t_qb.Glzj, "");
                        qb.DicData.Add(t_qb.Glry, item.DicData[t_qb.Glry]);
                        qb.DicData.Add(t_qb.Remark, "");
                        bcf4.Children.Add(qb);
                    }
                }
            }
        }
    }
}
