/*
 * After the base initialization, collects the De children of QingDan items whose DicData Lb is
 * "6404", "6398" or "6410". It keeps one entry per Bh and Dj pair and appends those to ListQtxmEx,
 * leaving ListFbfx unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public class Import_ningxiashuili : Import
    {
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            删除暂列金额(gc);
        }

        /// <summary>
        /// 将相关清单下的定额按编号和单价去重后加入其他项目
        /// </summary>
        /// <param name="f"></param>
        private void 删除暂列金额(Dwgc f)
        {
            var list1 = f.ListFbfx.Where(o => o.DataType == DataBaseInterFace.Model.EnumDataType.QingDan &&
                (o.DicData["Lb"] == "6404" || o.DicData["Lb"] == "6398" || o.DicData["Lb"] == "6410"));
            List<QingBiaoData> list2 = new List<QingBiaoData>();
            foreach (var f1 in list1)
            {
                foreach (var f2 in f1.Children.Where(o => o.DataType == DataBaseInterFace.Model.EnumDataType.De))
                {
                    QingBiaoData qb = f2;
                    // The first child wins. For example, children (A, 5), (A, 5) and (A, 6) add
                    // two entries.
                    if (list2.Find(s => s.Bh == qb.Bh && s.Dj == qb.Dj) == null)
                        list2.Add(qb);
                }
            }
            f.ListQtxmEx.AddRange(list2);
        }
    }
}
