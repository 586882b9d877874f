/*
 * Fills in the tender price without tax once the base initialisation has run, only for units whose
 * Lb is 3 and whose parent's tender data holds a winning bid price.
 */
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    /// <summary>
    /// 河北30标准 内置
    /// </summary>
    public class Import_heibei30 : Import
    {
        protected override void InitDelayData(Dwgc gc)
        {
            base.InitDelayData(gc);
            //战略性新兴产业项目 扣除增值税
            if (gc.Lb == 3 && gc.xmParent.Ztbxx.DicData.ContainsKey(RowConfig.ColName.中标价))
            {
                // Runs only when no tax-free price exists yet, so a value that is already set is
                // never recalculated.
                if (!gc.xmParent.Ztbxx.DicData.ContainsKey(RowConfig.ColName.不含税中标价))
                {
                    gc.xmParent.Ztbxx.DicData.Add(RowConfig.ColName.不含税中标价, gc.xmParent.Ztbxx.DicData[RowConfig.ColName.中标价]);
                    // When the strategic emerging industry flag is "是", the VAT amount is
                    // subtracted from the bid price.
                    if (gc.xmParent.Xmxx.DicData.ContainsKey(RowConfig.ColName.是否为战略新兴产业项目) && gc.xmParent.Xmxx.DicData[RowConfig.ColName.是否为战略新兴产业项目] == "是")
                    {
                        // A value that fails to parse becomes 0, so a bad VAT entry leaves the bid
                        // price unchanged.
                        decimal.TryParse(gc.xmParent.Ztbxx.DicData[RowConfig.ColName.中标价], out decimal zbj);
                        decimal.TryParse(gc.xmParent.Xmxx.DicData[RowConfig.ColName.增值税税额], out decimal zzs);
                        gc.xmParent.Ztbxx.DicData[RowConfig.ColName.不含税中标价] = (zbj - zzs).ToString();
                    }
                }
            }
        }
    }
}
