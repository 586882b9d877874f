/*
 * After the base initialization, and only for a Dwgc whose Lb is 3, moves bill items (QingDan) out
 * of ListFbfx by their Lb code. Items with Lb "6586" become Qtxm entries in ListQtxm. Items with
 * Lb "14670" become Zlje entries in ListQtxmEx. Items with Lb "6404" stay in ListFbfx but feed
 * ListQtxmEx as Zygczg entries, and some of their De children are added as Tsxmzg entries.
 * Finally, every other QingDan item is dropped from ListFbfx.
 */
using System;
using System.Linq;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public class Import_gszygl11 : Import
    {
        DataBaseInterFace.DataCommon _dc = new DataBaseInterFace.DataCommon();

        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            调整其他项目和增加项目(gc);
        }

        /// <summary>
        /// 调整单独工程量清单为其他项目
        /// </summary>
        /// <param name="f"></param>
        private void 调整其他项目和增加项目(Dwgc f)
        {
            // Any other Lb leaves every list unchanged.
            if (f.Lb != 3)
            {
                return;
            }
            // The query is deferred, so each loop below re-runs it against ListFbfx; both uses
            // happen before the RemoveAll, which keeps "6404" items anyway.
            var list1 = f.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan && "6404".Equals(o.Lb));
            foreach (var item in f.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan && "6586".Equals(o.Lb)))
            {
                QingBiaoData data = new QingBiaoData
                {
                    DataType = EnumDataType.Qtxm,
                    DicData = item.DicData
                };
                f.ListQtxm.Add(data);
            }
            foreach (var item in f.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan && "14670".Equals(o.Lb)))
            {
                QingBiaoData data = new QingBiaoData
                {
                    DataType = EnumDataType.Zlje,
                    DicData = item.DicData
                };
                f.ListQtxmEx.Add(data);
            }
            foreach (var item in list1.Where(o => "其他项目".Equals(o.DicData["Mc"])))
            {
                QingBiaoData data = new QingBiaoData
                {
                    DataType = EnumDataType.Zygczg,
                    DicData = item.DicData
                };
                f.ListQtxmEx.Add(data);
            }
            foreach (var item in list1)
            {
                // The ToList takes a snapshot of the matching children before any entries are
                // added.
                foreach (var citem in item.Children.Where(o => o.DataType == EnumDataType.De && "其他项目".Equals(o.DicData["Lb"]) && "14670".Equals(o.DicData["DLbm"])).ToList())
                {
                    QingBiaoData data = new QingBiaoData
                    {
                        DataType = EnumDataType.Tsxmzg,
                        DicData = citem.DicData
                    };
                    f.ListQtxmEx.Add(data);
                }
            }
            // This must stay last, because the loops above read items that it removes. For
            // example, a "6586" item ends up only as a Qtxm entry.
            f.ListFbfx.RemoveAll(o => o.DataType == EnumDataType.QingDan && !"6404".Equals(o.Lb));
        }
    }
}
