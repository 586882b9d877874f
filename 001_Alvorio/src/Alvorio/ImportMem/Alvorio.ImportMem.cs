/*
 * Reshapes imported bill-item rows once the base Import loading has run. Import_BBGongLu2020 links
 * the flat Fbfx rows into a parent/child tree, putting each row under the latest earlier row whose
 * Bh equals its SFFBFX value. It then sets a colour flag on every row from the FQXM values of the
 * row and its ancestors. Import_nmgsl30, before its base initialization, totals the amounts of
 * ZhdjZcMx children onto each QingDan row in both the Fbfx and Csxm lists.
 */
namespace Alvorio.ImportMem
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DataBaseInterFace.Model;

    public class Import_BBGongLu2020 : Import
    {
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            // Runs after the base step, so the tree is built from ListFbfx as the base left it.
            BuildFbfxTree(gc);
        }

        private void BuildFbfxTree(Dwgc f)
        {
            List<QingBiaoData> FbfxTree = new List<QingBiaoData>();
            foreach (var item in f.ListFbfx)
            {
                var data = item;
                var sffbfxStr = data.DicData[ImportConst.KEY_NMGSL13_MTGC_SFFBFX];
                var dlfStr = data.DicData[ImportConst.GCL_DLF];
                var bhStr = data.DicData[ImportConst.FIELD_BH];
                // Because && binds tighter than ||, every case needs an empty Bh: SFFBFX empty,
                // "否", or equal to the DLF value. Such rows get the FBFX_TB key set to its own
                // name as a marker.
                if (sffbfxStr == "" && bhStr == "" || (sffbfxStr == "否" && bhStr == "" || (sffbfxStr == dlfStr && bhStr == "")))
                {
                    data.DicData[ImportConst.KEY_NMGSL30_FBFX_TB] = ImportConst.KEY_NMGSL30_FBFX_TB;
                }

                // Only earlier rows can be a parent, since the current row joins FbfxTree
                // afterwards. If several share the Bh, the last wins: with A(Bh "1"), B(Bh "1"),
                // C(SFFBFX "1"), C becomes B's child.
                if (FbfxTree.Where(o => o.Bh == data.DicData[ImportConst.KEY_NMGSL13_MTGC_SFFBFX]).Count() > 0)
                {
                    var p = FbfxTree.Where(o => o.Bh == data.DicData[ImportConst.KEY_NMGSL13_MTGC_SFFBFX]).LastOrDefault();
                    p.Children.Add(data);
                    data.Parent = p;
                }

                FbfxTree.Add(data);
            }

            // Every row was added to FbfxTree in its original order, so the list keeps the same
            // rows and order. Only the Parent and Children links are new.
            f.ListFbfx.Clear();
            f.ListFbfx.AddRange(FbfxTree);
            foreach (var item2 in f.ListFbfx)
            {
                // Both marked branches set the same value, so a row gets Exists when it or any
                // ancestor has FQXM Exists. Every other row gets Normal.
                if (HasMarkedAncestor(item2))
                {
                    item2.DicData[ImportConst.KEY_NMGSL30_KEY_ChooseColor] = ImportConst.KEY_NMGSL30_Exists;
                }
                else if (item2.DicData[ImportConst.FIELD_FQXM] == ImportConst.KEY_NMGSL30_Exists)
                {
                    item2.DicData[ImportConst.KEY_NMGSL30_KEY_ChooseColor] = ImportConst.KEY_NMGSL30_Exists;
                }
                else
                {
                    item2.DicData[ImportConst.KEY_NMGSL30_KEY_ChooseColor] = ImportConst.KEY_NMGSL30_Normal;
                }
            }
        }

        /// <summary>
        /// Walks up the parent chain and returns true as soon as any ancestor's FQXM equals the
        /// Exists constant.
        /// </summary>
        private bool HasMarkedAncestor(DataBaseInterFace.Model.QingBiaoData f)
        {
            // The row's own FQXM is not checked here. The recursion goes as deep as the tree.
            if (f.Parent == null)
            {
                return false;
            }

            if (f.Parent.DicData[ImportConst.FIELD_FQXM] == ImportConst.KEY_NMGSL30_Exists)
            {
                return true;
            }

            return HasMarkedAncestor(f.Parent);
        }
    }
}

namespace Alvorio.ImportMem
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DataBaseInterFace.Model;
        
    public class Import_nmgsl30 : Import
    {
        protected override void InitDelayData(Dwgc dwgc)
        {
            // The sums are written into DicData before the base initialization runs.
            SumOtherAmounts(dwgc);
            base.InitDelayData(dwgc);
        }

        private void SumOtherAmounts(Dwgc f)
        {
            foreach (var item in f.ListFbfx.Where((QingBiaoData o) => o.DataType == EnumDataType.QingDan))
            {
                foreach (var item2 in item.OtherChildren.Where((QingBiaoData o) => o.DataType == EnumDataType.ZhdjZcMx))
                {
                    if (item.DicData.ContainsKey(ImportConst.KEY_NMGSL30_FBFX_ONTHER_AMOUNT_ADD + item2.DicData[ImportConst.FIELD_BH]))
                    {
                        item.DicData[ImportConst.KEY_NMGSL30_FBFX_ONTHER_AMOUNT_ADD + item2.DicData[ImportConst.FIELD_BH]] = Convert.ToDouble(item.DicData[ImportConst.KEY_NMGSL30_FBFX_ONTHER_AMOUNT_ADD + item2.DicData[ImportConst.FIELD_BH]]) + Convert.ToDouble(item2.DicData[ImportConst.KEY_NMGSL30_INIT_ONTHER_AMOUNT]) + "";
                    }
                    else
                    {
                        item.DicData.Add(ImportConst.KEY_NMGSL30_FBFX_ONTHER_AMOUNT_ADD + item2.DicData[ImportConst.FIELD_BH], item2.DicData[ImportConst.KEY_NMGSL30_INIT_ONTHER_AMOUNT]);
                    }
                }
            }

            // Same accumulation for the Csxm list, under the CSXM prefix so its keys stay apart
            // from the Fbfx totals.
            foreach (var item3 in f.ListCsxm.Where((QingBiaoData o) => o.DataType == EnumDataType.QingDan))
            {
                foreach (var item4 in item3.OtherChildren.Where((QingBiaoData o) => o.DataType == EnumDataType.ZhdjZcMx))
                {
                    if (item3.DicData.ContainsKey(ImportConst.KEY_NMGSL30_CSXM_ONTHER_AMOUNT_ADD + item4.DicData[ImportConst.FIELD_BH]))
                    {
                        item3.DicData[ImportConst.KEY_NMGSL30_CSXM_ONTHER_AMOUNT_ADD + item4.DicData[ImportConst.FIELD_BH]] = Convert.ToDouble(item3.DicData[ImportConst.KEY_NMGSL30_CSXM_ONTHER_AMOUNT_ADD + item4.DicData[ImportConst.FIELD_BH]]) + Convert.ToDouble(item4.DicData[ImportConst.KEY_NMGSL30_INIT_ONTHER_AMOUNT]) + "";
                    }
                    else
                    {
                        item3.DicData.Add(ImportConst.KEY_NMGSL30_CSXM_ONTHER_AMOUNT_ADD + item4.DicData[ImportConst.FIELD_BH], item4.DicData[ImportConst.KEY_NMGSL30_INIT_ONTHER_AMOUNT]);
                    }
                }
            }
        }
    }
}
