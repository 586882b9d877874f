/*
 * After the base delayed setup of a unit, sums Hj over QingDan entries in ListFbfx named "施管费"
 * (spaces ignored) that have no children or at least one De child, and stores the total under
 * "施管费" only when that key is absent.
 */
using DataBaseInterFace.Model;
using System;
using System.Linq;

namespace Alvorio.ImportMem
{
    public class Import_tsgl30:Import
    {
    
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            ChangeShiLiFei(gc);
        }

        private void ChangeShiLiFei(Dwgc f)
        {
            decimal shilifei = 0;
            foreach (var item in f.ListFbfx.Where(o => o.DataType == EnumDataType.QingDan))
            {
                if (item.Children.Count == 0 || item.Children.Any(o => o.DataType == EnumDataType.De))
                {
                    if (item.Mc.Replace(" ", "") == "施管费")
                    {
                        shilifei += item.Hj;
                    }
                }
            }
            // An existing "施管费" value is kept, and the computed sum is discarded.
            if (!f.DicData.ContainsKey("施管费"))
            {
                f.DicData.Add("施管费", shilifei.ToString());
            }

        }
    }
}
